// Stands for the Facebook SDK's FB: there is no sign-in here. Init calls back, no one is ever
// logged in, Login calls back still logged out, and API and Canvas.Pay call back with an error
// (nothing is paid).
using System.Collections.Generic;
using Facebook;

public static class FB {
	const string NoFacebook = "Facebook is not on this machine";

	public static bool IsLoggedIn {
		get { return false; }
	}

	public static void Init(InitDelegate onInitComplete) {
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback) {
		callback(new FBResult("{\"is_logged_in\":false}", NoFacebook));
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData) {
		callback(new FBResult("", NoFacebook));
	}

	public static class Canvas {
		public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax, string requestId, string pricepointId, string testCurrency, FacebookDelegate callback) {
			callback(new FBResult("", NoFacebook));
		}
	}
}
