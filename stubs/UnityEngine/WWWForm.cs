// Stand-in for the Unity engine's WWWForm: form fields encoded as application/x-www-form-urlencoded.
using System;
using System.Text;

namespace UnityEngine {
	public class WWWForm {
		readonly StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value) {
			if (fields.Length > 0) fields.Append('&');
			// Spaces become %20 here; Unity's form escaping writes +.
			fields.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}

		public void AddField(string fieldName, int i) {
			AddField(fieldName, i.ToString());
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
	}
}
