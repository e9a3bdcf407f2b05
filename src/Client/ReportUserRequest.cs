/*
 * Builds a "game.reportUser" request that posts a user id and, when one is given, a message id as
 * form fields, and does nothing with the result.
 */
using UnityEngine;

namespace Client
{
	public class ReportUserRequest : LanmeLinRequest
	{
		public ReportUserRequest (string userId) : this (userId, null)
		{
		}
		private string userId;

		private MongoID messageId = new MongoID ();

		public ReportUserRequest (string userId, MongoID messageId)
		{ 
			this.userId = userId;
			this.messageId = messageId;
		}

		public override void OnResult (AuthWWW.Result result)
		{
		}

		public override string GetCommand ()
		{
			return "game.reportUser";
		}

		public override void Populate (AuthWWWForm form)
		{
			form.Add ("userId", userId);
			// The one-argument constructor passes null, replacing the field's initial MongoID, so
			// only userId is sent.
			if (messageId != null) {
				form.Add ("messageId", messageId._id);
			}
		}
	}
}
