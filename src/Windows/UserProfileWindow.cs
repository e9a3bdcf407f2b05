/*
 * Shows another player's profile. LoadUser hides the content behind a loader and fetches the
 * outpost by username through the cache manager. The callback stores the outpost, fills the fields
 * via Refresh and swaps the loader back out. The attack and mail buttons open their windows for
 * that outpost's id.
 */
using UnityEngine;

namespace Windows{
	public class UserProfileWindow : BaseWindow{
		public InputElement attack;
		public InputElement mail;
		public InputElement report;
		public InputElement block;

		public TextMesh usernameText;
		public TextMesh allianceText;
		public TextMesh dateJoinedText;
		public TextMesh commmanderText;
		public TextMesh attributesText;
		public CommanderSprite commanderSprite;
		public GeekSprite eliteSprite;
		public GameObject loader;
		public GameObject content;

		Client.Data.Outpost outpost;

		public UserProfileWindow () {

		}

		protected override void OnEnable () {
			base.OnEnable ();
			attack.inputAction += HandleAttackButtonAction;
			mail.inputAction += HandleMailButtonAction;
		}

		protected override void OnDisable () {
			base.OnDisable ();
			attack.inputAction -= HandleAttackButtonAction;
			mail.inputAction -= HandleMailButtonAction;
		}

		void HandleAttackButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			// Acts only when the press ends as a click.
			if(action != InputElement.InputAction.End || !input.IsConsideredClick()) return;

			// Until the fetch returns, outpost is null and clicks are ignored.
			if(outpost == null) return;
			GameWindow.gameWindow.ShowAttackWindow(outpost._id);
		}

		void HandleMailButtonAction(InputElement element, InputElement.InputAction action, IInput input){
			if(action != InputElement.InputAction.End || !input.IsConsideredClick()) return;

			if(outpost == null) return;
			GameWindow.gameWindow.ShowCommsWindow(outpost._id);
		}

		public void LoadUser(string username){
			content.SetActive (false);
			loader.SetActive (true);

			usernameText.text = username;

			Client.CacheManager.GetOutpost (username, (Client.Data.Outpost outpost) => {
				this.outpost = outpost;
				Refresh ();
				content.SetActive (true);
				loader.SetActive (false);
			});
		}

		public override void Refresh ()
		{
			base.Refresh ();

			// Refresh can run before any outpost is loaded; returning early leaves the previous
			// text in place.
			if(outpost == null) return;


			commanderSprite.Swap(outpost.commander._id);
			Client.Data.BattleAttributes stats = outpost.GetCommanderAndItems(outpost.commander._id);
			Client.Data.CodexData.CommanderInfo cInfo = Client.Data.CodexData.Codex.instance.GetCommanderInfo(stats.commander);

			commmanderText.text = "COMMANDER: " + (cInfo == null ? "???" : cInfo.name);
			attributesText.text = "ATTACK: +" + stats.attack + "%\nDEFENSE: +" + stats.defense + "%\nSPEED: +" + stats.speed + "%\nLUCK: +" + stats.luck + "%";
			// A player with no alliance shows an underscore placeholder.
			allianceText.text = outpost.alliance ?? "_ " ;
			// Shows whole days between the server-adjusted clock and the join date, rounded down:
			// 2.9 days displays as "2 Days ago".
			dateJoinedText.text = Mathf.FloorToInt((float)( (System.DateTime)Client.ClientManager.client.serverAdjustedUTC - (System.DateTime)outpost.dateAdded).TotalDays) + " Days ago";

			// Premium outposts get a white badge and others a gray one; UpdateColors applies the
			// new config colour to the sprite.
			eliteSprite.config.color = outpost.IsPremium () ? Color.white : Color.gray;
			eliteSprite.UpdateColors ();
		}
	}
}
