/*
 * Runs a guided tutorial overlay. Each frame, Update clears pending game input while the overlay
 * is active, asks Refresh which step applies, and eases an arrow, avatar and speech bubble toward
 * that step's target. Refresh tries the tours in a fixed priority order. Each tour method reads
 * its persisted stage counter; when its conditions match, it sets the message text, arrowTarget,
 * and the arrow and skip actions, then returns true. Those actions increment stage properties
 * stored in a static FileKeyStore using PlayerPrefs storage, so progress survives restarts and the
 * next frame's Refresh picks the following step. When no step applies, the tutorial cameras switch
 * off and the global camera input handlers are re-enabled.
 */
using UnityEngine;
using System;


namespace Windows
{
	public class TutorialWindow:Window
	{
		/// <summary>
		/// Column width passed to every Wrap call on tutorial text, so all messages share one line
		/// length.
		/// </summary>
		private const int TutorialTextWrap = 45;

		/// <summary>
		/// Receives the current step's message; Refresh rewrites it on every frame that a step
		/// applies.
		/// </summary>
		public TextMesh mainText;

		/// <summary>
		/// Root of the pointing arrow; the arrowAction setter toggles its GameObject, and Update
		/// moves it toward arrowTarget.
		/// </summary>
		public Transform arrow;
		public Transform arrowSprite;
		public Transform selectText;

		/// <summary>
		/// The speech bubble is positioned around this transform, and speachArrow is turned to face
		/// it.
		/// </summary>
		public Transform avatarHead;
		public Transform speachBubble;
		public Transform speachArrow;

		public Transform avatar;

		/// <summary>
		/// Scene object the arrow tracks; a null value leaves the arrow where it is, and Update
		/// nulls it whenever the overlay is inactive.
		/// </summary>
		public GameObject arrowTarget;

		/// <summary>
		/// Camera whose viewport decides which screen half the arrow is in, which drives the
		/// avatar, sprite and bubble placement.
		/// </summary>
		public CameraInputHandler guiCamera;

		public InputElement skipButton;

		public InputElement arrowButton;

		/// <summary>
		/// Backing field of arrowAction; assigning it directly skips the arrow visibility toggle in
		/// the property setter.
		/// </summary>
		public Action _arrowAction;

		/// <summary>
		/// Setting a non-null action shows the arrow and null hides it, so a step's arrow is
		/// visible exactly when it has an arrow action.
		/// </summary>
		public Action arrowAction
		{
			get
			{
				return this._arrowAction;
			}
			set
			{
				this._arrowAction = value;
				this.arrow.gameObject.SetActive (value != null);
			}
		}

		private Action _skipAction;

		/// <summary>
		/// Same pattern as arrowAction: the skip button is shown only while a skip action is set,
		/// so steps that assign null force the player to use the arrow.
		/// </summary>
		public Action skipAction
		{
			get
			{
				return this._skipAction;
			}
			set
			{
				this._skipAction = value;
				this.skipButton.gameObject.SetActive (value != null);
			}
		}

		public GameObject messageContainer;

		private bool _isActive;

		public Camera tutorialCamera;

		public CameraInputHandler tutorialInputCamera;

		/// <summary>
		/// Turning the overlay on or off also enables or disables both tutorial cameras, so they
		/// render and take input only while a step is showing.
		/// </summary>
		public bool isActive
		{
			get
			{
				return this._isActive;
			}
			set
			{
				this._isActive = value;
				this.tutorialCamera.enabled = this._isActive;
				this.tutorialInputCamera.enabled = this._isActive;
			}
		}

		/// <summary>
		/// One shared store for all tutorial progress, created once when the class initialises;
		/// every stage property below reads and writes keys in it.
		/// </summary>
		private static FileKeyStore keystore = FileKeyStore.Get ("Tutorials", FileKeyStore.StorageType.PlayerPrefs);

		/// <summary>
		/// Stage counters are stored as decimal text and parsed back; a missing key reads as "0",
		/// so a fresh install starts every tour at stage 0.
		/// </summary>
		public static int BuildingTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("BuildingTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("BuildingTourStage", value.ToString ());
			}
		}

		/// <summary>
		/// Flags are stored as "1" or "0"; any other stored text, or a missing key, reads as false.
		/// </summary>
		public static bool HasSeenNewMailTutorial
		{
			get
			{
				return TutorialWindow.keystore.GetValue ("HasSeenNewMailTutorial", "0") == "1";
			}
			set
			{
				TutorialWindow.keystore.SetValue ("HasSeenNewMailTutorial", value ? "1" : "0");
			}
		}

		public static bool HasSeenReadMailTutorial
		{
			get
			{
				return TutorialWindow.keystore.GetValue ("HasSeenReadMailTutorial", "0") == "1";
			}
			set
			{
				TutorialWindow.keystore.SetValue ("HasSeenReadMailTutorial", value ? "1" : "0");
			}
		}

		public static bool HasSeenEventTutorial
		{
			get
			{
				return TutorialWindow.keystore.GetValue ("HasSeenEventTutorial", "0") == "1";
			}
			set
			{
				TutorialWindow.keystore.SetValue ("HasSeenEventTutorial", value ? "1" : "0");
			}
		}

		public static int ResourcesTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("ResourcesTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("ResourcesTourStage", value.ToString ());
			}
		}

		public static bool HasSeenArmyTutorial
		{
			get
			{
				return TutorialWindow.keystore.GetValue ("HasSeenArmyTutorial", "0") == "1";
			}
			set
			{
				TutorialWindow.keystore.SetValue ("HasSeenArmyTutorial", value ? "1" : "0");
			}
		}

		public static int ArmyTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("ArmyTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("ArmyTourStage", value.ToString ());
			}
		}

		public static bool HasSeenBuildTutorial
		{
			get
			{
				return TutorialWindow.keystore.GetValue ("HasSeenBuildTutorial", "0") == "1";
			}
			set
			{
				TutorialWindow.keystore.SetValue ("HasSeenBuildTutorial", value ? "1" : "0");
			}
		}

		public static bool HasSeenFinalMessageTutorial
		{
			get
			{
				return TutorialWindow.keystore.GetValue ("HasSeenFinalMessageTutorial", "0") == "1";
			}
			set
			{
				TutorialWindow.keystore.SetValue ("HasSeenFinalMessageTutorial", value ? "1" : "0");
			}
		}

		public static int RegionTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("RegionTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("RegionTourStage", value.ToString ());
			}
		}

		public static int WorldTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("WorldTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("WorldTourStage", value.ToString ());
			}
		}

		public static int CommanderTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("CommanderTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("CommanderTourStage", value.ToString ());
			}
		}

		public static int ItemsTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("ItemsTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("ItemsTourStage", value.ToString ());
			}
		}

		public static int AttackTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("AttackTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("AttackTourStage", value.ToString ());
			}
		}

		public static int BattleReportTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("BattleReportTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("BattleReportTourStage", value.ToString ());
			}
		}

		public static int EventTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("EventTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("EventTourStage", value.ToString ());
			}
		}

		public static int MissionTourStage
		{
			get
			{
				return int.Parse (TutorialWindow.keystore.GetValue ("MissionTourStage", "0"));
			}
			set
			{
				TutorialWindow.keystore.SetValue ("MissionTourStage", value.ToString ());
			}
		}

		/// <summary>
		/// Hooks the two buttons only while enabled; OnDisable removes the same handlers so a
		/// disabled window receives no button events.
		/// </summary>
		private void OnEnable ()
		{
			this.skipButton.inputAction += new InputElement.OnInputAction (this.HandleSkipButtonAction);
			this.arrowButton.inputAction += new InputElement.OnInputAction (this.HandleArrowButtonAction);
		}

		private void OnDisable ()
		{
			this.skipButton.inputAction -= new InputElement.OnInputAction (this.HandleSkipButtonAction);
			this.arrowButton.inputAction -= new InputElement.OnInputAction (this.HandleArrowButtonAction);
		}

		/// <summary>
		/// Acts only on a finished drag that counts as a click, so drags across the button are
		/// ignored.
		/// </summary>
		private void HandleSkipButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if (action != InputElement.InputAction.DragFinished || !input.IsConsideredClick ()) {
				return;
			}
			// The skip action is not cleared after running; the next Refresh replaces it anyway.
			if (this.skipAction != null) {
				this.skipAction ();
			}
		}

		/// <summary>
		/// Uses the same click filter as the skip button.
		/// </summary>
		private void HandleArrowButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if (action != InputElement.InputAction.DragFinished || !input.IsConsideredClick ()) {
				return;
			}
			if (this.arrowAction != null) {
				this.arrowAction ();
				// Clearing the action after one call hides the arrow at once and stops a second
				// click from advancing twice before the next Refresh reassigns it.
				this.arrowAction = null;
			}
		}

		private void Awake ()
		{
			// Drops any input already queued in the global handlers when the window is created.
			TutorialWindow.ClearAllInputs ();
		}

		/// <summary>
		/// Deleting the whole store removes every stage and flag, so all getters fall back to their
		/// "0" defaults and every tour restarts.
		/// </summary>
		public static void ResetTutorial ()
		{
			TutorialWindow.keystore.Delete ();
		}

		private void Update ()
		{
			// While a step is showing, all global handlers are emptied every frame, so taps meant
			// for the overlay do not also reach the game views.
			if (this.isActive) {
				TutorialWindow.ClearAllInputs ();
			}
			// Refresh both decides whether a step exists and fills in the text, target and actions
			// for it.
			bool hasStep = this.Refresh ();
			// Only a change of state toggles the cameras and global input. Example: when the last
			// stage advances, Refresh returns false, isActive becomes false, the tutorial cameras
			// switch off and SetEnabled(true) hands input back.
			if (this.isActive != hasStep) {
				this.isActive = hasStep;
				GlobalCameraInputHandler.SetEnabled (!this.isActive);
			}
			if (!this.isActive) {
				this.arrowTarget = null;
			}
			if (!this.isActive) {
				return;
			}
			// The loop walks up the parent chain and ends holding the root transform's position;
			// subtracting it gives the target's offset from its root, which is then passed through
			// the gui camera's viewport.
			if (this.arrowTarget != null) {
				Vector3 position = this.arrowTarget.transform.position;
				Transform ancestor = this.arrowTarget.transform;
				while (ancestor != null) {
					position = ancestor.transform.position;
					ancestor = ancestor.transform.parent;
				}
				position = this.arrowTarget.transform.position - position;
				Vector3 guiPosition = this.guiCamera.camera.ViewportToWorldPoint (this.guiCamera.camera.WorldToViewportPoint (position));
				// Lerp with Time.deltaTime * 3.5 eases toward the goal instead of snapping; at 60
				// frames per second it closes about 5.8% of the remaining distance each frame. The
				// z is fixed at 1.
				this.arrow.transform.position = Vector3.Lerp (this.arrow.transform.position, new Vector3 (guiPosition.x, guiPosition.y, 1f), Time.deltaTime * 3.5f);
				Vector3 arrowViewport = this.guiCamera.camera.WorldToViewportPoint (this.arrow.transform.position);
				// The avatar slides to the side opposite the arrow: arrow at viewport x 0.7 puts
				// the avatar's goal at x -11; arrow at 0.2 puts it at 11.
				float avatarX = (arrowViewport.x >= 0.5f) ? -11f : 11f;
				this.avatar.transform.position = Vector3.Lerp (this.avatar.transform.position, new Vector3 (avatarX, this.avatar.transform.position.y, this.avatar.transform.position.z), Time.deltaTime * 3.5f);
				// Pulsing scale: sin ranges -1..1, so (sin + 0.5) * 0.25 ranges -0.125..0.375 and
				// the scale factor swings between 0.475 and 0.975 about once every 3.14 seconds.
				this.arrowSprite.transform.localScale = Vector3.one * 0.6f + Vector3.one * ((Mathf.Sin (Time.time * 2f) + 0.5f) * 0.25f);
				// On the left half (x <= 0.5) the sprite turns toward 180 degrees and on the right
				// half toward 0, easing at Time.deltaTime * 2; sprite offset and select text flip
				// sides with it.
				this.arrowSprite.rotation = Quaternion.Euler (new Vector3 (0f, 0f, Mathf.Lerp (this.arrowSprite.rotation.eulerAngles.z, (arrowViewport.x <= 0.5f) ? 180f : 0f, Time.deltaTime * 2f)));
				this.arrowSprite.transform.localPosition = Vector3.Lerp (this.arrowSprite.transform.localPosition, new Vector3 ((arrowViewport.x <= 0.5f) ? 1.2f : -1.2f, this.arrowSprite.transform.localPosition.y, this.arrowSprite.transform.localPosition.z), Time.deltaTime * 3.5f);
				this.selectText.transform.localPosition = Vector3.Lerp (this.selectText.transform.localPosition, new Vector3 ((arrowViewport.x <= 0.5f) ? 6f : -6f, this.selectText.transform.localPosition.y, this.selectText.transform.localPosition.z), Time.deltaTime * 3.5f);
				// Worked example for the bubble below: arrow at viewport (0.3, 0.6) gives sideSign
				// -1, x offset (14 + 2) * -1 = -16 and y offset -3 from the head.
				float sideSign = (arrowViewport.x < 0.5f) ? -1f : 1f;
				// The bubble is placed relative to the avatar head. It sits 14 or 2 units sideways
				// depending on the screen half, adjusted by -1 or +2 for the vertical band, with
				// the direction flipped by sideSign. It sits 3 below or 4 above depending on whether
				// the arrow is above viewport y 0.4. The bubble keeps its own z value.
				Vector3 bubblePosition = new Vector3 (this.avatarHead.transform.position.x + (((arrowViewport.x < 0.5f) ? 14f : 2f) + ((arrowViewport.y <= 0.4f) ? -1f : 2f)) * sideSign, this.avatarHead.transform.position.y + ((arrowViewport.y > 0.4f) ? -3f : 4f), this.speachBubble.transform.position.z);
				// Pointer x is the head position in the pointer's parent space, clamped to 0.7..11
				// (a head at local x 15 gives 11, at -3 gives 0.7); y is 0.24 for a low arrow (y
				// <= 0.4), else 2.4.
				Vector3 pointerPosition = new Vector3 (Mathf.Min (11f, Mathf.Max (0.7f, this.speachArrow.parent.InverseTransformPoint (this.avatarHead.position).x)), (arrowViewport.y <= 0.4f) ? 0.24f : 2.4f, this.speachArrow.transform.localPosition.z);
				this.speachBubble.transform.position = Vector3.Lerp (this.speachBubble.transform.position, bubblePosition, Time.deltaTime * 3.5f);
				this.speachArrow.transform.localPosition = Vector3.Lerp (this.speachArrow.transform.localPosition, pointerPosition, Time.deltaTime * 3.5f);
			}
			// Reached only while active, so the bubble's pointer keeps facing the avatar head even
			// on steps with no arrowTarget.
			this.speachArrow.LookAt (this.avatarHead, Vector3.forward);
		}

		private static void ClearAllInputs ()
		{
			// The predicate accepts every handler, so all global camera input handlers found are
			// cleared.
			GlobalCameraInputHandler.FindAll ((GlobalCameraInputHandler handler) => true).ForEach (delegate (GlobalCameraInputHandler handler) {
				handler.ClearInputs ();
			});
		}

		/// <summary>
		/// Returns false without loading when windows are loading, a tutorial window already
		/// exists, or a loading window is open. The load callback does nothing because the window
		/// drives itself from Update once created.
		/// </summary>
		private static bool Show ()
		{
			if (WindowManager.defaultManager.isLoading || WindowManager.defaultManager.getWindowOfType<TutorialWindow> () != null) {
				return false;
			}
			if (WindowManager.defaultManager.getWindowOfType<LoadingWindow> () != null) {
				return false;
			}
			// Pending input is cleared before the load starts, so nothing queued reaches the game
			// while the overlay appears.
			TutorialWindow.ClearAllInputs ();
			WindowManager.defaultManager.LoadWindow<TutorialWindow> ("TutorialWindow", delegate (TutorialWindow window) {
			});
			return true;
		}

		/// <summary>
		/// Entry point for other code: requires a logged-in client, then repeats the loading and
		/// existing-window checks before calling Show; Show's return value is ignored.
		/// </summary>
		public static void TryShowTutorial ()
		{
			if (!Client.ClientManager.client.isLoggedIn) {
				return;
			}
			if (WindowManager.defaultManager.isLoading) {
				return;
			}
			if (WindowManager.defaultManager.getWindowOfType<TutorialWindow> () != null) {
				return;
			}
			Show ();
		}

		/// <summary>
		/// Closes the tutorial window if one is open, and does nothing otherwise.
		/// </summary>
		private static void Hide ()
		{
			TutorialWindow tutorialWindow = WindowManager.defaultManager.getWindowOfType<TutorialWindow> ();
			if (tutorialWindow != null) {
				tutorialWindow.Close ();
			}
		}

		/// <summary>
		/// Priority chain: the first method or block to match fills in the step and returns true,
		/// so earlier tours block later ones until their stage moves past their range. Runs every
		/// frame, which is why each step reassigns its actions every time.
		/// </summary>
		public bool Refresh ()
		{
			// While loading, or with an alert or loading window on screen, no step is shown;
			// Update then deactivates the overlay and hands input back.
			if (WindowManager.defaultManager.isLoading) {
				return false;
			}
			if (WindowManager.defaultManager.getWindowOfType<AlertWindow> () != null || WindowManager.defaultManager.getWindowOfType<LoadingWindow> () != null) {
				return false;
			}
			// The outpost tour comes first, but it returns false when the outpost view is absent,
			// letting the rest of the chain run in other views.
			if (this.ShowOutpostTour ()) {
				return true;
			}
			// Resources tour stages 0 to 3 need no child window open; arrow and skip both run the
			// same increment, so either advances to the next resource bar.
			if (GameWindow.gameWindow.GetChildWindowType () == null && TutorialWindow.ResourcesTourStage == 0) {
				this.mainText.text = ("Resources..\nThis is your current storage of power.\nPower is generated by your Power Plant.\nPower is mainly used to build Units.").Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("PowerResourceBar");
				Action advance = delegate {
					TutorialWindow.ResourcesTourStage++;
				};
				this.arrowAction = advance;
				this.skipAction = advance;
				return true;
			}
			if (GameWindow.gameWindow.GetChildWindowType () == null && TutorialWindow.ResourcesTourStage == 1) {
				this.mainText.text = ("Resources..\nThis is your current storage of metal.\nMetal is generated by your Metal Mine.\nMetal is mainly used to upgrade buildings.").Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("MetalResourceBar");
				Action advance = delegate {
					TutorialWindow.ResourcesTourStage++;
				};
				this.arrowAction = advance;
				this.skipAction = advance;
				return true;
			}
			if (GameWindow.gameWindow.GetChildWindowType () == null && TutorialWindow.ResourcesTourStage == 2) {
				this.mainText.text = ("Resources..\nThis is your current oil usage.\nThe amount of oil you have determines how many Units you can build.").Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("OilResourcesBar");
				Action advance = delegate {
					TutorialWindow.ResourcesTourStage++;
				};
				this.arrowAction = advance;
				this.skipAction = advance;
				return true;
			}
			if (GameWindow.gameWindow.GetChildWindowType () == null && TutorialWindow.ResourcesTourStage == 3) {
				this.mainText.text = "Resources..\nThis is your battle rating. Win battles to increase your rating and rise the leaderboard".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("CurrentRatingBar");
				Action advance = delegate {
					TutorialWindow.ResourcesTourStage++;
				};
				this.arrowAction = advance;
				this.skipAction = advance;
				return true;
			}
			// Mail steps take priority over the final message, which needs the new-mail step to
			// have been seen.
			if (this.ShowMailTutorial ()) {
				return true;
			}
			// Shown once after the new-mail step, with no child window; only the skip button ends
			// it, by setting the final-message flag.
			if (TutorialWindow.HasSeenNewMailTutorial && !TutorialWindow.HasSeenFinalMessageTutorial && GameWindow.gameWindow.GetChildWindowType () == null) {
				this.mainText.text = "You are now ready to start growing your Army. Try upgrading buildings, adding a Commander (Command button) and exploring the world map to find other players and Alliances.".Wrap (TutorialTextWrap);
				this.arrowAction = null;
				this.skipAction = delegate {
					TutorialWindow.HasSeenFinalMessageTutorial = true;
				};
				return true;
			}
			if (this.ShowArmyTutorial ()) {
				return true;
			}
			if (this.ShowRegionTutorial ()) {
				return true;
			}
			if (this.ShowWorldTutorial ()) {
				return true;
			}
			if (this.ShowCommanderTutorial ()) {
				return true;
			}
			if (this.ShowInventoryTutorial ()) {
				return true;
			}
			if (this.ShowAttackTutorial ()) {
				return true;
			}
			if (this.ShowBattleReportTutorial ()) {
				return true;
			}
			if (this.ShowEventTutorial ()) {
				return true;
			}
			return this.ShowMissionTutorial ();
		}

		/// <summary>
		/// Shown once, after the region tour reaches stage 4, the session age exceeds 60, and the
		/// outpost view is present. Only the missions child window, or none, is allowed.
		/// </summary>
		private bool ShowMissionTutorial ()
		{
			if (TutorialWindow.MissionTourStage >= 1) {
				return false;
			}
			if (TutorialWindow.RegionTourStage < 4) {
				return false;
			}
			if (SessionHandler.sessionAge <= 60.0) {
				return false;
			}
			if (WindowManager.defaultManager.isLoading || (GameWindow.gameWindow.GetChildWindowType () != null && GameWindow.gameWindow.GetChildWindowType () != typeof(MissionsWindow))) {
				return false;
			}
			if (GameWindow.gameWindow.outpostWindow == null) {
				return false;
			}
			MissionsWindow missionsWindow = WindowManager.defaultManager.getWindowOfType<MissionsWindow> ();
			// Two states: until the missions window is open and enabled, the arrow opens it with
			// no skip; once it is open, only skip ends the tour.
			if (missionsWindow == null || !missionsWindow.enabled) {
				this.mainText.text = "Missions!\nSelect the Missions button to view your current Missions.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("MissionsButton");
				this.skipAction = null;
				this.arrowAction = delegate {
					GameWindow.gameWindow.ShowMissionsWindow ();
				};
			} else {
				this.mainText.text = "Missions!\nThis window shows your current Missions.\nMissions reward you with Battle packs, harder missions give better rewards.\nOnce you complete a mission you will be given a new one.".Wrap (TutorialTextWrap);
				this.arrowAction = null;
				this.skipAction = delegate {
					TutorialWindow.MissionTourStage++;
				};
			}
			return true;
		}

		/// <summary>
		/// Runs only while the event window is the open child; stages 0 to 2 each point at a named
		/// part of it, and either button advances.
		/// </summary>
		private bool ShowEventTutorial ()
		{
			if (GameWindow.gameWindow.GetChildWindowType () == null) {
				return false;
			}
			if (GameWindow.gameWindow.GetChildWindowType () != typeof(EventWindow)) {
				return false;
			}
			EventWindow eventWindow = WindowManager.defaultManager.getWindowOfType<EventWindow> ();
			if (TutorialWindow.EventTourStage == 0) {
				this.mainText.text = "Events!\nWhen an Event ends the top 200 players will recieve battlepacks.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialEventWindowPrizes");
				Action advance = delegate {
					TutorialWindow.EventTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.EventTourStage == 1) {
				this.mainText.text = "Events!\nEvents only last for a limited time, be sure to attack often.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialEventWindowTime");
				Action advance = delegate {
					TutorialWindow.EventTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.EventTourStage == 2) {
				this.mainText.text = "Events!\nWhenever you want to join in, hit the attack button.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialEventWindowAttack");
				Action advance = delegate {
					TutorialWindow.EventTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs only inside the battle report window; stages 0 to 3 walk through its named areas,
		/// with arrow and skip both advancing.
		/// </summary>
		private bool ShowBattleReportTutorial ()
		{
			if (GameWindow.gameWindow.GetChildWindowType () == null) {
				return false;
			}
			if (GameWindow.gameWindow.GetChildWindowType () != typeof(BattleReportWindow)) {
				return false;
			}
			BattleReportWindow battleReportWindow = WindowManager.defaultManager.getWindowOfType<BattleReportWindow> ();
			if (TutorialWindow.BattleReportTourStage == 0) {
				this.mainText.text = "Battle Reports\nThis area shows your units and your losses.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialBattleReportMyUnits");
				Action advance = delegate {
					TutorialWindow.BattleReportTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.BattleReportTourStage == 1) {
				this.mainText.text = "Battle Reports\nThis area shows the enemy units and losses.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialBattleReportTheirUnits");
				Action advance = delegate {
					TutorialWindow.BattleReportTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.BattleReportTourStage == 2) {
				this.mainText.text = "Battle Reports\nYour rating will go up or down when you win or lose battles.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialBattleReportRatingGain");
				Action advance = delegate {
					TutorialWindow.BattleReportTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.BattleReportTourStage == 3) {
				this.mainText.text = "Battle Reports\nYou can view replays of battles at any time.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialBattleReportViewBattle");
				Action advance = delegate {
					TutorialWindow.BattleReportTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs only inside the attack window; same four-stage pattern as the battle report tour.
		/// </summary>
		private bool ShowAttackTutorial ()
		{
			if (GameWindow.gameWindow.GetChildWindowType () == null) {
				return false;
			}
			if (GameWindow.gameWindow.GetChildWindowType () != typeof(AttackWindow)) {
				return false;
			}
			AttackWindow attackWindow = WindowManager.defaultManager.getWindowOfType<AttackWindow> ();
			if (TutorialWindow.AttackTourStage == 0) {
				this.mainText.text = "When attacking your units are shown here.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("AttackTutorialYourUnits");
				Action advance = delegate {
					TutorialWindow.AttackTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.AttackTourStage == 1) {
				this.mainText.text = "Once the scan is complete enemy units will be shown here.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("AttackTutorialEnemyUnits");
				Action advance = delegate {
					TutorialWindow.AttackTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.AttackTourStage == 2) {
				this.mainText.text = "Your scan may not be accurate, upgrade your spy centre to increase accuracy.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("AttackTutorialScan");
				Action advance = delegate {
					TutorialWindow.AttackTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.AttackTourStage == 3) {
				this.mainText.text = "Remember to check the enemy stats before you attack!".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("AttackTutorialEnemyStats");
				Action advance = delegate {
					TutorialWindow.AttackTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Needs the commander window open with at least one inventory item, and runs until
		/// ItemsTourStage passes 0. It is checked after the commander tour, which wins while the
		/// profile view is active and a commander stage is pending.
		/// </summary>
		private bool ShowInventoryTutorial ()
		{
			if (GameWindow.gameWindow.GetChildWindowType () == null) {
				return false;
			}
			if (GameWindow.gameWindow.GetChildWindowType () != typeof(CommanderWindow)) {
				return false;
			}
			if (Client.ClientManager.client.outpost.inventory.Count == 0) {
				return false;
			}
			CommanderWindow commanderWindow = WindowManager.defaultManager.getWindowOfType<CommanderWindow> ();
			if (TutorialWindow.ItemsTourStage > 0) {
				return false;
			}
			// Three states, navigated in order: inventory view hidden leads to the Items tab; view
			// shown but stored list hidden leads to the Inventory tab; stored list shown gives the
			// explanation that finally advances ItemsTourStage.
			if (commanderWindow.inventoryView.gameObject.activeSelf) {
				if (commanderWindow.inventoryView.stored.activeSelf) {
					this.mainText.text = "You can equip your commander with items to improve their skills. Items are found in battle packs won or awarded.".Wrap (TutorialTextWrap);
					this.arrowTarget = GameObject.Find ("InventoryItemFirstStored");
					Action advance = delegate {
						TutorialWindow.ItemsTourStage++;
					};
					this.skipAction = advance;
					this.arrowAction = advance;
				} else {
					this.mainText.text = "Select the Inventory tab.".Wrap (TutorialTextWrap);
					this.arrowTarget = GameObject.Find ("Tab_Inventory");
					Action showStored = delegate {
						commanderWindow.ShowInventoryView ().ShowStored ();
					};
					// Here skip performs the same navigation as the arrow instead of leaving the
					// tour.
					this.skipAction = showStored;
					this.arrowAction = showStored;
				}
			} else {
				this.mainText.text = "Select the Items tab.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("InventoryButton");
				Action showInventory = delegate {
					commanderWindow.ShowInventoryView ();
				};
				this.skipAction = showInventory;
				this.arrowAction = showInventory;
			}
			return true;
		}

		/// <summary>
		/// Needs the commander window with its profile view active; stages 0 to 2 point at named
		/// parts of it.
		/// </summary>
		private bool ShowCommanderTutorial ()
		{
			if (GameWindow.gameWindow.GetChildWindowType () == null) {
				return false;
			}
			if (GameWindow.gameWindow.GetChildWindowType () != typeof(CommanderWindow)) {
				return false;
			}
			CommanderWindow commanderWindow = WindowManager.defaultManager.getWindowOfType<CommanderWindow> ();
			if (!commanderWindow.profileView.gameObject.activeSelf) {
				return false;
			}
			if (TutorialWindow.CommanderTourStage == 0) {
				this.mainText.text = "Your Commanders.\nYou can activate different Commanders with different skills.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialCommaderImage");
				Action advance = delegate {
					TutorialWindow.CommanderTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.CommanderTourStage == 1) {
				this.mainText.text = "The Commanders' stats are shown here.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialCommaderStats");
				Action advance = delegate {
					TutorialWindow.CommanderTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.CommanderTourStage == 2) {
				this.mainText.text = "This is the Commanders current xp, it increases with each battle won.\nMore xp = better stats.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("TutorialCommaderExp");
				Action advance = delegate {
					TutorialWindow.CommanderTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			// Stage 3 appears only when the player has no stored or equipped items; with any item
			// it is not shown and the counter stays at 3.
			if (TutorialWindow.CommanderTourStage == 3 && Client.ClientManager.client.outpost.inventory.Count == 0 && Client.ClientManager.client.outpost.inventoryEquipped.Count == 0) {
				this.mainText.text = "You can win bonus items for your commander when playing and winning battles.\nWhen you get your first item, we will show you how to equip your Commander to make them stronger.".Wrap (TutorialTextWrap);
				this.arrowAction = null;
				this.skipAction = delegate {
					TutorialWindow.CommanderTourStage++;
				};
				return true;
			}
			return false;
		}

		/// <summary>
		/// The camera target is reset to null before any other check, so the region camera is freed
		/// unless a stage below sets a focus again on this frame.
		/// </summary>
		private bool ShowRegionTutorial ()
		{
			RegionWindow regionWindow = GameWindow.gameWindow.regionWindow;
			if (regionWindow == null) {
				return false;
			}
			regionWindow.isoCamera.target = null;
			if (GameWindow.gameWindow.GetChildWindowType () != null) {
				return false;
			}
			// Stage 0 offers only the skip button; the arrow points at this window's own
			// CenterAnchor child rather than at a scene object.
			if (TutorialWindow.RegionTourStage == 0) {
				this.mainText.text = "The Region View\nThis is the region view, it shows all players and bandits in this area.\nScroll to look around.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				this.arrowAction = null;
				this.skipAction = delegate {
					TutorialWindow.RegionTourStage++;
				};
				return true;
			}
			if (TutorialWindow.RegionTourStage == 1) {
				// Stages 1 and 2 focus the region camera on a named scene object while the arrow
				// stays on CenterAnchor.
				regionWindow.isoCamera.target = GameObject.Find ("TutorialAllianceBuilding").transform;
				this.mainText.text = "This is the Alliance building in a region. You can create your own Alliance or join another one.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.RegionTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.RegionTourStage == 2) {
				regionWindow.isoCamera.target = regionWindow.aiBuildings [4].transform.FindChild ("GeekSprite").transform;
				this.mainText.text = "This is a bandit. Look around your region to find them, select them to scan their army.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.RegionTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			// Stage 4 is checked before stage 3. Stage 4 needs a cloned empty player building in
			// the scene and alliance membership. Stage 3 is shown only to players outside an
			// alliance; a player in one skips it.
			if (TutorialWindow.RegionTourStage == 3 && Client.ClientManager.client.IsInAlliance) {
				// The increment happens within this call, so the stage-4 check just below already
				// sees the new value on this frame.
				TutorialWindow.RegionTourStage++;
			}
			// Looked up by its clone name; while it is not in the scene, stage 4 is not shown and
			// the counter waits at 4.
			GameObject emptyBuilding = GameObject.Find ("PlayerBuildingEmpty(Clone)");
			if (TutorialWindow.RegionTourStage == 4 && emptyBuilding != null && Client.ClientManager.client.IsInAlliance) {
				regionWindow.isoCamera.target = emptyBuilding.transform.FindChild ("GeekSprite");
				this.mainText.text = "The players and friends in your alliance will be shown around you.\nWhy don't you invite some friends or other players to join your alliance.\nYou will all be able to earn Alliance bonuses.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.RegionTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.RegionTourStage == 3 && !Client.ClientManager.client.IsInAlliance) {
				regionWindow.isoCamera.target = GameObject.Find ("TutorialAllianceBuilding").transform;
				this.mainText.text = "If you create or join an Alliance and attack bandits, you get special bonuses. Create it now and try and find some easy level 1 bandits to attack.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.RegionTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same structure as the region tour: the camera target is released each call, stage 0 is
		/// skip-only, and stage 1 points at the match button with both buttons advancing.
		/// </summary>
		private bool ShowWorldTutorial ()
		{
			WorldWindow worldWindow = GameWindow.gameWindow.worldWindow;
			if (worldWindow == null) {
				return false;
			}
			worldWindow.isoCamera.target = null;
			if (GameWindow.gameWindow.GetChildWindowType () != null) {
				return false;
			}
			if (TutorialWindow.WorldTourStage == 0) {
				this.mainText.text = "When you are ready to attack other players, you can find them in their Alliance here. Scroll around and tap to discover new areas and Alliances on the world map.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				this.arrowAction = null;
				this.skipAction = delegate {
					TutorialWindow.WorldTourStage++;
				};
				return true;
			}
			if (TutorialWindow.WorldTourStage == 1) {
				this.mainText.text = "To find a quick battle with a player with a similar rating, select MATCH".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("MatchButton");
				this.arrowAction = (this.skipAction = delegate {
					TutorialWindow.WorldTourStage++;
				});
				return true;
			}
			return false;
		}

		/// <summary>
		/// Stages 0 to 6 tour the outpost buildings, and anything from 7 upward returns false.
		/// Stage 0 is skip-only; stages 1 to 6 focus the outpost camera on a named area and let
		/// either button advance.
		/// </summary>
		private bool ShowOutpostTour ()
		{
			OutpostWindow outpostWindow = GameWindow.gameWindow.outpostWindow;
			if (outpostWindow == null) {
				return false;
			}
			// Clearing the target first means the camera only stays focused on a building while a
			// stage keeps setting it.
			outpostWindow.isoCamera.target = null;
			if (GameWindow.gameWindow.GetChildWindowType () != null) {
				return false;
			}
			if (TutorialWindow.BuildingTourStage == 0) {
				this.mainText.text = "Welcome to LanmeLin\nLets go over the basics, this is your Outpost.\nSelect 'continue' to start the tutorial.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				this.arrowAction = null;
				this.skipAction = delegate {
					TutorialWindow.BuildingTourStage++;
				};
				return true;
			}
			if (TutorialWindow.BuildingTourStage == 1) {
				outpostWindow.isoCamera.target = GameObject.Find ("OilRefineryArea").transform;
				this.mainText.text = "This is your Oil Refinery.\nOil is used to create Units for your Army.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.BuildingTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.BuildingTourStage == 2) {
				outpostWindow.isoCamera.target = GameObject.Find ("ArmsFactoryArea").transform;
				this.mainText.text = "This is your Arms Factory.\nUpgrading this will increase the speed you can build Units.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.BuildingTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.BuildingTourStage == 3) {
				outpostWindow.isoCamera.target = GameObject.Find ("SpyCenterArea").transform;
				this.mainText.text = "This is the Spy Center.\nUpgrading this will increase the accuracy of your scanners.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.BuildingTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.BuildingTourStage == 4) {
				outpostWindow.isoCamera.target = GameObject.Find ("MetalMineArea").transform;
				this.mainText.text = "This is the Metal mine.\nThe metal mine will create a constant stream of Metal, even if you are not around.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.BuildingTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.BuildingTourStage == 5) {
				outpostWindow.isoCamera.target = GameObject.Find ("MetalStoreArea").transform;
				this.mainText.text = "This is the Metal Storage.\nThe metal mine will send Metal here to be stored until it is full.\nYou can overfill a store when you win or trade resource.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.BuildingTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			if (TutorialWindow.BuildingTourStage == 6) {
				outpostWindow.isoCamera.target = GameObject.Find ("HeadquatersArea").transform;
				this.mainText.text = "This is your HQ. You can upgrade your HQ to unlock and upgrade new buildings.".Wrap (TutorialTextWrap);
				this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
				Action advance = delegate {
					TutorialWindow.BuildingTourStage++;
				};
				this.skipAction = advance;
				this.arrowAction = advance;
				return true;
			}
			return false;
		}

		private bool ShowMailTutorial ()
		{
			// With new mail and no child window, there is no skip: the arrow opens the comms
			// window and marks the step seen in one action.
			if (GameWindow.gameWindow.GetChildWindowType () == null && Windows.Comms.MailView.hasNewMail && !TutorialWindow.HasSeenNewMailTutorial) {
				this.mainText.text = "You have new mail!\n\nTo check your mail select the Comms button.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("CommsButton");
				this.skipAction = null;
				this.arrowAction = delegate {
					GameWindow.gameWindow.ShowCommsWindow ();
					TutorialWindow.HasSeenNewMailTutorial = true;
				};
				return true;
			}
			// Inside the comms window with at least one mail: the mail view must be showing before
			// the explanation appears; otherwise the arrow opens the mail tab and the next frame
			// picks the explanation step.
			if (GameWindow.gameWindow.GetChildWindowType () == typeof(CommsWindow) && Client.ClientManager.client.User.mailBox.totalMail > 0 && !TutorialWindow.HasSeenReadMailTutorial) {
				CommsWindow mailWindow = WindowManager.defaultManager.getWindowOfType<CommsWindow> ();
				if (mailWindow.transform.FindChild ("MailView").gameObject.activeSelf) {
					this.mainText.text = "Your Mailbox contains all your Battle reports, Rewards and Messages.".Wrap (TutorialTextWrap);
					this.arrowTarget = base.transform.FindChild ("CenterAnchor").gameObject;
					this.arrowAction = (this.skipAction = delegate {
						TutorialWindow.HasSeenReadMailTutorial = true;
					});
					return true;
				}
				this.mainText.text = "Click on the Mail tab to view your mail.".Wrap (TutorialTextWrap);
				this.arrowTarget = GameObject.Find ("ViewMailTabButton");
				this.skipAction = null;
				this.arrowAction = delegate {
					mailWindow.ShowMail ();
				};
				return true;
			}
			return false;
		}

		/// <summary>
		/// Two phases. Stages 0 to 6 happen inside the unit building window, and stage 7 happens
		/// back in the outpost. Stage 8 and above show nothing.
		/// </summary>
		private bool ShowArmyTutorial ()
		{
			// Stage 7 needs no child window and the outpost view; the arrow opens the region view
			// for the client's alliance and moves the stage to 8.
			if (GameWindow.gameWindow.GetChildWindowType () == null && TutorialWindow.ArmyTourStage == 7) {
				if (GameWindow.gameWindow.outpostWindow != null) {
					this.mainText.text = "Once you have an army, you can attack Bandits and players. Select the Region button.".Wrap (TutorialTextWrap);
					this.arrowTarget = GameObject.Find ("ViewRegionButton");
					this.skipAction = null;
					this.arrowAction = delegate {
						GameWindow.gameWindow.ShowRegionView (Client.ClientManager.client.alliance);
						TutorialWindow.ArmyTourStage++;
					};
					return true;
				}
				return false;
			} else {
				if (TutorialWindow.ArmyTourStage >= 7) {
					return false;
				}
				// With no child window, the arrow only opens the unit window; the stage does not
				// change until the build view is showing.
				if (GameWindow.gameWindow.GetChildWindowType () == null) {
					this.mainText.text = "Building Units...\n\nSelect the Army button to view your current Units".Wrap (TutorialTextWrap);
					this.arrowTarget = GameObject.Find ("BuildArmyButton");
					this.skipAction = null;
					this.arrowAction = delegate {
						GameWindow.gameWindow.ShowBuildUnitsWindow ();
					};
					return true;
				}
				if (GameWindow.gameWindow.GetChildWindowType () == typeof(BuildUnitsWindow)) {
					BuildUnitsWindow window = WindowManager.defaultManager.getWindowOfType<BuildUnitsWindow> ();
					// Build_View must be active before any stage text appears; until then the
					// arrow just switches to the build tab.
					if (!window.transform.FindChild ("Build_View").gameObject.activeSelf) {
						this.mainText.text = "Building Units...\n\nSelect the Build tab.".Wrap (TutorialTextWrap);
						this.arrowTarget = GameObject.Find ("BuildUnitsButton");
						this.skipAction = null;
						this.arrowAction = delegate {
							window.TryShowBuildView ();
						};
					} else {
						// Both buttons advance by default for stages 0 to 5; stage 6 below
						// overrides this so only skip advances it.
						this.arrowAction = (this.skipAction = delegate {
							TutorialWindow.ArmyTourStage++;
							Debug.Log ("Next Army Tutorial: " + TutorialWindow.ArmyTourStage);
						});
						if (TutorialWindow.ArmyTourStage == 0) {
							this.mainText.text = "Building Units...\n\nThis is where you build your units. As you upgrade your arms factory, it will unlock different units to build.".Wrap (TutorialTextWrap);
							this.arrowTarget = GameObject.Find ("TutorialBuildUnitScoller");
						} else if (TutorialWindow.ArmyTourStage == 1) {
							this.mainText.text = "Building Units...\n\nThis is the current amount of this Unit you have.".Wrap (TutorialTextWrap);
							this.arrowTarget = GameObject.Find ("TutorialBuildUnitCurrent");
						} else if (TutorialWindow.ArmyTourStage == 2) {
							this.mainText.text = "Building Units...\n\nThis shows the amount you want to build.".Wrap (TutorialTextWrap);
							this.arrowTarget = GameObject.Find ("TutorialBuildUnitCount");
						} else if (TutorialWindow.ArmyTourStage == 3) {
							this.mainText.text = "Building Units...\n\nThe costs of this build are shown here.".Wrap (TutorialTextWrap);
							this.arrowTarget = GameObject.Find ("TutorialBuildUnitCost");
						} else if (TutorialWindow.ArmyTourStage == 4) {
							this.mainText.text = "Building Units...\n\nRemember you only have a limited amount of oil.".Wrap (TutorialTextWrap);
							this.arrowTarget = GameObject.Find ("TutorialBuildUnitOil");
						} else if (TutorialWindow.ArmyTourStage == 5) {
							this.mainText.text = "Building Units...\n\nFinally select this to build the selected Unit.".Wrap (TutorialTextWrap);
							this.arrowTarget = GameObject.Find ("TutorialBuildUnitButton");
						} else if (TutorialWindow.ArmyTourStage == 6) {
							this.mainText.text = "Before you can attack anyone, you need an Army. Build a few units and return to your outpost".Wrap (TutorialTextWrap);
							this.arrowAction = null;
							this.skipAction = delegate {
								TutorialWindow.ArmyTourStage++;
								Debug.Log ("Next Army Tutorial: " + TutorialWindow.ArmyTourStage);
							};
						}
					}
					return true;
				}
				// Any other child window shows nothing for this tour.
				return false;
			}
		}
	}
}
