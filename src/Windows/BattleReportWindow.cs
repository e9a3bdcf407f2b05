/*
 * Fills a battle report from a battle result: the outcome title and, for each side, its name,
 * icon, rating change, attribute bonuses, and units with losses. It also shows an optional battle
 * pack. The view button then opens the battle view for the stored result.
 */
using UnityEngine;
using Client;

namespace Windows
{
	public class BattleReportWindow : BaseWindow
	{

		public AttackUnitScroller myUnits;
		public AttackUnitScroller theirUnits;
		public Client.Battle.BattleResult result;
		public InputElement viewButton;
		public TextMesh resultTitle;

		public TextMesh myRatingIncrease;
		public TextMesh theirRatingIncrease;

		public TextMesh myNameText;
		public TextMesh theirNameText;

		public TextMesh myAttributesText;
		public TextMesh theirAttibutesText;

		public GeekSprite myIcon;
		public GeekSprite theirIcon;

		public BattlePackSprite battlePack;


		protected override void OnEnable ()
		{
			base.OnEnable ();

			viewButton.inputAction+=HandleViewButtonAction;
			
		}
		
		protected override void OnDisable ()
		{
			base.OnDisable ();
			viewButton.inputAction-=HandleViewButtonAction;
		}
		
		void HandleViewButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.StopInput)
				return;
			// Nothing to view until Show has stored a result.
			if(result == null) return;
			GameWindow.gameWindow.ShowBattleView(result);
			GameWindow.gameWindow.CloseView();
		}
	
		public void Show(Client.Battle.BattleResult result, int battlePackLevel)
		{
			this.result = result;

			// A negative level hides the pack; 0 or more shows that level's sprite.
			if(battlePackLevel >= 0)
			{
				battlePack.gameObject.SetActive(true);
				battlePack.Swap(battlePackLevel);
			}else{
				battlePack.gameObject.SetActive(false);
			}

			// Victory is decided by the client's Username matching the victor.
			bool victory = result.victor == ClientManager.client.Username;


			resultTitle.text = victory ? "VICTORY!" : "DEFEAT!";
			// setup my ui
			Client.Battle.BattleSide myInfo =  ClientManager.client.outpost._id == result.attackerInfo.username ? result.attackerInfo : result.defenderInfo;
			Client.Battle.BattleSide theirInfo = ClientManager.client.outpost._id != result.attackerInfo.username ? result.attackerInfo : result.defenderInfo;

			Debug.Log(ClientManager.client.outpost._id+" "+result.attackerInfo.username+" "+result.defenderInfo.username);

			myNameText.text = myInfo.username;
			theirNameText.text = theirInfo.username;

			// The winning side gets the fist icon and the losing side the flag.
			myIcon.SwapSprite(new GeekSpriteReference("LanmeLinUISprites","UI_Icon_"+(victory ? "Fist":"Flag")));
			theirIcon.SwapSprite(new GeekSpriteReference("LanmeLinUISprites","UI_Icon_"+(!victory ? "Fist":"Flag")));

			// The sign is written first and then the absolute value, so a change of -25 gets a "-"
			// prefix and a change of 0 gets "+".
			myRatingIncrease.text = (myInfo.ratingChange < 0 ? "-" : "+")+Mathf.Abs(myInfo.ratingChange).ThousandSeperate();
			theirRatingIncrease.text = (theirInfo.ratingChange < 0 ? "-" : "+")+Mathf.Abs(theirInfo.ratingChange).ThousandSeperate();

			// Four lines in the order attack, defense, speed, luck, each prefixed with "+".
			myAttributesText.text = "+"+myInfo.attributes.attack+"%\n+"+myInfo.attributes.defense+"%\n+"+myInfo.attributes.speed+"%\n+"+myInfo.attributes.luck+"%";
			theirAttibutesText.text = "+"+theirInfo.attributes.attack+"%\n+"+theirInfo.attributes.defense+"%\n+"+theirInfo.attributes.speed+"%\n+"+theirInfo.attributes.luck+"%";

			// Accuracy 1 makes the scroller show exact counts, with each side's losses beside
			// them.
			myUnits.Show(myInfo.units, 1, myInfo.lost);
			theirUnits.Show(theirInfo.units, 1, theirInfo.lost);

			Debug.Log("My count: "+myInfo.units.Count);
			Debug.Log("Enemy count: "+theirInfo.units.Count);

			AudioSource.PlayClipAtPoint(Resources.Load(victory ? "Sound_UI_Victory" : "Sound_UI_Defeat" ) as AudioClip, Vector3.zero);

		}

	}
}
