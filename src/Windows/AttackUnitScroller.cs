/*
 * Rebuilds a horizontal row of unit displays from a unit list. Exact counts are blurred by a
 * random error that shrinks as accuracy rises, and matching losses are added when a loss list is
 * given.
 */
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;

namespace Windows
{
	public class AttackUnitScroller : MonoBehaviour {

		public AttackUnitDisplay prefab;
		public ScrollArea area;
		List<AttackUnitDisplay> items = new List<AttackUnitDisplay>();

		public void Show(List<Unit> units, float acc)
		{
			Show(units, acc, null);
		}

		public void Show(List<Unit> units, float acc, List<Unit> lost)
		{
			items.ForEach(display=>Destroy(display.gameObject));
			items.Clear();

			for(int i = 0; i < units.Count; i++)
			{
				// Units with no amount get no display, and spacing uses items.Count, so a skipped
				// unit leaves no gap in the row.
				if(units[i].amount <= 0) continue;
				// make a display
				GameObject go = Instantiate(prefab.gameObject) as GameObject;

				go.SetActive(true);
				go.transform.parent = prefab.transform.parent;
				go.transform.localPosition =  prefab.transform.localPosition + new Vector3(items.Count * 3.8f,0,0);

				AttackUnitDisplay display = go.GetComponent<AttackUnitDisplay>();

				int amount = units[i].amount;

				// based on acc
				if(acc < 1 )
				{
					// Spread is 1 minus the clamped accuracy: acc 0.8 on 100 units gives an offset
					// within ±0.2, so the shown count falls between 80 and 120.
					float added = 1-Mathf.Clamp01(acc);

					added = Random.Range(-added, added);

					amount = Mathf.Clamp(Mathf.RoundToInt(amount * (1-added)), 0, int.MaxValue);

					Debug.Log("Real:"+units[i].amount+" offset:"+added+" acc:"+acc+" fake:"+amount);
				}

				// Set before the clone's Start runs, which Unity defers until after Instantiate
				// returns, so the model loaded there matches this type.
				display.unitType = units[i].type;

				if(lost != null)
				{
					Unit lostUnit = lost.Find(unit=>unit.type == units[i].type);

					if(lostUnit != null)
					{
						display.SetCount(amount, lostUnit.amount);
					}
					else
					{
						display.SetCount(amount);
					}

				}else{

					display.SetCount(amount);
				}

				area.contentExtents.width = go.transform.localPosition.x+prefab.transform.localPosition.z + 3.8f;

				items.Add(display);
			}
		}
	}
}
