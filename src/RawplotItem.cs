/// <summary>
/// One analytics event, named as in the settings, which may also give its parameters' defaults.
/// Both parameters are strings; intParamOne holds a number written out (a level, for one).
/// </summary>
public class RawplotItem : IJSONEntity {
	public string name;
	public string intParamOne;
	public string stringParamTwo;

	public void PopulateFromJSON(JSONWrapper json) {
		json.Get("intParamOne", ref intParamOne);
		json.Get("stringParamTwo", ref stringParamTwo);
	}
}
