/*
 * Timed span between start and end, giving the whole seconds left on the server-adjusted clock and
 * a 0 to 1 progress value.
 */
using UnityEngine;

namespace Client.Data
{
	public class TimedStatus : IJSONEntity
	{
		public MongoDate end = new MongoDate();
		public MongoDate start = new MongoDate();
		public TimedStatus()
		{
		}
		public void PopulateFromJSON(JSONWrapper json)
		{
			json.Get<MongoDate>("end", ref this.end);
			json.Get<MongoDate>("start", ref this.start);
		}

		public int timeLeft
		{
			get
			{
				return Mathf.FloorToInt(ClientManager.client.SecondsUntil(this.end));
			}
		}
		public float progress
		{
			get
			{
				// For start 0 and end 100 with 25 s left, progress is 1 - 25/100 = 0.75. Clamp01
				// keeps early or overdue values in 0 to 1.
				return Mathf.Clamp01(1f - (float)this.timeLeft / (float)(this.end.sec - this.start.sec));
			}
		}
		public override string ToString()
		{
			return this.timeLeft.ToString();
		}
	}
}
