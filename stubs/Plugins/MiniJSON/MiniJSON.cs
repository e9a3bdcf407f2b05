// Stands for MiniJSON's encoder: hands the value on to Newtonsoft.Json.
using Newtonsoft.Json;

public static class MiniJSON {
	public static string jsonEncode(object json) {
		return JsonConvert.SerializeObject(json);
	}
}
