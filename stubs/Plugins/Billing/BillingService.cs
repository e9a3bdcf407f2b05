// Stands for the device's in-app billing service behind the store: there is no store app here, so
// every purchase is answered unpaid. Only a test's own call may make it answer paid.
using System;

public static class BillingService {
	static string paidReceipt;

	/// <summary>
	/// For tests only: from now on purchases are answered paid with this receipt; null answers
	/// unpaid again.
	/// </summary>
	public static void AnswerPaidForTest(string receipt) {
		paidReceipt = receipt;
	}

	/// <summary>
	/// Calls back with the receipt (paid), or with the reason it was not paid.
	/// </summary>
	public static void Purchase(string productId, Action<string> onPaid, Action<string> onUnpaid) {
		if (paidReceipt == null) {
			onUnpaid("Unpaid: no billing service on this machine");
		} else {
			onPaid(paidReceipt);
		}
	}
}
