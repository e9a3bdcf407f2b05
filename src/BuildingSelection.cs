/*
 * Shows a building's completed and pending level models to match its level, and adds or removes a
 * floating upgrade tag while the building has an upgrade status. It runs in the editor too: when
 * not playing, the level comes from debugLevel and the models refresh every frame. The child
 * models are looked up once and cached in the two arrays.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BuildingSelection : MonoBehaviour {

	public Client.Data.Building.Type buildingType;
	public GameObject[] completedLevels = new GameObject[10];
	public GameObject[] pendingLevels = new GameObject[10];
	public UpgradingTag upgradingTag;

    public Client.Data.Building building { get { return Client.ClientManager.client.outpost.GetBuilding(buildingType); } }

	/// <summary>
	/// Set after the first lookup, so children added or renamed later are not picked up.
	/// </summary>
	private bool gathered;

	private int _level = -100;
	public int debugLevel = -100;
	/// <summary>
	/// In play mode this reads the outpost's building on every access; in the editor it uses
	/// debugLevel.
	/// </summary>
	public int level { get { return Application.isPlaying?building.level:debugLevel; } }

	private void GatherVisuals()
	{
		if(gathered) return; 

		Transform completeContainer = transform.FindChild("Complete");
		
		if(completeContainer != null)
		{
			for(int i = 0;i<completedLevels.Length;i++)
			{
                // The name is "Level_" plus the slot index plus one, passed through
                // ZeroPadLeft(2), so slot 0 maps to the first level's child.
                Transform child = completeContainer.FindChild("Level_" + (i + 1).ToString().ZeroPadLeft(2));
                completedLevels[i] = child == null ? null : child.gameObject;
			}
		}

		Transform pendingContainer = transform.FindChild("Pending");
		
		if(pendingContainer != null)
		{
			for(int i = 0;i<pendingLevels.Length;i++)
			{
				Transform child = pendingContainer.FindChild("Level_" + (i + 1).ToString().ZeroPadLeft(2));
				pendingLevels[i] = child == null ? null : child.gameObject;
			}
		}

		gathered = true;
	}

	private void Update () 
	{
        GatherVisuals();

		if(_level != level || !Application.isPlaying)
		{
			// complete
			for(int i = 0;i<completedLevels.Length;i++)
			{
				if(completedLevels[i] != null)
				{
					// For level 3, completed slots 0 to 2 are shown and the rest hidden, while
					// pending slots 0 to 2 are hidden and slots 3 to 9 shown.
					bool active = i < level;
					if(completedLevels[i].activeSelf != active) completedLevels[i].SetActive(active);
				}
			}

			// pending
			for(int i = 0;i<pendingLevels.Length;i++)
			{
				if(pendingLevels[i] != null)
				{
					bool active = i >= level;
					if(pendingLevels[i].activeSelf != active) pendingLevels[i].SetActive(active);
				}
			}
		}

		if(Application.isPlaying)
		{
			// The tag exists only while building.status is non-null. It is loaded from Resources,
			// parented here at local zero, and told which building to follow.
			if(upgradingTag == null && building.status != null)
			{
				GameObject inst = Instantiate(Resources.Load("Outpost/UpgradingTag")) as GameObject;
				inst.transform.parent = transform;
				inst.transform.localPosition = Vector3.zero;
				upgradingTag = inst.GetComponent<UpgradingTag>();
				upgradingTag.buildingType = buildingType;
			}
			else if(upgradingTag != null && building.status == null)
			{
				Destroy(upgradingTag.gameObject);
				upgradingTag = null;
			}
		}
	}
}
