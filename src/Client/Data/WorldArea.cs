/*
 * One map area keyed "x_y", holding a sector name for each "x_y" key. It reads from and writes to
 * a flat JSON object in which every key other than _id and age is a sector.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;

namespace Client.Data
{
	public class WorldArea : IJSONEncodable, IJSONEntity
	{
		public class WorldAreaInfo
		{
			public int x;
			public int y;
			public string name;
		}
		public int x;
		public int y;
		public Dictionary<string, string> sectors = new Dictionary<string, string>();
		public MongoDate age { get; private set; }
		public WorldArea()
		{
			this.age = MongoDate.NowUTC;
		}
		public void PopulateFromJSON(JSONWrapper json)
		{
			this.sectors.Clear();
			// Walks the raw key/value data, so any extra key becomes a sector, and a non-string
			// value is stored as null through the as cast.
			IDictionary data = json.data;
			foreach (string key in data.Keys)
			{
				string value = data[key] as string;
				if (key == "_id")
				{
					int x;
					int y;
					Split(value, out x, out y);
					this.x = x;
					this.y = y;
				}
				else
				{
					if (key == "age")
					{
						continue;
					}
					this.sectors.Add(key, value);
				}
			}
			this.age = (json.Get<MongoDate>("age") ?? MongoDate.NowUTC);

        }
		public string ConvertToJSON()
		{
			JSONWrapper json = new JSONWrapper();
			json.Put("_id", this.x + "_" + this.y);
			foreach (KeyValuePair<string, string> pair in this.sectors)
			{
				json.Put(pair.Key, pair.Value);
			}
			json.Put("age", this.age);
			return json.ConvertToJSON();
		}
		/// <summary>
		/// Looks up by the same "x_y" key form used in JSON; returns null when the sector is
		/// absent.
		/// </summary>
		public string Get(int x, int y)
		{
			return this.sectors.ContainsKey(x + "_" + y) ? this.sectors[x + "_" + y] : null;
		}
		public IEnumerable<WorldAreaInfo> GetAll()
		{
			foreach (var pair in this.sectors)
			{
				var info = new WorldAreaInfo();
				info.name = pair.Value;
				Split(pair.Key, out info.x, out info.y);
				yield return info;
			}
			yield break;
		}
		/// <summary>
		/// "3_-2" gives 3 and -2. A missing part or non-numeric text is logged and yields 0, 0
		/// instead of throwing.
		/// </summary>
		private void Split(string str, out int x, out int y)
		{
			string[] parts = str.Split(new string[]
			{
				"_"
			}, StringSplitOptions.None);
			try
			{
				x = int.Parse(parts[0]);
				y = int.Parse(parts[1]);
			}
			catch (Exception ex)
			{
				Debug.LogWarning(str);
				Debug.LogException(ex);
				x = 0;
				y = 0;
			}
		}
		public override string ToString()
		{
			return string.Format("[WorldArea x:{0} y:{1} count:{2} ]", this.x, this.y, this.sectors.Count);
		}
	}
}
