/// <summary>
/// A Mongo object id. Read from {"$id": "..."}; JSONWrapper also reads it from a plain string.
/// </summary>
public class MongoID : IJSONEntity {
	public string _id;

	public void PopulateFromJSON(JSONWrapper json) {
		json.Get("$id", ref _id);
	}
}
