using System;
using System.Collections.Generic;

namespace Client.Data.CodexData {
	/// <summary>
	/// A gold pack sold in the store: {"type": "tiny_gold", "gold": 500, "description": "...",
	/// "formattedPrice": "$0.99"}, or the Elite membership ("elite"). The shown price is the
	/// store's when it has one.
	/// </summary>
	public class PurchaseInfo : IJSONEntity {
		public enum Type {
			tiny_gold,
			small_gold,
			medium_gold,
			large_gold,
			huge_gold,
			massive_gold,
			elite
		}

		const string ProductPrefix = "game.";

		public Type type;
		public int gold;
		public string description = string.Empty;
		public string formattedPrice = string.Empty;

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("type", ref type);
			json.Get("gold", ref gold);
			json.Get("description", ref description);
			json.Get("formattedPrice", ref formattedPrice);
		}

		/// <summary>
		/// The store product id of a pack, e.g. "game.tiny_gold", or "game.elite".
		/// </summary>
		public static string ProductID(Type t) {
			return ProductPrefix + t;
		}

		/// <summary>
		/// Every pack's product id, whether or not the codex has arrived.
		/// </summary>
		public static List<string> ProductIDList() {
			var list = new List<string>();
			foreach (Type t in Enum.GetValues(typeof(Type))) list.Add(ProductID(t));
			return list;
		}
	}
}
