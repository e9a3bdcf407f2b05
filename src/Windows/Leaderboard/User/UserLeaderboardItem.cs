/*
 * One leaderboard row. Callers set the name, rating and rank texts, and Set shows the elite marker
 * and the rank-movement arrow and number. Both the alliance and user leaderboards use it.
 */
using UnityEngine;

namespace Windows.Leaderboard.User {

    public class UserLeaderboardItem : MonoBehaviour {
        // These are all set here.
        public TextMesh usernameText;
        public TextMesh ratingText;
        public TextMesh rankText;
        public GeekSprite movementIcon;
        public TextMesh movementText;

        public GameObject elite;

        public void Set(Client.Data.Ranking ranking, int currentPosition, bool isElite) {
            elite.SetActive(isElite);

            bool restrictedView;
            // Movement is measured from the row's 0-based position. A restricted view hides the
            // icon and blanks the text.
            int movement = ranking.GetMovementFrom(currentPosition, out restrictedView);
            
            movementIcon.gameObject.SetActive(!restrictedView);

            if(restrictedView) {
                // Some unrelated page
                movementText.text = string.Empty;
            } else if(movement == 0) {
                // He didnt move...
                movementIcon.SwapSprite(new GeekSpriteReference("LanmeLinUISprites", "UI_Icon_ArrowSide"));
                movementText.text = string.Empty;
            } else if(movement > 0) {
                movementIcon.SwapSprite(new GeekSpriteReference("LanmeLinUISprites", "UI_Icon_ArrowUp"));
                // Gains get an explicit plus, so 12 reads "+12"; losses already carry a minus.
                movementText.text = "+" + movement.ThousandSeperate();
            } else {
                // < 0 implied
                movementIcon.SwapSprite(new GeekSpriteReference("LanmeLinUISprites", "UI_Icon_ArrowDown"));
                movementText.text =  movement.ThousandSeperate();
            }
        }
    }

}
