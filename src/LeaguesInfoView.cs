/*
 * LeagueOverviewItem animates one league column. Its icon rises one unit to its target height
 * after a delay that grows with that height, and each frame the box is resized to the icon's
 * current y until the tween ends. LeaguesInfoView fills those columns with per-league rating
 * thresholds, taken from a static cache that lives 70 minutes or from a PlanetLeagueStatsRequest.
 * It shows either the player's league or the lowest threshold, and hides league buttons Leagues
 * does not allow. Pressing a button opens the LeaderboardWindow user view at the matching page.
 */
using System.Collections.Generic;
using Client;
using Client.Data;
using Client.Data.CodexData;
using Windows;
using UnityEngine;

public class LeagueOverviewItem : MonoBehaviour {
    public TextMesh ratingText;
    public GeekSpriteWorldSizing box;

    public Transform icon;

    /// <summary>
    /// Target local y of the icon; it also staggers the tween delays.
    /// </summary>
    public float height;

    /// <summary>
    /// Set while the icon tween runs: Refresh ignores calls and Update resizes the box. The icon
    /// tween's onComplete clears it.
    /// </summary>
    private bool shouldScaleBox = false;

    private void Awake() {
        ratingText.text = "...";
        Refresh();
    }

    public void Refresh() {
        // A Refresh during the animation, such as the one from SetRank, only changes the text.
        if (shouldScaleBox) return;
        shouldScaleBox = true;

        // The icon starts one unit below its target, so the tween raises it by one over a second.
        icon.transform.localPosition = new Vector3(0, height - 1, icon.transform.localPosition.z);


        DMoveTween iconTween = icon.gameObject.AddComponent<DMoveTween>();
        iconTween.moveTo(new Vector3(0, height, icon.transform.localPosition.z));
        iconTween.easing = DTween.Easing.EASEOUTSINE;
        // For example, height 3 gives a 0.8 s delay on the icon and 0.9 s on the rating text.
        iconTween.delay = 0.5f + (height * 0.1f);
        iconTween.duration = 1;
        iconTween.onComplete += () => {
            shouldScaleBox = false;
        };

        ratingText.transform.localPosition = new Vector3(0, 2, ratingText.transform.localPosition.z);

        DMoveTween ratingTween = ratingText.gameObject.AddComponent<DMoveTween>();
        ratingTween.moveTo(new Vector3(0, 2, ratingText.transform.localPosition.z));
        ratingTween.easing = DTween.Easing.EASEOUTSINE;
        ratingTween.delay = 0.6f + (height * 0.1f);
        ratingTween.duration = 1;
    }

    private void Update() {
        if (shouldScaleBox) {
            // The box height follows the icon's y every frame, so it grows with the icon.
            box.worldSizeY = icon.transform.localPosition.y;
            box.Rescale();
        }
    }

    public void SetRank(int rank, int devisions) {
        // Reads, for example, "Rating:\n1,000+" then the division count.
        ratingText.text = "Rating:\n" + rank.ThousandSeperate() + "+";
        ratingText.text += "\nDivisions:\n" + devisions.ThousandSeperate();
        Refresh();
    }
}

public class LeaguesInfoView : Windows.SubWindow {
    public const double CACHE_TTL = 70 * 60; // 70 minutes
    /// <summary>
    /// Static, so every instance shares it and it outlives the window; it holds a single "ranks"
    /// entry.
    /// </summary>
    public static TTLCollection<List<int>> cache = new TTLCollection<List<int>>(true);

    public LeagueOverviewItem[] items;

    public GameObject noLeagueContainer;
    public GameObject yourLeagueContainer;
    public TextMesh yourLeagueText;
    public TextMesh minRatingText;
    public LeagueIconSprite yourLeague;

    public InputElement yourLeagueButton;
    
    public InputElement[] leagueButtons;
    public GameObject smallLoader;

    public override void Show() {
        base.Show();
    }

    void OnEnable() {
        yourLeagueButton.inputAction += HandleYourLeagueButtonAction;
        foreach (var button in leagueButtons) {
            button.inputAction += HandleLeagueButtonAction;
        }
        GameSettings.gameSettingsUpdated += HandleSettingsUpdated;
    }

    void OnDisable() {
        yourLeagueButton.inputAction -= HandleYourLeagueButtonAction;
        foreach (var button in leagueButtons) {
            button.inputAction -= HandleLeagueButtonAction;
        }
        GameSettings.gameSettingsUpdated -= HandleSettingsUpdated;
    }

    void HandleYourLeagueButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
        // Acts only on the Start phase of an input that counts as a click.
        if (!input.IsConsideredClick() || action != InputElement.InputAction.Start) return;
        WindowManager.defaultManager.getWindowOfType<LeaderboardWindow>().ShowUserLeaderboard(ClientManager.client.outpost.rank.GetLeaguePage());
    }

    void HandleLeagueButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
        if (!input.IsConsideredClick() || action != InputElement.InputAction.Start) return;
        
        // League becomes the index of the pressed button, and stays 0 if none matches.
        int league = 0;
        for (int i = 0; i < leagueButtons.Length; i++) {
            league = (leagueButtons[i] == element) ? i : league;
        }
        
        WindowManager.defaultManager.getWindowOfType<LeaderboardWindow>().ShowUserLeaderboard(Leagues.LeagueToPage(league));
    }

    public override void Refresh() {
        base.Refresh();

        // An active loader means a load is already under way, so a second Refresh sends nothing
        // and skips the settings pass below.
        if (smallLoader.activeSelf) return;

        smallLoader.SetActive(true);
        noLeagueContainer.SetActive(false);
        yourLeagueContainer.SetActive(false);

        TTLData<List<int>> cachedRanks = cache.Get("ranks");
        if (cachedRanks != null) {
            Load(cachedRanks.data);
        
        } else {
            ClientManager.client.Send(new PlanetLeagueStatsRequest(), (request, result) => {
                if (this == null) return;
                // Failed replies are not cached, but Load still runs with whatever ranks the
                // request holds.
                if (result.error == null) {
                    cache.Set("ranks", new TTLData<List<int>>(request.ranks, CACHE_TTL));
                }
                Load(request.ranks);
            });
        }

        // Button visibility is updated at once, without waiting for the request.
        HandleSettingsUpdated();
    }

    private void HandleSettingsUpdated() {
        int page = ClientManager.client.outpost.rank.GetLeaguePage();
        // With no league (-1) the value passes through unchanged; otherwise the page is turned
        // into a league index before the view check.
        if (page == -1) {
        } else {
            page = Leagues.PageToLeague(page);
        }

        // Loops over items but indexes leagueButtons, so the two arrays must be the same length.
        for(int i = 0; i < items.Length; i++) {
            bool canView = Leagues.IsLeagueViewEnabled(page, i);
            Debug.Log("Can view league: " + i + " " + canView + " my League: " + page);
            leagueButtons[i].gameObject.SetActive(canView);
        }

    }

    private void Load(List<int> ranks) {
        int min = int.MaxValue;
        for (int i = 0; i < items.Length; i++) {
            // Missing entries count as 0: with 3 ranks and 5 items, items 3 and 4 show 0 and min
            // becomes 0.
            int rank = (ranks.Count > i) ? ranks[i] : 0;
            items[i].SetRank(rank, Leagues.DivisionsInLeage(i));
            min = Mathf.Min(rank, min);
        }

        int page = ClientManager.client.outpost.rank.GetLeaguePage();
        yourLeagueContainer.SetActive(page != -1);
        noLeagueContainer.SetActive(page == -1);

        if (page != -1) {
            yourLeagueText.text = "You are in the\n" + Leagues.PageToLeagueName(page).SetOrange() + " league.";
            yourLeague.Swap(Leagues.PageToLeague(page));
        } else {
            // For players with no league this shows the lowest threshold among the leagues.
            minRatingText.text = min.ThousandSeperate();
        }

        smallLoader.SetActive(false);
    }

}
