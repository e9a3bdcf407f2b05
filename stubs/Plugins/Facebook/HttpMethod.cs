// Stands for the Facebook SDK's Facebook.HttpMethod: how FB.API sends its query.
namespace Facebook {
	public enum HttpMethod {
		POST,
	}
}
