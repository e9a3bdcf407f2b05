/// <summary>
/// A type that writes itself as JSON text, normally a JSON object.
/// </summary>
public interface IJSONEncodable {
	string ConvertToJSON();
}
