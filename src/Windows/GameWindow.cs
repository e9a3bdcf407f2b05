/*
 * Runs the main game screen: it switches between four full-screen views (outpost, region, world
 * and battle) and opens one overlay window at a time over them. The Show*View methods hide the
 * current view behind a screen wipe, close all four views, then load the requested one, with
 * isLoadingView blocking overlapping switches. Overlay windows go through SwapView, which clears
 * pending camera input, hides the current overlay and opens the new one through OpenWindow, whose
 * per-type cache reuses windows already created. Each frame Update turns camera input on or off,
 * refreshes notification badges and places the event and daily-reward buttons. Button handlers are
 * attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;
using Client.Battle;
using Windows.Comms;
using System;

namespace Windows {
  public class GameWindow : Window {
    public InputElement backButton;
    public InputElement shopButton;
    public InputElement shieldButton;
    public InputElement tradeButton;
    public InputElement battlePacksButton;
    public NotificationIcon battlePacksNotification;
    public InputElement attackButton;
    public InputElement buildButton;
    public NotificationIcon buildNotification;
    public InputElement allianceButton;
    public InputElement leaderboardButton;
    public InputElement commanderButton;
    public InputElement profileButton;
    public InputElement dailyRewardButton;
    public InputElement eventActiveButton;
    public InputElement commsButton;
    public NotificationIcon commsNotification;
    public InputElement missionsButton;
    public NotificationIcon missionsNotification;
    public InputElement chatButton;
    public InputElement findButton;

    /// <summary>
    /// The overlay currently shown. CloseView hides it, and IsViewingWindow treats any non-null
    /// value as a window being open.
    /// </summary>
    private BaseWindow childWindow;
    /// <summary>
    /// The overlay that CloseView(true) brings back. SwapView fills it only when returnToPrevious
    /// is true and clears it otherwise, so it holds at most one window.
    /// </summary>
    private BaseWindow previousWindow;
    /// <summary>
    /// Keyed by the generic type given to OpenWindow, so each window type is created once and then
    /// reused.
    /// </summary>
    private Dictionary<System.Type, BaseWindow> windows = new Dictionary<System.Type, BaseWindow>();
    public OutpostWindow outpostWindow;
    public RegionWindow regionWindow;
    public WorldWindow worldWindow;
    public BattleWindow battleWindow;
    /// <summary>
    /// Looks up the live GameWindow through the default window manager; null when none exists,
    /// which CanOpenAlertWindows checks first.
    /// </summary>
    public static GameWindow gameWindow {
      get {
        return WindowManager.defaultManager.getWindowOfType<GameWindow>();
      }
    }
    public InputElement tutorialMetalButton;
    public InputElement tutorialPowerButton;
    public InputElement tutorialOilButton;
    public InputElement tutorialRatingButton;

    /// <summary>
    /// Set when a view switch starts and cleared only inside that view's load callback; until then
    /// every Show*View call returns at once.
    /// </summary>
    private bool isLoadingView = false;
    /// <summary>
    /// Makes the new-mail sound play once each time MailView.hasNewMail turns true, not every
    /// frame.
    /// </summary>
    private bool hasSoundedNewMail = false;

    /// <summary>
    /// Type name of the window SwapView is opening; further swaps are ignored while it is set.
    /// </summary>
    private string swappingTypeName = null;
    public System.Type GetChildWindowType() {
      return childWindow == null ? null : childWindow.GetType();
    }

    /// <summary>
    /// If a window of type T is cached or already known to the manager, it becomes the child window
    /// and onloaded runs synchronously. Otherwise it is loaded through the manager and onloaded
    /// runs from the load callback. When the user is not logged in and no window exists, nothing
    /// opens and onloaded is never called.
    /// </summary>
    private void OpenWindow<T>(string window, WindowManager.onWindowLoadComplete<T> onloaded) where T : BaseWindow {
      BaseWindow currentWindow = windows.ContainsKey(typeof(T)) ? windows[typeof(T)] : null;

      if (currentWindow == null) {
        currentWindow = WindowManager.defaultManager.getWindowOfType<T>();

        if (currentWindow != null) {
          // Caches a window the manager already had, so later opens skip the manager lookup.
          windows.Add(typeof(T), currentWindow);
        }
      }

      if (currentWindow != null) {
        childWindow = currentWindow;

        currentWindow.Show();

        onloaded(currentWindow as T);
        return;
      }

      // DO NOT OPEN ANY VIEWS IF WE dont have the user's info loaded already.
      if (!ClientManager.client.isLoggedIn) {
        return;
      }

      this.myManager.LoadWindow<T>(window, (T newWindow) => {
        childWindow = newWindow;
        // The check keeps Add from throwing if the same type was cached while the load was
        // pending.
        if (!windows.ContainsKey(typeof(T)))
          windows.Add(typeof(T), newWindow);
        onloaded(newWindow);
      });
    }

    /// <summary>
    /// Closes and clears all four full-screen views. Each Show*View calls this before loading its
    /// own, so only one of the views exists at a time.
    /// </summary>
    private void CloseIsoWindow() {
      if (outpostWindow != null) {
        outpostWindow.Close();
        outpostWindow = null;
      }

      if (regionWindow != null) {
        regionWindow.Close();
        regionWindow = null;
      }

      if (worldWindow != null) {
        worldWindow.Close();
        worldWindow = null;
      }

      if (battleWindow != null) {
        battleWindow.Close();
        battleWindow = null;
      }
    }

    public void ShowBattleView(BattleResult report) {
      if (isLoadingView) {
        return;
      }

      // A battle already on screen is not replaced; the report is dropped.
      if (battleWindow != null) {
        return;
      }

      isLoadingView = true;
      ScreenWipe.Show(() =>
      {
        this.CloseIsoWindow();
        // Also hides the overlay. CloseView() brings back a stored previous window, so that window
        // may reappear over the battle.
        this.CloseView();

        // The wipe hides only in this callback, so the screen stays covered until the battle
        // window exists and has been given the report.
        this.LoadWindow<BattleWindow>("BattleWindow", (BattleWindow newWindow) =>
        {
          battleWindow = newWindow;
          isLoadingView = false;

          newWindow.ShowBattle(report);
        
          ScreenWipe.Hide();

          Util.MusicManager.PlayBattle();
        });
      });
    }

    public void ShowWorldView() {
      if (isLoadingView) {
        return;
      }

      if (this.worldWindow != null) {
        return;
      }

      isLoadingView = true;
      ScreenWipe.Show(() =>
      {
        this.CloseIsoWindow();

        this.LoadWindow<WorldWindow>("WorldWindow", (WorldWindow newWindow) =>
        {
          worldWindow = newWindow;

          isLoadingView = false;

          ScreenWipe.Hide();
        });

        // Set as soon as the load has been requested, while the wipe still covers the screen.
        // World and region views show Back and hide Attack and Alliance; the outpost view does the
        // opposite.
        backButton.gameObject.SetActive(true);
        attackButton.gameObject.SetActive(false);
        allianceButton.gameObject.SetActive(false);
      });
    }

    public void ShowRegionView(Alliance alliance) {
      if (isLoadingView) {
        return;
      }

      // An open region view is closed and the method calls itself. regionWindow is now null, so
      // the second pass does the full load, and a new alliance always replaces the one shown.
      if (regionWindow != null) {
        CloseIsoWindow();
        ShowRegionView(alliance);
        return;
      }

      isLoadingView = true;
      ScreenWipe.Show(() =>
      {
        this.CloseIsoWindow();

        LoadWindow<RegionWindow>("RegionWindow", (RegionWindow newWindow) => {
          regionWindow = newWindow;
          // A null alliance is replaced with a new empty Alliance before Load, so the window is
          // never handed null.
          if (alliance == null) {
            alliance = new Alliance();
          }
          regionWindow.Load(alliance);
          
          isLoadingView = false;

          ScreenWipe.Hide();

          Util.MusicManager.PlayBackground();
        });

        backButton.gameObject.SetActive(true);
        attackButton.gameObject.SetActive(false);
        allianceButton.gameObject.SetActive(false);
      });
    }

    public void ShowPlanetView() {
      if (isLoadingView) {
        return;
      }

      if (outpostWindow != null) {
        return;
      }

      isLoadingView = true;
      ScreenWipe.Show(() =>
      {
        this.CloseIsoWindow();
        this.LoadWindow<OutpostWindow>("OutpostWindow", (OutpostWindow newWindow) =>
        {
          outpostWindow = newWindow;

          isLoadingView = false;

          ScreenWipe.Hide();

          Util.MusicManager.PlayBackground();
        });

        backButton.gameObject.SetActive(false);
        attackButton.gameObject.SetActive(true);
        allianceButton.gameObject.SetActive(true);
      });
    }

    /// <summary>
    /// True while an overlay is open, a window is loading, or global camera input is switched off.
    /// Update uses this to stop world input and to hide the daily-reward button.
    /// </summary>
    public bool IsViewingWindow() {
      return childWindow != null || WindowManager.defaultManager.isLoading || !GlobalCameraInputHandler.isEnabled();
    }

    /// <summary>
    /// Alerts may open only when the user is logged in, no window is loading and no LoadingWindow
    /// exists. A TutorialWindow must also exist and be inactive, so with no tutorial window at all
    /// this returns false.
    /// </summary>
    public static bool CanOpenAlertWindows() {
      if (gameWindow == null) {
        return false;
      }
      if (!ClientManager.client.isLoggedIn) {
        return false;
      }
      if (gameWindow.myManager.isLoading) {
        return false;
      }

      if (gameWindow.myManager.getWindowOfType<LoadingWindow>() != null) {
        return false;
      }
      if (gameWindow.myManager.getWindowOfType<TutorialWindow>() == null || gameWindow.myManager.getWindowOfType<TutorialWindow>().isActive) {
        return false;
      }

      return true;
    }

    /// <summary>
    /// The name is looked up in the game settings' alert definitions. SwapView passes the window's
    /// resource name, so opening a window can raise the alert group registered under that name.
    /// </summary>
    public static void TryTriggerAlert(string name) {
      if (!CanOpenAlertWindows()) {
        return;
      }

      AlertGroupDefinition definition = new AlertGroupDefinition();
      if (GameSettings.instance.definition.GetAlert(ref definition, name)) {
        Alerts.TryTriggerAlert(definition);
      }
    }

    /// <summary>
    /// Hides the current overlay. With returnToPrevious the stored previous window is shown again
    /// and becomes the child window, and the slot is cleared so it is restored only once.
    /// </summary>
    public void CloseView(bool returnToPrevious) {
      if (childWindow != null) {
        childWindow.Hide();
        childWindow = null;
      }

      if (previousWindow != null && returnToPrevious) {
        childWindow = previousWindow;
        previousWindow.Show();
        previousWindow = null;
      }
    }

    public void CloseView() {
      CloseView(true);
    }

    /// <summary>
    /// Overlays opened this way forget any stored previous window.
    /// </summary>
    public void SwapView<T>(string window, WindowManager.onWindowLoadComplete<T> onloaded) where T : BaseWindow {
      this.SwapView(window, onloaded, false);
    }

    /// <summary>
    /// Example: ShowMailItem passes true while CommsWindow is open, so CommsWindow is stored. When
    /// the mail window is later closed with CloseView(), CommsWindow comes back.
    /// </summary>
    public void SwapView<T>(string window, WindowManager.onWindowLoadComplete<T> onloaded, bool returnToPrevious) where T : BaseWindow {
      // LETS only set null if the window is not loading and a new window of the same type is no longer loading.
      if (swappingTypeName != null) {
        // A pending name stays only while the manager's window list still holds a window of that
        // type; otherwise it is cleared, so a swap whose callback never ran stops blocking later
        // swaps.
        swappingTypeName = this.myManager.windows.Find(w => w.GetType().Name == swappingTypeName) != null ? swappingTypeName : null;
      }

      if (!myManager.isLoading && swappingTypeName == null) {
        swappingTypeName = typeof(T).Name;

        // Must run before CloseView(false), which sets childWindow to null.
        previousWindow = returnToPrevious ? childWindow : null;
        // Clears input on every camera so a press that is still in progress does not reach the
        // newly opened window.
        GlobalCameraInputHandler.FindAll(inputCamera => true).ForEach(inputCamera => {
          inputCamera.ClearInputs();
        });
        // false: the outgoing window was just stored as previous and must not be shown again here.
        CloseView(false);

        this.OpenWindow<T>(window, (T newWindow) => {
          onloaded(newWindow);

          // Runs after the caller's callback, so the window is already set up when an alert opens
          // for it.
          TryTriggerAlert(window);
          swappingTypeName = null;
        });
      }
    }

    /// <summary>
    /// The outpost view is the first thing shown.
    /// </summary>
    protected override void Start() {
      base.Start();
      ShowPlanetView();
    }

    /// <summary>
    /// Input follows on. Rendering pauses only when stopRendering is set and on is false. During a
    /// battle (false, true) the camera is paused; with only an overlay open (false, false) it stops
    /// taking input but keeps rendering.
    /// </summary>
    private void ToggleWorldCameras(CameraInputHandler inputCamera, bool on, bool stopRendering) {
      inputCamera.enabled = on;
      inputCamera.PauseRendering(stopRendering && !on);
    }

    private void Update() {
      ClientManager.client.outpost.Update();

      bool panelsEnabled = (!this.IsViewingWindow() && battleWindow == null);
      // Only cameras tagged MainGUI are switched, and they are disabled whenever an overlay or the
      // battle view is up.
      GlobalCameraInputHandler.FindAll(inputCamera => inputCamera.HasTag("MainGUI")).ForEach(inputCamera => {
        ToggleWorldCameras(inputCamera, panelsEnabled, battleWindow != null);
      });

      if (MailView.hasNewMail && !hasSoundedNewMail) {
        hasSoundedNewMail = true;
        
        AudioSource.PlayClipAtPoint(Resources.Load("Sound_UI_NewMail") as AudioClip, Vector3.zero);
      } else if (!MailView.hasNewMail) {
        hasSoundedNewMail = false;
      }

      // A tutorial is offered only when no overlay or battle is shown and no tutorial window
      // exists yet.
      if (panelsEnabled && WindowManager.defaultManager.getWindowOfType<TutorialWindow>() == null) {
        TutorialWindow.TryShowTutorial();
      }

      eventActiveButton.gameObject.SetActive(EventsManager.CurrentEvent() != null);

      // Shown only when a daily reward is pending and no window is open. CanOpenAlertWindows also
      // needs an inactive tutorial window to exist.
      dailyRewardButton.gameObject.SetActive(!IsViewingWindow() && CanOpenAlertWindows() && ClientManager.client.User.dailyReward);

      // With both buttons visible they sit side by side at x = 4 and x = -4; with one or none,
      // both are placed at x = 0.
      if (eventActiveButton.gameObject.activeSelf && dailyRewardButton.gameObject.activeSelf) {
        eventActiveButton.gameObject.transform.position = new Vector3(4, eventActiveButton.gameObject.transform.position.y, eventActiveButton.gameObject.transform.position.z);
        dailyRewardButton.gameObject.transform.position = new Vector3(-4, dailyRewardButton.gameObject.transform.position.y, dailyRewardButton.gameObject.transform.position.z);
      } else {
        eventActiveButton.gameObject.transform.position = new Vector3(0, eventActiveButton.gameObject.transform.position.y, eventActiveButton.gameObject.transform.position.z);
        dailyRewardButton.gameObject.transform.position = new Vector3(0, dailyRewardButton.gameObject.transform.position.y, dailyRewardButton.gameObject.transform.position.z);        
      }
      
      // Unread mail plus one for new announcements; 3 unread mails and a new announcement give a
      // badge of 4.
      commsNotification.SetCount(MailView.newMailCount + (AnnouncementsView.HasNew ? 1 : 0));
      // The larger of the inbound count and 1 if an outbound exists: 0 inbound with an outbound
      // gives 1, and 2 inbound gives 2.
      buildNotification.SetCount(Mathf.Max(ClientManager.client.outpost.inbound.Count, ClientManager.client.outpost.outbound!=null ? 1 : 0));
      battlePacksNotification.SetCount(ClientManager.client.outpost.unopenedBattlePacks);
      missionsNotification.SetCount(ClientManager.client.outpost.CompletedMissions);
    }

    /// <summary>
    /// Every button handler ignores events other than a completed click and does nothing while
    /// logged out.
    /// </summary>
    private void HandleBackButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
      if (action != InputElement.InputAction.Clicked) {
        return;
      }

      if (!input.IsConsideredClick()) {
        return;
      }

      if (!ClientManager.client.isLoggedIn) {
        return;
      }

      // World view goes back to the outpost. A region view goes to the outpost when it is
      // ephemeral or the user's own alliance, and to the world map otherwise.
      if (this.worldWindow != null) {
        ShowPlanetView();
      } else if (this.regionWindow != null) {
        if (regionWindow.currentlyViewing.IsEphemeral() ||
          (ClientManager.client.IsInAlliance && regionWindow.currentlyViewing._id == ClientManager.client.alliance._id)) {
          ShowPlanetView();
        } else {
          ShowWorldView();
        }
      }

      // Runs on every back click, even with no view change. The Show*View calls above only start
      // their wipe, so the overlay closes first.
      CloseView();
    }

    private void HandleEventButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
      if (action != InputElement.InputAction.Clicked) {
        return;
      }

      if (!input.IsConsideredClick()) {
        return;
      }

      if (!ClientManager.client.isLoggedIn) {
        return;
      }

      // The callback is empty; the window is only opened.
      SwapView<EventWindow>("EventWindow", (EventWindow window) =>
      {

      });

    }

    private void HandleDailyRewardButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
      if (action != InputElement.InputAction.Clicked) {
        return;
      }

      if (!input.IsConsideredClick()) {
        return;
      }

      if (!ClientManager.client.isLoggedIn) {
        return;
      }

      SwapView<DailyRewardWindow>("DailyRewardWindow", (DailyRewardWindow window) =>
      {

      });

    }

    private void HandleMenuButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
      if (action != InputElement.InputAction.Clicked) {
        return;
      }

      if (!input.IsConsideredClick()) {
        return;
      }

      if (!ClientManager.client.isLoggedIn) {
        return;
      }

      // One handler serves all menu buttons and picks the action by comparing the sender with each
      // field.
      if (element == attackButton) {
        ShowWorldView();
        // Attack also closes the open overlay. The world view is loaded behind the wipe, so the
        // overlay closes before the view switch ends.
        CloseView();
      } else if (element == shopButton) {
        ShowShopGoldWindow();
      } else if (element == shieldButton) {
        ShowShopProtectionWindow();
      } else if (element == leaderboardButton) {
        ShowLeaderboardWindow();
      } else if (element == commsButton) {
        ShowCommsWindow();
      } else if (element == buildButton) {
        ShowBuildUnitsWindow();
      } else if (element == commanderButton) {
        ShowCommanderWindow();
      } else if (element == allianceButton) {
        // Passes the user's alliance, which may be null; ShowRegionView then shows an empty
        // Alliance.
        ShowRegionView(ClientManager.client.alliance);
      } else if (element == profileButton) {
        ShowMyProfileWindow();
      } else if (element == tradeButton) {
        ShowTradeWindow();
      } else if (element == battlePacksButton) {
        ShowBattlePacksWindow();
      } else if (element == missionsButton) {
        ShowMissionsWindow();
      } else if (element == findButton) {
        ShowSearchWindow();
      } else if (element == chatButton) {
        ShowChatWindow();
      }

      //Make sure no other input is clicked when we open a window.
      //This usually smooths out visual bugs when the html window loads but user is still clicking.
      GlobalCameraInputHandler.FindAll(inputCamera => inputCamera != input.GetInputCamera()).ForEach(inputCamera => {
        inputCamera.ClearInputs();
      });
    }

    public void ShowChatWindow() {
      SwapView<CommsWindow>("CommsWindow", (newWindow) =>
      {
        newWindow.ShowChat();
      });
    }

    public void ShowBattlePacksWindow() {
      SwapView<BattlePackWindow>("BattlePackWindow", (BattlePackWindow Window) =>
      {
      });
    }
    /// <summary>
    /// The type is stored in a static field before the swap, so it is set before the window is
    /// opened or reused.
    /// </summary>
    public void ShowBuildingInfoWindow(Building.Type type) {
      BuildingInfoWindow.type = type;

      SwapView<BuildingInfoWindow>("BuildingInfoWindow", (BuildingInfoWindow newWindow) =>
      {
      });
    }
    public void ShowSearchWindow() {
      SwapView<SearchWindow>("SearchWindow", (SearchWindow Window) =>
      {
        Window.ShowSearchView();
      });
    }
    public void ShowBuildUnitsWindow() {
      SwapView<BuildUnitsWindow>("UnitsWindow", (BuildUnitsWindow Window) =>
      {
      });
    }

    /// <summary>
    /// Same window as the overload above, but the caller chooses whether the current overlay is
    /// restored on close.
    /// </summary>
    public void ShowBuildUnitsWindow(bool returnToPrevious) {
      SwapView<BuildUnitsWindow>("UnitsWindow", (BuildUnitsWindow Window) =>
      {
      }, returnToPrevious);
    }

    /// <summary>
    /// Shares the UnitsWindow resource and BuildUnitsWindow type with the build window, then
    /// switches it to its outbound view.
    /// </summary>
    public void ShowOutboundWindow() {
      SwapView<BuildUnitsWindow>("UnitsWindow", (BuildUnitsWindow Window) =>
      {
        Window.ShowOutboundView();
      });
    }
    public void ShowCommanderWindow() {
      SwapView<CommanderWindow>("CommanderWindow", (CommanderWindow Window) =>
      {
      });
    }
    public void ShowLeaderboardWindow() {
      SwapView<LeaderboardWindow>("LeaderboardWindow", (LeaderboardWindow newWindow)=>{
      });
    }
    public void ShowTradeWindow() {
      SwapView<TradeWindow>("TradeWindow", (TradeWindow newWindow) =>
      {
      });
    }
    public void ShowShopProtectionWindow() {
      SwapView<ShopWindow>("ShopWindow", (ShopWindow shop)=>{
        shop.ShowProtection();
      });
    }
    public void ShowShopGoldWindow() {
      SwapView<ShopWindow>("ShopWindow", (ShopWindow shop) => {
        shop.ShowGold();
      });
    }
    /// <summary>
    /// Unlike the gold and protection shop entries, this one stores the current overlay so closing
    /// the shop brings it back.
    /// </summary>
    public void ShowShopEliteWindow() {
      SwapView<ShopWindow>("ShopWindow", (ShopWindow shop) => {
        shop.ShowElite();
      }, true);
    }
    public void ShowMissionsWindow() {
      SwapView<MissionsWindow>("MissionsWindow", (MissionsWindow newWindow) => {
      });
    }
    public void ShowMyProfileWindow() {
      SwapView<MyProfileWindow>("MyProfileWindow", (MyProfileWindow newWindow) => {
      });
    }
    /// <summary>
    /// The mail view is chosen only when there is new mail; otherwise the window keeps the view it
    /// opens with.
    /// </summary>
    public void ShowCommsWindow() {
      SwapView<CommsWindow>("CommsWindow", (CommsWindow newWindow) => {
        if (MailView.hasNewMail) {
          newWindow.ShowMail();
        }
      });
    }

    /// <summary>
    /// Opens mail addressed to mailTo and restores the current overlay when this one closes.
    /// </summary>
    public void ShowCommsWindow(string mailTo) {
      SwapView<CommsWindow>("CommsWindow", (CommsWindow newWindow) => {
        newWindow.ShowMail(mailTo);
      }, true);
    }

    public void ShowAttackWindow(string target) {
      // Goes through the static gameWindow lookup rather than this instance. The target is given
      // in the callback, so a reused window is also retargeted.
      gameWindow.SwapView<AttackWindow>("AttackWindow", (newWindow) =>
      {
        newWindow.Attack(target);
      }, true);
    }

    public void ShowAttackWindow(Outpost target) {
      gameWindow.SwapView<AttackWindow>("AttackWindow", (newWindow) =>
      {
        newWindow.Attack(target);
      }, true);
    }

    public void ShowBattleReport(BattleResult result, int battlePackLevel) {
      gameWindow.SwapView<BattleReportWindow>("BattleReportWindow", (BattleReportWindow window) =>
      {
        window.Show(result, battlePackLevel);
      }, true);
    }

    public void ShowMailItem(Mail mail) {
      gameWindow.SwapView<ViewMailWindow>("ViewMailWindow", (ViewMailWindow window) =>
      {
        window.ShowMail(mail);
      }, true);
    }

    public void ShowInventoryStored() {
      SwapView<CommanderWindow>("CommanderWindow", (CommanderWindow Window) =>
      {
        // The inventory view returned by ShowInventoryView is switched to its stored-items list.
        Window.ShowInventoryView().ShowStored();
      });
    }

    public void ShowInventoryEquipped() {
      SwapView<CommanderWindow>("CommanderWindow", (CommanderWindow Window) =>
      {
        Window.ShowInventoryView().ShowEquiped();
      });
    }

    /// <summary>
    /// All four resource tutorial buttons share this handler, which only resets the tour stage to 0
    /// on a click.
    /// </summary>
    private void HandleTutorialAction(InputElement element, InputElement.InputAction action, IInput input) {
      if (action != InputElement.InputAction.Clicked || !input.IsConsideredClick()) {
        return;
      }
      TutorialWindow.ResourcesTourStage = 0;

    }

    /// <summary>
    /// Each button is attached to one handler, and OnDisable removes the same list, so re-enabling
    /// does not attach a handler twice.
    /// </summary>
    private void OnEnable() {
      this.backButton.inputAction += HandleBackButtonAction;
      this.shieldButton.inputAction += HandleMenuButtonAction;
      this.tradeButton.inputAction += HandleMenuButtonAction;
      this.attackButton.inputAction += HandleMenuButtonAction;
      this.buildButton.inputAction += HandleMenuButtonAction;
      this.shopButton.inputAction += HandleMenuButtonAction;
      this.leaderboardButton.inputAction += HandleMenuButtonAction;
      this.commsButton.inputAction += HandleMenuButtonAction;
      this.profileButton.inputAction += HandleMenuButtonAction;
      this.allianceButton.inputAction += HandleMenuButtonAction;
      this.commanderButton.inputAction += HandleMenuButtonAction;
      this.chatButton.inputAction += HandleMenuButtonAction;
      this.findButton.inputAction += HandleMenuButtonAction;
      this.battlePacksButton.inputAction += HandleMenuButtonAction;
      this.missionsButton.inputAction += HandleMenuButtonAction;

      this.dailyRewardButton.inputAction += HandleDailyRewardButtonAction;

      this.eventActiveButton.inputAction += HandleEventButtonAction;

      this.tutorialMetalButton.inputAction += HandleTutorialAction;
      this.tutorialOilButton.inputAction += HandleTutorialAction;
      this.tutorialPowerButton.inputAction += HandleTutorialAction;
      this.tutorialRatingButton.inputAction += HandleTutorialAction;
    }

    /// <summary>
    /// Must mirror OnEnable exactly; a handler left attached would still fire for a disabled
    /// window.
    /// </summary>
    private void OnDisable() {
      this.backButton.inputAction -= HandleBackButtonAction;
      this.shieldButton.inputAction -= HandleMenuButtonAction;
      this.tradeButton.inputAction -= HandleMenuButtonAction;
      this.attackButton.inputAction -= HandleMenuButtonAction;
      this.buildButton.inputAction -= HandleMenuButtonAction;
      this.shopButton.inputAction -= HandleMenuButtonAction;
      this.leaderboardButton.inputAction -= HandleMenuButtonAction;
      this.commsButton.inputAction -= HandleMenuButtonAction;
      this.profileButton.inputAction -= HandleMenuButtonAction;
      this.allianceButton.inputAction -= HandleMenuButtonAction;
      this.commanderButton.inputAction -= HandleMenuButtonAction;
      this.chatButton.inputAction -= HandleMenuButtonAction;
      this.findButton.inputAction -= HandleMenuButtonAction;
      this.battlePacksButton.inputAction -= HandleMenuButtonAction;
      this.missionsButton.inputAction -= HandleMenuButtonAction;

      this.dailyRewardButton.inputAction -= HandleDailyRewardButtonAction;

      this.eventActiveButton.inputAction -= HandleEventButtonAction;

      this.tutorialMetalButton.inputAction -= HandleTutorialAction;
      this.tutorialOilButton.inputAction -= HandleTutorialAction;
      this.tutorialPowerButton.inputAction -= HandleTutorialAction;
      this.tutorialRatingButton.inputAction -= HandleTutorialAction;
    }

  }
}
