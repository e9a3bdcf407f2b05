/*
 * Posts a free-text feedback message to "game.feedback" as its single "message" field. The reply
 * is not read.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
	public class FeedbackRequest : LanmeLinRequest {

		string message = string.Empty;
		
		public FeedbackRequest(string message) 
		{
			this.message = message;
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("message",	message);
		}

		public override void OnResult(AuthWWW.Result result) {}
		public override string GetCommand() { return "game.feedback"; }
	}
}
