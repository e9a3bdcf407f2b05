using UnityEngine;
using Client;
using Client.Data;

namespace Windows
{
	public class AttackWindow : BaseWindow
	{
		public OutpostOverview myView;
		public OutpostOverview targetView;

		public Outpost attacking;
		public bool scanned = false;

		public InputElement attackButton;
		public InputElement armyButton;

		public GameObject loader;
		public GameObject noUnits;

		public TextMesh accText;

		protected override void OnEnable ()
		{
			base.OnEnable ();
			attackButton.inputAction+=HandleAttackButtonAction;	
			armyButton.clickAction+=HandleClickButtonAction;
		}

		protected override void OnDisable ()
		{
			base.OnDisable ();
			attackButton.inputAction-=HandleAttackButtonAction;
			armyButton.clickAction-=HandleClickButtonAction;
		}

		void HandleClickButtonAction (InputElement element, IInput input)
		{
			GameWindow.gameWindow.ShowBuildUnitsWindow(true);
		}

		bool HasUnits(){
			
			return !ClientManager.client.outpost.units.TrueForAll(unit=>unit.amount == 0);
		}

		void HandleAttackButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.StopInput) return;
			if(attacking == null) return;
			if(!HasUnits())
			{
				AlertWindow.Show("You have 0 units!");
				return;
			}
			LoadingWindow.Show("Attacking..",
			           ()=>{
				
				ClientManager.client.Send(new DispatchRequest(attacking._id),
				          (DispatchRequest request, AuthWWW.Result result)=>{

					if(result.error != null)
					{
						LoadingWindow.SetCloseMessage(result.error.desc);
					}
					else
					{
						LoadingWindow.Hide();
						AudioSource.PlayClipAtPoint(Resources.Load("Sound_UI_Attack") as AudioClip, Vector3.zero);
						GameWindow.gameWindow.ShowOutboundWindow();

						RawplotItem trackitem = new RawplotItem();
						if(GameSettings.instance.definition.GetRawplotItem(ref trackitem, attacking._id.Substring(0, 1) == "_" ? "AttackAI" : "AttackPvP"))
						{
							trackitem.stringParamTwo = attacking._id;
							Rawplot.Track(trackitem);
						}

						#if !UNITY_EDITOR && UNITY_IPHONE
						Util.TapjoyEngagement.DispatchedAttack();
						#endif
					}
				});
			});

		}

		public void Attack(string target)
		{
			attacking = null;
			scanned = false;
			Refresh();
			CacheManager.GetOutpost(target, Attack);
		}

		public void Attack(Outpost target)
		{
			attacking = target;
			scanned = false;
			Refresh();
		}

		public override void Refresh ()
		{
			base.Refresh ();

			noUnits.SetActive(!HasUnits());

			myView.Show(ClientManager.client.outpost, 1f, false);

			loader.gameObject.SetActive(attacking == null);
			targetView.gameObject.SetActive(attacking != null);

			if(attacking != null && !scanned)
			{
				scanned = true;

				accText.text = "SCAN ACCURACY: "+Mathf.RoundToInt(ClientManager.client.outpost.GetBonus("scanAcc")*100)+"%";

				targetView.Show(attacking,
				                ClientManager.client.outpost.GetBonus("scanAcc"),
				                true);
			}
		}
	}
}
