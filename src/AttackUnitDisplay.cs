/*
 * Shows one unit type's model with its count, and optionally a red loss figure after the count.
 */
using UnityEngine;
using Client;
using Client.Data;

public class AttackUnitDisplay : MonoBehaviour {

	public Unit.Type unitType;
	public TextMesh countText;
	public Transform modelContainer;

	void Start()
	{
		// load in model
		GameObject unit = Instantiate(Resources.Load<GameObject>(unitType.ToString())) as GameObject;
		unit.transform.parent = modelContainer;
		unit.transform.localPosition = Vector3.zero;
		unit.transform.localScale = Vector3.one;
	}

	public void SetCount(int amount)
	{
		countText.text = amount.ToString();
	}

	public void SetCount(int amount, int lost)
	{
		// The "-0" format puts a literal minus before the loss, so a loss of 12 shows as "-12" in
		// smaller red text after the white count.
		countText.text = amount.ToString().SetWhite() + lost.ToString("-0").SetRed().SetSize(40);
	}
}
