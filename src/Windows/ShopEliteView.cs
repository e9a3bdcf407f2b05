/*
 * Shows the elite offer. Every frame it switches between the has-elite and no-elite objects
 * according to the outpost's premium status. Refresh fills the description and bonus text and
 * starts a countdown to the end of premium.
 */
using Client;
using Client.Data;
using UI;
using UnityEngine;

namespace Windows
{
	public class ShopEliteView : SubWindow
	{
		public TextMesh descriptionText;
		public TextMesh bonusText;
		public CountDownText timeLeftText;
		public GameObject hasElite;
		public GameObject noElite;
		
		void Update()
		{
			hasElite.SetActive(ClientManager.client.outpost.IsPremium());
			noElite.SetActive(!ClientManager.client.outpost.IsPremium());
		}

		public override void Refresh ()
		{
			base.Refresh ();

			descriptionText.text = "FOR".SetOrange() + " JUST          ".SetWhite() + "YOU CAN\nBECOME ELITE, GIVE YOU THE\nFOLLOWING BENEFITS:".SetOrange();

			// Each line shows an enlarged white 2, a white x and an orange benefit name.
			string bString = "2".SetWhite().SetSize(70) + "x".SetWhite() + " RESOURCE INCOME\n".SetOrange();
			bString += "2".SetWhite().SetSize(70) + "x".SetWhite() + " CONSTRUCTION SPEED\n".SetOrange();
			bString += "2".SetWhite().SetSize(70) + "x".SetWhite() + " UNIT BUILD SPEED\n".SetOrange();
			
			bonusText.text = bString;

			timeLeftText.CountTo(ClientManager.client.outpost.PremiumTimeLeft());
		}
	}
}
