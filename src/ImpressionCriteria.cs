/*
 * Keeps an impression count in PlayerPrefs, keyed by name, so it persists between sessions and
 * instances with the same name share it. Each Call adds one, and IsMet holds once the count
 * reaches requiredCount.
 */
using UnityEngine;

public class ImpressionCriteria : IJSONEntity, ICriteria {
    public string name;
    public int requiredCount = 3;

    /* Private Methods */

    private int currentCount {
        get { return PlayerPrefs.GetInt("AlertImpression_" + this.name, 0); }
    }

    /* Public Interface (ICriteria) */

    public void Call() {
        PlayerPrefs.SetInt("AlertImpression_" + this.name, this.currentCount + 1);
    }

    public bool IsMet() {
        return this.currentCount >= this.requiredCount;
    }

    /* Implementation (IJSONEntity) */

    public void PopulateFromJSON(JSONWrapper json) {
        // A "count" value from JSON replaces the default of 3.
        json.Get("count", ref this.requiredCount);
    }
}
