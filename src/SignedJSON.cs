using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The envelope of a signed server reply: {"data": "JSON text", "signature": "hex"}, where the
/// signature is the lowercase hex HMAC-SHA256 of the data text with the shared key.
/// signedData is filled from the parsed data text.
/// </summary>
public class SignedJSON<T> : IJSONEntity where T : IJSONEntity {
	public T signedData;
	string data;
	string signature;

	public SignedJSON(T data) {
		signedData = data;
	}

	public void PopulateFromJSON(JSONWrapper json) {
		data = null;
		signature = null;
		json.Get("data", ref data);
		json.Get("signature", ref signature);
		signedData.PopulateFromJSON(new JSONWrapper(data ?? string.Empty));
	}

	/// <summary>
	/// False when the data or the signature is missing.
	/// </summary>
	public bool IsSignatureValid(string key) {
		if (key == null || data == null || signature == null) return false;
		byte[] given;
		try {
			given = Convert.FromHexString(signature);
		} catch (FormatException) {
			return false;
		}
		using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key))) {
			return CryptographicOperations.FixedTimeEquals(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)), given);
		}
	}
}
