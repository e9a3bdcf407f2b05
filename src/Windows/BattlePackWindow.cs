/*
 * Lets the player open battle packs of four tiers and shows what each contains. A claim display
 * raises a redeem; the pack slides to a display point and the reward panel scales open, and the
 * redeem request is sent only when that finishes. The reply fills the reward panel and tracks the
 * opening. The OK or inventory button then slides the pack back and closes the panel, and the
 * share button posts lastReward.
 */
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;

namespace Windows
{
	public class BattlePackWindow : BaseWindow {

		public BattlePackClaimDisplay bronzePacks;
		public BattlePackClaimDisplay silverPacks;
		public BattlePackClaimDisplay goldPacks;
		public BattlePackClaimDisplay platinumPacks;

		public GameObject rewardContainer;

		public InputElement okButton;

		public GameObject itemContainer;
		public IventoryItemSprite itemSprite;
		public TextMesh itemText;
		public TextMesh itemBonusText;


		public GameObject resourcesContainer;
		public TextMesh metalText;
		public TextMesh powerText;
		public TextMesh goldText;

		public GameObject inventoryFullWarning;
		public InputElement inventoryButton;
		/// <summary>
		/// Set only when a redeem reply arrives and cleared by StopRedeem; while it is null,
		/// sharing and closing do nothing.
		/// </summary>
		BattlePackClaimDisplay currentClaim;

		public Transform packDisplayPoint;

		public UI.FacebookButton fbShareButton;

		public BattlePackReward lastReward;

		protected override void OnEnable ()
		{
			base.OnEnable ();

			bronzePacks.OnRedeem+=HandleRedeem;
			silverPacks.OnRedeem+=HandleRedeem;
			goldPacks.OnRedeem+=HandleRedeem;
			platinumPacks.OnRedeem+=HandleRedeem;

			inventoryButton.inputAction+=HandleInventoryButtonAction;

			okButton.inputAction+=HandleOkButtonAction;

			fbShareButton.ShareNow+=HandleShareNow;
		}

		protected override void OnDisable ()
		{
			base.OnDisable ();
			bronzePacks.OnRedeem-=HandleRedeem;
			silverPacks.OnRedeem-=HandleRedeem;
			goldPacks.OnRedeem-=HandleRedeem;
			platinumPacks.OnRedeem-=HandleRedeem;
			inventoryButton.inputAction-=HandleInventoryButtonAction;

			okButton.inputAction-=HandleOkButtonAction;
			
			fbShareButton.ShareNow-=HandleShareNow;
		}

		void HandleInventoryButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.StopInput || input.IsConsideredClick() == false)
				return;
			GameWindow.gameWindow.ShowInventoryStored();
			// Closing the open reward after switching to stored inventory returns the pack to its
			// place.
			StopRedeem();
		}

		void HandleRedeem (BattlePackClaimDisplay claim)
		{
			// No request is sent for a tier the outpost has none of.
			if(ClientManager.client.outpost.BattlePackCount(claim.level) <= 0)
				return;

			// An active reward panel means a redeem is already under way, so a second claim is
			// ignored until StopRedeem hides it.
			if(rewardContainer.activeSelf == true)
				return;

			// The warning appears once the inventory holds 8 or more items.
			inventoryFullWarning.SetActive(ClientManager.client.outpost.inventory.Count >= 8);

			// A y scale of 0 lets the scale tween below grow the panel from a flat line to full
			// size.
			rewardContainer.transform.localScale = new Vector3(1,0,1);
			rewardContainer.SetActive(true);
			// Hidden until the reply arrives, so the panel cannot be closed mid-request.
			okButton.gameObject.SetActive(false);
			
			
			DMoveTween move = claim.battlePack.gameObject.AddComponent<DMoveTween>();
			move.easing = DTween.Easing.EASEOUTSINE;
			move.duration = 0.5f;
			// The display point is converted into the pack's own local space before it is passed
			// to the tween.
			move.moveTo(claim.battlePack.transform.InverseTransformPoint( packDisplayPoint.position));
			
			DScaleTween scale = rewardContainer.AddComponent<DScaleTween>();
			scale.scaleTo(Vector3.one);
			scale.duration = 0.3f;
			scale.easing = DTween.Easing.EASEOUTSINE;

			
			// The request waits for the panel animation to finish.
			scale.onComplete+=delegate() {
				ClientManager.client.Send(new RedeemBattlePackRequest(claim.level),(RedeemBattlePackRequest request, AuthWWW.Result result)=>{

					// Stored even when the reply carries an error, so the OK button can still
					// close the panel and return the pack.
					currentClaim = claim;
					okButton.gameObject.SetActive(true);
					if(result.error == null && request.reward != null)
					{
						ShowReward(request.reward);

						RawplotItem trackitem = new RawplotItem();
						if(GameSettings.instance.definition.GetRawplotItem(ref trackitem, "OpenBattlepack"))
						{
							trackitem.stringParamTwo = claim.level.ToString();
							Rawplot.Track(trackitem);
						}
					}

				});
			};
		}

		void HandleShareNow ()
		{
			// Without an open reward, nothing is shared.
			if(currentClaim == null)
			{
				return;
			}
			
			Dictionary<string, string> postParams = new Dictionary<string, string>();
			
			postParams.Add("commander_item", "http://www.game-site.example/facebook/items/" + lastReward.item.id+"/"+lastReward.item.level);
			
			FB.API("me/lanmelin:won", Facebook.HttpMethod.POST, delegate(FBResult result) {}, postParams);
		}

		void HandleOkButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.StopInput || input.IsConsideredClick() == false)
				return;
			StopRedeem();
		}

		void StopRedeem()
		{
			if(currentClaim == null)
				return;
			DMoveTween move = currentClaim.battlePack.gameObject.AddComponent<DMoveTween>();
			move.easing = DTween.Easing.EASEOUTSINE;
			move.duration = 0.5f;
			move.moveTo(Vector3.zero);

			itemContainer.SetActive(false);
			resourcesContainer.SetActive(false);
			
			// Hiding the panel lifts the guard in HandleRedeem, so another pack can be opened.
			rewardContainer.SetActive(false);
			
			currentClaim = null;
		}

		void ShowReward(BattlePackReward reward)
		{
			lastReward = reward;
			AudioSource.PlayClipAtPoint(Resources.Load("Sound_UI_OpenPack") as AudioClip, Vector3.zero);

			// Item and resource sections are shown independently, so a reward can show either,
			// both or neither.
			itemContainer.SetActive(reward.item != null);
			resourcesContainer.SetActive(reward.resources != null);

			if(reward.resources != null)
			{
				metalText.text = reward.resources.metal.ThousandSeperate();
				powerText.text = reward.resources.power.ThousandSeperate();
				goldText.text = reward.resources.gold.ThousandSeperate();
			}

			if(reward.item == null)
				return;

			itemSprite.Swap(reward.item.id, reward.item.level);

			Client.Data.CodexData.ItemInfo info = Client.Data.CodexData.Codex.instance.GetItemInfo(reward.item.id);

			if(info == null)
			{
				itemText.text = "????";
				return;
			}

			BattleAttributes attributes = info.GetAtLevel(reward.item.level);

			itemText.text = info.name;

			// Only the first nonzero bonus is shown, in the order attack, defense, speed, luck:
			// attack 0 and defense 5 gives "+5% Defense".
			if(attributes.attack != 0)
			{
				itemBonusText.text = "+"+attributes.attack+"% Attack";
			}else if(attributes.defense != 0){
				itemBonusText.text = "+"+attributes.defense+"% Defense";
			}else if(attributes.speed != 0){
				itemBonusText.text = "+"+attributes.speed+"% Speed";
			}else if(attributes.luck != 0){
				itemBonusText.text = "+"+attributes.luck+"% Luck";
			}else{
				itemBonusText.text = string.Empty;
			}

		}


		public class BattlePackClaimDisplay : MonoBehaviour
		{
			public int level;
			public InputElement claimButton;

			public event System.Action<BattlePackClaimDisplay> OnRedeem;

			public TextMesh countText;
			public global::BattleWindow.CameraShake battlePack;

			/// <summary>
			/// Read live from the outpost, so Update shows the current count every frame.
			/// </summary>
			int amount
			{get{return ClientManager.client.outpost.BattlePackCount(level);}}

			void OnEnable()
			{
				claimButton.inputAction+=HandleClaimButtonAction;
			}

			void OnDisable()
			{
				claimButton.inputAction-=HandleClaimButtonAction;
			}

			void Update()
			{
				countText.text = amount.ThousandSeperate();
			}

			void HandleClaimButtonAction (InputElement element, InputElement.InputAction action, IInput input)
			{
				if(action != InputElement.InputAction.StopInput || input.IsConsideredClick() == false)
					return;
				// Fires only on a release that counts as a click, and only when a listener is
				// attached.
				if(OnRedeem != null)
					OnRedeem(this);
			}
		}
	}
}
