/*
 * A timed world event at a map position with its killed and lost totals, read from JSON with
 * defaults and written back in the same shape.
 */
using UnityEngine;

namespace Client.Data
{
	public class WorldEvent : IJSONEncodable, IJSONEntity
	{
		public MongoDate startDate { get; private set; }
		public MongoDate endDate { get; private set; }
		public int x { get; private set; }
		public int y { get; private set; }
		public int killed { get; private set; }
		public int lost { get; private set; }
		
		public void PopulateFromJSON(JSONWrapper json)
		{
			// Missing dates become a new MongoDate instead of null, so comparisons in
			// EventsManager and the Pretty calls in ToString still work.
			this.startDate = (json.Get<MongoDate>("startDate") ?? new MongoDate());
			this.endDate = (json.Get<MongoDate>("endDate") ?? new MongoDate());
			// A missing position defaults to int.MaxValue rather than 0, which keeps it apart from
			// a real 0, 0 coordinate.
			this.x = json.GetInt("x", int.MaxValue);
			this.y = json.GetInt("y", int.MaxValue);
			this.killed = json.GetInt("killed", 0);
			this.lost = json.GetInt("lost", 0);
		}
		public string ConvertToJSON()
		{
			JSONWrapper json = new JSONWrapper();
			json.Put("startDate", this.startDate);
			json.Put("endDate", this.endDate);
			json.Put("x", this.x);
			json.Put("y", this.y);
			json.Put("killed", this.killed);
			json.Put("lost", this.lost);
			return json.ConvertToJSON();
		}
		public override string ToString()
		{
			return string.Format("[WorldEvent: startDate={0}, endDate={1}, x={2}, y={3}]", new object[]
			{
				this.startDate.Pretty(),
				this.endDate.Pretty(),
				this.x,
				this.y
			});
		}
	}
}
