using System;
using System.Collections.Generic;

/// <summary>
/// The criteria of one alert ({"criteria": [{"type": handle, ...}]}), which hold when all of them
/// do (none: always). Each is made by the factory added for its handle; a handle this client does
/// not know never holds. "impression" and "purchased" are known from the start.
/// </summary>
public class Criteria : ICriteria {
	static readonly Dictionary<string, Func<ICriteria>> factories = new Dictionary<string, Func<ICriteria>> {
		{ "impression", () => new ImpressionCriteria() },
		{ "purchased", () => new PurchasedCriteria() },
	};

	readonly List<ICriteria> all = new List<ICriteria>();
	bool unknown;

	public static void AddCriteria(string handle, Func<ICriteria> factory) {
		factories[handle] = factory;
	}

	public void PopulateFromJSON(JSONWrapper json) {
		foreach (JSONWrapper one in json.GetList<JSONWrapper>("criteria")) {
			Func<ICriteria> factory;
			if (factories.TryGetValue(one.GetString("type", ""), out factory)) {
				ICriteria criteria = factory();
				criteria.PopulateFromJSON(one);
				all.Add(criteria);
			} else {
				unknown = true;
			}
		}
	}

	public bool IsMet() {
		return !unknown && all.TrueForAll(c => c.IsMet());
	}

	public void Call() {
		all.ForEach(c => c.Call());
	}
}
