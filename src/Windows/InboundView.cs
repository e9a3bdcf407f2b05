/*
 * Rebuilds the inbound list on each Refresh. It destroys the old rows, clones the template once
 * per inbound fleet, stacks the clones downward and sizes the scroll content to the last row. It
 * then shows the empty or the non-empty panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Client;

namespace Windows {
	public class InboundView : SubWindow {
		public GameObject hasInbound;
		public GameObject noInbound;
		public InboundUnitItem prefab;
		public ScrollArea scrollArea;

		List<InboundUnitItem> items = new List<InboundUnitItem>();


		public override void Refresh () {
			base.Refresh ();
			items.ForEach( (row) => {
				Destroy(row.gameObject);
			});
			items.Clear();


			foreach(KeyValuePair<string , InboundFleet> pair in ClientManager.client.outpost.inbound) {
				GameObject go = Instantiate(prefab.gameObject) as GameObject;
				InboundUnitItem item = go.GetComponent<InboundUnitItem>();
				item.transform.parent = prefab.transform.parent;
				// items.Count is the index of the new row, so rows sit 5 units apart: row 0 at the
				// template, row 2 at -10.
				item.transform.localPosition = prefab.transform.localPosition + new Vector3(0, -items.Count * 5, 0);
				item.SetFleet(pair.Value);
				item.gameObject.SetActive(true);
				items.Add(item);
				// The content ends 5.5 below the last row: with three rows and the template at y 0
				// that is -15.5, a height of 15.5.
				scrollArea.contentExtents.y = item.transform.localPosition.y + -5.5f;
				scrollArea.contentExtents.height = Mathf.Abs(scrollArea.contentExtents.y);
			}
			noInbound.SetActive(items.Count == 0);
			hasInbound.SetActive(items.Count != 0);
		}
	}
}
