/*
 * The test checks that a named TTL collection keeps entries across instances of the same name,
 * hides them from another name, forgets them on Remove and drops them once their TTL passes.
 */
using System.Threading;
using Client.Data;
using Xunit;

public class CachedTTLCollectionTests {
	static WorldEventEntry Entry(string id) {
		var entry = new WorldEventEntry();
		entry.PopulateFromJSON(new JSONWrapper("{\"_id\":\"" + id + "\",\"killed\":4}"));
		return entry;
	}

	[Fact]
	public void EntriesLastTheirTTLAndAreKeptUnderTheirName() {
		var cache = new CachedTTLCollection<WorldEventEntry>("TTLTest", 60);
		cache.Set("a", Entry("a"));
		Assert.Equal(4, cache.Get("a").killed);
		// A new collection under the same name sees a's entry, so entries outlive the instance
		// that set them.
		Assert.Equal("a", new CachedTTLCollection<WorldEventEntry>("TTLTest", 60).Get("a")._id);
		Assert.Null(new CachedTTLCollection<WorldEventEntry>("OtherTest", 60).Get("a"));

		cache.Remove("a");
		Assert.Null(cache.Get("a"));
		Assert.Null(new CachedTTLCollection<WorldEventEntry>("TTLTest", 60).Get("a"));

		var shortCache = new CachedTTLCollection<WorldEventEntry>("ShortTest", 1);
		shortCache.Set("b", Entry("b"));
		Assert.NotNull(shortCache.Get("b"));
		// Sleeping 2.1 s, over twice the 1 s TTL, leaves the entry expired when it is read.
		Thread.Sleep(2100);
		Assert.Null(shortCache.Get("b"));
	}
}
