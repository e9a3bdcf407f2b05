using UnityEngine;

namespace Windows {
	public class BuildQueueDisplay : MonoBehaviour {

		public TextMesh countText;
		public int index;
		public GameObject container;
		public GameObject model;
		public GameObject activeObject;
		public GameObject inactiveObject;
		Client.Data.Unit.Type modelType;
		
		void Update () {
			// A slot whose index is beyond the queue shows as inactive.
			Client.Data.BuildQueueItem item = Client.ClientManager.client.outpost.queue.Count > index ? Client.ClientManager.client.outpost.queue[index] : null;
			countText.text = item == null ? string.Empty : item.amount.ThousandSeperate();

			Debug.Log ("Buildqueue slot: " + index + "/" + Client.ClientManager.client.outpost.queue.Count + " = " + item);
			if (item == null) {
				activeObject.SetActive(false);
				inactiveObject.SetActive(true);
			}
			else if (item != null) {
				activeObject.SetActive(true);
				inactiveObject.SetActive(false);
			}

			// The model is created for each filled slot and removed when the slot empties or its
			// unit type changes; the next frame then creates the new type's model.
			if(model != null && (item == null || item.type != modelType)) {
				Destroy(model);
				model = null;
			}
			else if (item != null && model == null) {
				model = Instantiate(Resources.Load<GameObject>(item.type.ToString())) as GameObject;
				modelType = item.type;
				model.transform.parent = container.transform;
				model.transform.localPosition = Vector3.zero;
				model.transform.localScale = Vector3.one;
			}
		}
	}
}
