/*
 * Shows one search result's name and tells its profile button whether it is for an alliance.
 */
using UnityEngine;

public class SearchResultItem : MonoBehaviour {

    public TextMesh nameText;
    public ProfileButton profileButton;

    public void Set(string name, bool isAlliance) {
        nameText.text = name;
        profileButton.isAlliance = isAlliance;
    }
}
