namespace Client.Data {
	/// <summary>
	/// One entry of a feed: {"_type": "...", "_id": "...", "dateAdded": date}. "_type" picks the
	/// subclass (see FeedRequest); _id is read from a string or from {"$id": "..."}.
	/// </summary>
	public class FeedItem : IJSONEntity {
		public string _id;
		public MongoDate dateAdded = new MongoDate(0);

		public virtual void PopulateFromJSON(JSONWrapper json) {
			MongoID id = null;
			if (json.Get("_id", ref id)) _id = id._id;
			json.Get("dateAdded", ref dateAdded);
		}
	}
}
