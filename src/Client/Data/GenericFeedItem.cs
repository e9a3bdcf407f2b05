namespace Client.Data {
	/// <summary>
	/// A feed entry of the plain "GenericFeedItem" type, holding only FeedItem's fields.
	/// </summary>
	public class GenericFeedItem : FeedItem {
	}
}
