/*
 * Loads a feed for a type and a target through "game.feed", optionally posting a message or a date
 * hint. A static map from type names to factories lets OnResult build concrete feed item classes
 * from the reply. On error, feed becomes an empty list.
 */
using System.Collections.Generic;
using DravaRel;
using Client.Data;
using Windows;

namespace Client
{
	public class FeedRequest : LanmeLinRequest {

		string _type   = string.Empty;
		string _target = string.Empty;
		string msg     = string.Empty;
		MongoDate dateHint;
		public List<FeedItem> feed;

		/// <summary>
		/// This is the main constructor; the other three pass null for the message, the date hint
		/// or both.
		/// </summary>
		public FeedRequest(string _type, string _target, MongoDate dateHint, string msg) {
			this._type = _type;
			this._target = _target;
			this.msg = msg;
			this.dateHint = dateHint;
		}
		public FeedRequest(string type, string target, MongoDate dateHint) : this(type, target, dateHint, null) {}
		public FeedRequest(string type, string target) : this(type, target, null, null) {}
		public FeedRequest(string type, string target, string message) : this(type, target, null, message) {}

		private static Dictionary<string, JSONWrapper.GetDefaultEntity> factorys;
		/// <summary>
		/// The keys are type names that can appear in the reply; GetList uses them to choose which
		/// FeedItem subclass to create.
		/// </summary>
		static FeedRequest()
		{
			factorys = new Dictionary<string, JSONWrapper.GetDefaultEntity>();
			factorys.Add ("GenericFeedItem", ()=>{return new GenericFeedItem();} );
			factorys.Add ("LanmeLin\\data\\feed\\ChatFeedItem", ()=>{return new ChatFeedItem();} );
		}

		public string type { get { return _type; } }
		public string target { get { return _target; } }

		public override void Populate(AuthWWWForm form) {
			form.Add("type", _type);
			form.Add("target", _target);
			// The message is posted only when it is non-empty, so the constructors that pass null
			// send no "msg" field.
			if (!string.IsNullOrEmpty(msg)) {
				form.Add("msg", msg);
			}
			// Only the sec part of the date is sent; for example, a hint whose sec is 1000 posts
			// dateHint=1000.
			if (dateHint != null) {
				form.Add("dateHint", dateHint.sec);
			}
		}

		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null) {
				feed = result.json.GetList<FeedItem>("feed", factorys);
			} else {
				feed = new List<FeedItem>();
			}
		}

		public override string GetCommand() { return "game.feed"; }
	}
}
