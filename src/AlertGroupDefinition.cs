/*
 * Holds a named group of alert definitions loaded from JSON. Call forwards to every alert's
 * criteria, and GetValidAlerts collects the alerts whose criteria are met, sorted by ascending
 * priority.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AlertGroupDefinition : IJSONEntity {
    public string name = string.Empty;
    public List<AlertDefinition> alertDefinitions = new List<AlertDefinition>();

    /* Public Interface */

    public void Call() {
        foreach(AlertDefinition alertDef in alertDefinitions) {
            alertDef.criteria.Call();
        }
    }

    public List<AlertDefinition> GetValidAlerts() {
        List<AlertDefinition> validDefinitions = new List<AlertDefinition>();

        foreach(AlertDefinition alertDef in alertDefinitions) {
            if (alertDef.criteria.IsMet()) {
                validDefinitions.Add(alertDef);
            }
        }

        if (validDefinitions.Count > 0) {
            // Lower priority values come first, so priority 1 sorts before 5; List.Sort is not
            // stable, so alerts with equal priority may come out in any order.
            validDefinitions.Sort((x, y) => x.priority.CompareTo(y.priority));
        }

        return validDefinitions;
    }

    public bool IsValid() {
        // A group counts as valid only with a non-empty name and at least one alert.
        return this.name.Length > 0 &&
               this.alertDefinitions.Count > 0;
    }

    /* IJSONEntity */

    public void PopulateFromJSON(JSONWrapper json) {
        json.Get("name", ref this.name);
        json.Get<AlertDefinition>("alertDefinitions", ref this.alertDefinitions);
    }
}
