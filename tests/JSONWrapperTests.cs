/*
 * Checks the JSON wrapper and the types read through it. One nested document is parsed, written
 * back out as text and rebuilt by hand with Put, and each form must give the same typed values.
 * The other tests cover rejected input, MongoDate arithmetic and conversions, and a world area
 * read from its keys.
 */
using System.Collections.Generic;
using Client.Data;
using Xunit;

public class JSONWrapperTests {
	const string Text = "{\"outpost\":{\"entries\":[{\"_id\":\"a\",\"killed\":3}],\"ids\":[4,5],"
		+ "\"byName\":{\"b\":{\"_id\":\"b\",\"lost\":2}},\"type\":\"CONSUMABLE\",\"date\":{\"sec\":1000,\"usec\":0}}}";

	/// <summary>
	/// Shared by all three forms of the document, so a value lost in writing or rebuilding fails
	/// here: a list of entries, a list of ints, a dictionary of entries, an enum read from its
	/// name, and a date object.
	/// </summary>
	static void Check(JSONWrapper json) {
		var outpost = json.Get<JSONWrapper>("outpost");
		var entries = new List<WorldEventEntry>();
		var ids = new List<int>();
		Assert.True(outpost.Get("entries", ref entries));
		Assert.True(outpost.Get("ids", ref ids));
		Assert.Equal(3, entries[0].killed);
		Assert.Equal(new[] { 4, 5 }, ids);
		Assert.Equal(2, outpost.GetDictionary<WorldEventEntry>("byName")["b"].lost);
		Assert.Equal(StoreProductType.CONSUMABLE, outpost.GetEnum("type", StoreProductType.NONCONSUMABLE));
		Assert.Equal(1000, outpost.Get<MongoDate>("date").sec);
	}

	[Fact]
	public void NestedValuesSurviveAWriteAndANewParse() {
		var json = new JSONWrapper(Text);
		Check(json);
		Check(new JSONWrapper(json.ConvertToJSON()));

		var outpost = json.Get<JSONWrapper>("outpost");
		var copy = new JSONWrapper();
		copy.Put<WorldEventEntry>("entries", outpost.GetList<WorldEventEntry>("entries"));
		copy.Put("ids", outpost.GetList<int>("ids"));
		copy.Put("byName", outpost.Get<JSONWrapper>("byName"));
		copy.Put("type", "CONSUMABLE");
		copy.Put("date", new MongoDate(1000));
		var outer = new JSONWrapper();
		outer.Put("outpost", copy);
		Check(new JSONWrapper(outer.ConvertToJSON()));
	}

	[Fact]
	public void InvalidTextAndMissingKeys() {
		// A truncated object and a top-level array are both invalid.
		Assert.False(new JSONWrapper("{\"a\":").IsValid());
		Assert.False(new JSONWrapper("[1]").IsValid());
		int value = 7;
		// A missing key returns false and leaves the ref value at 7.
		Assert.False(new JSONWrapper("{\"a\":1}").Get("b", ref value));
		Assert.Equal(7, value);
	}

	[Fact]
	public void MongoDateArithmeticComparisonAndJSON() {
		var a = new MongoDate(100);
		var b = a.AddSeconds(50);
		Assert.Equal(150, b.sec);
		Assert.Equal(50, (b - a).sec);
		Assert.Equal(250, (a + b).sec);
		Assert.True(a < b && b > a);
		// 150 seconds after the epoch is 00:02:30 on 1 January 1970, and the conversion holds in
		// both directions.
		Assert.Equal(new System.DateTime(1970, 1, 1, 0, 2, 30), (System.DateTime)b);
		Assert.Equal(150, ((MongoDate)new System.DateTime(1970, 1, 1, 0, 2, 30)).sec);
		var json = new JSONWrapper(b.ConvertToJSON());
		Assert.Equal(150, json.GetInt("sec", 0));
		// A bare number is read as the seconds of a date.
		Assert.Equal(150, new JSONWrapper("{\"d\":150}").Get<MongoDate>("d").sec);
	}

	[Fact]
	public void WorldAreaReadsItsSectors() {
		var area = new WorldArea();
		// The _id "3_-2" gives the area's x and y, and the other keys named x_y are its sectors.
		area.PopulateFromJSON(new JSONWrapper("{\"_id\":\"3_-2\",\"age\":{\"sec\":5,\"usec\":0},\"24_-16\":\"Alpha\",\"25_-16\":\"Beta\"}"));
		Assert.Equal(3, area.x);
		Assert.Equal(-2, area.y);
		Assert.Equal(5, area.age.sec);
		Assert.Equal("Alpha", area.Get(24, -16));
		Assert.Equal("Beta", area.Get(25, -16));
		Assert.Null(area.Get(26, -16));
		// GetAll yields only the two sectors, not _id or age.
		Assert.Equal(2, new List<WorldArea.WorldAreaInfo>(area.GetAll()).Count);
	}
}
