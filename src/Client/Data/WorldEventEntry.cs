/*
 * One participant's killed and lost totals within a world event, read from and written to JSON.
 */
namespace Client.Data
{
	public class WorldEventEntry : IJSONEncodable, IJSONEntity
	{
		public string _id { get; private set; }
		public int killed { get; private set; }
		public int lost { get; private set; }
		/// <summary>
		/// Absent fields keep their current values, so repeated populates merge into the entry
		/// instead of resetting it.
		/// </summary>
		public void PopulateFromJSON(JSONWrapper json)
		{
			this._id = json.GetString("_id", this._id);
			this.killed = json.GetInt("killed", this.killed);
			this.lost = json.GetInt("lost", this.lost);
		}
		public string ConvertToJSON()
		{
			JSONWrapper json = new JSONWrapper();
			json.Put("_id", this._id);
			json.Put("killed", this.killed);
			json.Put("lost", this.lost);
			return json.ConvertToJSON();
		}
		public override string ToString()
		{
			return string.Format("[WorldEventEntry: _id={0}, killed={1}, lost={2}]", this._id, this.killed, this.lost);
		}
	}
}
