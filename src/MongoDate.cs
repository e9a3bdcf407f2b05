using System;
using System.Globalization;

/// <summary>
/// A point in time as whole seconds since 1970-01-01 UTC. Written as Mongo's {"sec": n, "usec": 0};
/// JSONWrapper also reads a bare number of seconds. A reference type: a missing date is null.
/// </summary>
public class MongoDate : IJSONEntity, IJSONEncodable {
	static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public int sec;

	public MongoDate() : this(DateTime.UtcNow) { }
	public MongoDate(int sec) {
		this.sec = sec;
	}
	MongoDate(DateTime d) {
		if (d.Kind == DateTimeKind.Local) d = d.ToUniversalTime();
		sec = (int)Math.Floor((d - epoch).TotalSeconds);
	}

	public static MongoDate NowUTC { get { return new MongoDate(); } }
	/// <summary>
	/// The same instant as NowUTC: a count of seconds since 1970 UTC has no time zone.
	/// </summary>
	public static MongoDate Now { get { return new MongoDate(); } }

	public MongoDate AddSeconds(int s) {
		return new MongoDate(sec + s);
	}

	public string Pretty() {
		return ((DateTime)this).ToString("d MMM yyyy HH:mm", CultureInfo.InvariantCulture);
	}

	public void PopulateFromJSON(JSONWrapper json) {
		sec = json.GetInt("sec", 0);
	}

	public string ConvertToJSON() {
		var json = new JSONWrapper();
		json.Put("sec", sec);
		json.Put("usec", 0);
		return json.ConvertToJSON();
	}

	public static MongoDate operator +(MongoDate a, MongoDate b) { return new MongoDate(a.sec + b.sec); }
	public static MongoDate operator -(MongoDate a, MongoDate b) { return new MongoDate(a.sec - b.sec); }
	public static bool operator <(MongoDate a, MongoDate b) { return a.sec < b.sec; }
	public static bool operator >(MongoDate a, MongoDate b) { return a.sec > b.sec; }

	/// <summary>
	/// A UTC DateTime.
	/// </summary>
	public static implicit operator DateTime(MongoDate d) { return epoch.AddSeconds(d.sec); }
	/// <summary>
	/// A local DateTime is converted to UTC first; an unspecified one is taken as UTC.
	/// </summary>
	public static implicit operator MongoDate(DateTime d) { return new MongoDate(d); }
}
