/*
 * Each frame, reads the building of the given type and drives a countdown to its upgrade end time
 * and a progress bar scaled along x by its progress.
 */
using UnityEngine;
using Client.Data;

public class UpgradingTag : MonoBehaviour {

	public Building.Type buildingType;
	public UI.CountDownText counter;
	public GeekSprite progressBar;

	// Update is called once per frame
	void Update () {
        Building building = Client.ClientManager.client.outpost.GetBuilding(buildingType);
        if(building == null) return;
        if(building.status == null) return;
		counter.CountTo(building.status.end);
		progressBar.transform.localScale = new Vector3(building.status.progress,1,1);
	}
}
