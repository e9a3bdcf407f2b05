/// <summary>
/// One analytics event. Both parameters are strings; intParamOne holds a number written out
/// (a level, for one).
/// </summary>
public class RawplotItem {
	public string intParamOne;
	public string stringParamTwo;
}
