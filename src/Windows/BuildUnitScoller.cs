/*
 * Fills a horizontal scroll strip with one BuildUnitDisplay per unit type and keeps BuildView's
 * selection in step with the page shown. Awake clones the template display for every type except
 * LightTier1, which gets no clone, and spaces the clones 14 units apart. Update maps the current
 * page to a unit type and hands it to the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Client.Data.CodexData;

namespace Windows {
	public class BuildUnitScoller : MonoBehaviour {
		public BuildUnitDisplay target;
		public ScrollArea area;
		public BuildView window;

		void Awake() {
			float x = 1f;
			UnitInfo.GetList().ForEach( (unitInfo) => {
				Unit.Type currentType = unitInfo.type;
				if (currentType != Unit.Type.LightTier1)
				{
					GameObject duplicate;
					Vector3 offset;
					duplicate = Instantiate(target.gameObject) as GameObject;
					duplicate.transform.parent = target.transform.parent;
					
					// x starts at 1, so the first clone sits 14 units right of the template, the
					// second 28, and so on.
					offset = new Vector3(x * 14f, 0, 0);
					duplicate.transform.localPosition = target.transform.localPosition + offset;
					BuildUnitDisplay display = duplicate.GetComponent<BuildUnitDisplay>();
					display.type = currentType;

					// The content width is recomputed for each clone, so after the loop it reaches
					// one 14-unit slot past the last clone.
					area.contentExtents.width = duplicate.transform.localPosition.x + target.transform.localPosition.z + 14f;
					x++;
				}
			});
		}



		void Update() {
			List<UnitInfo> list = UnitInfo.GetList();
			// The page number is used directly as a list index, so page 0 picks the list's first
			// entry; clamping keeps an out-of-range page on the first or last entry.
			int index = Mathf.Clamp(area.pageX, 0, list.Count - 1);
			Unit.Type type = list[index].type;
			// Assigning only on change matters because the setter resets the count, refreshes and
			// restarts the engine sounds.
			if (window.selectedType != type) {
				window.selectedType = type;
			}
		}
	}
}
