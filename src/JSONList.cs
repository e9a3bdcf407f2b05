/*
 * Wraps a list of entities, read from and written to JSON under the key "list".
 */
using System.Collections.Generic;

public class JSONList<T> : IJSONEncodable, IJSONEntity where T: class, IJSONEntity, IJSONEncodable, new()
{
	public List<T> data = new List<T>();
	
	public void PopulateFromJSON( JSONWrapper json )
	{
		// Emptied first so that earlier entries are not kept if Get adds to the existing list.
		data.Clear();
		json.Get<T>( "list", ref data );
	}
	
	public string ConvertToJSON()
	{
		JSONWrapper json = new JSONWrapper();
		json.Put<T>( "list", data );
		return json.ConvertToJSON();
	}
}
