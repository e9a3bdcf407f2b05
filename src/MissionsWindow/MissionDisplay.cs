/*
 * Shows one mission row. Set fills the description from the type string, the battle pack reward
 * from Codex by mission level, and the counter and progress bar. The complete button appears only
 * when the outpost marks the mission complete. Pressing it sends a RedeemMissionRequest and, on
 * success, tracks a "CompleteMission" Rawplot item if the settings define one.
 */
using Client;
using Client.Data;
using Client.Data.CodexData;
using UnityEngine;

namespace MissionsWindow {
    public class MissionDisplay : MonoBehaviour {
        public InputElement completeButton;

        /// <summary>
        /// Filled by Set and kept for the redeem request.
        /// </summary>
        [HideInInspector]
        public string type;
        public Mission mission;

        public TextMesh descriptionText;
        public GameObject progressBar;
        public TextMesh counter;

        public BattlePackSprite battlePack;

        public TextMesh packWinCount;

        private void OnEnable() {
            completeButton.clickAction += HandleCompleteButtonClick;
        }

        private void OnDisable() {
            completeButton.clickAction -= HandleCompleteButtonClick;
        }

        void HandleCompleteButtonClick(InputElement element, IInput input) {
            // The button hides at once so repeat clicks send nothing more; the reply does not
            // bring it back.
            completeButton.gameObject.SetActive(false);

            // Type and level are copied before sending, so the callback keeps the click-time
            // values even if Set rebinds this row first.
            string type = this.type;
            int level = this.mission.level;
            
            ClientManager.client.Send(new RedeemMissionRequest(type), (request, result) => {
                if (result.error == null) {
                    RawplotItem raw = new RawplotItem();
                    // GetRawplotItem fills raw by reference and returns whether the named item
                    // exists; tracking happens only then.
                    if (GameSettings.instance.definition.GetRawplotItem(ref raw, "CompleteMission")) {
                        raw.stringParamTwo = type;
                        raw.intParamOne = level.ToString();
                        Rawplot.Track(raw);
                    }
                }
            });
        }

        public void Set(string type, Mission mission) {
            this.type = type;
            this.mission = mission;

            // Render complete status
            bool missionComplete = ClientManager.client.outpost.IsMissionComplete(type);
            completeButton.gameObject.SetActive(missionComplete);

            // items
            int battlePack;
            int battlePackCount;
            // The reward depends only on level and comes back as a pack id and a count.
            Codex.instance.GetRewardForMission(mission.level, out battlePack, out battlePackCount);

            this.battlePack.Swap(battlePack);
            packWinCount.text = "x" + battlePackCount;

            // Any type string not matched below shows "Hidden mission".
            if (type == "kill") {
                descriptionText.text = "Kill " + mission.target.ThousandSeperate() + " units.";
            }
            else if (type == "win") {
                descriptionText.text = "Win " + mission.target.ThousandSeperate() + " battles.";
            }
            else if (type == "packs") {
                descriptionText.text = "Open " + mission.target.ThousandSeperate() + " Battle packs.";
            }
            else if (type == "event") {
                descriptionText.text = "Kill " + mission.target.ThousandSeperate() + " units in an Event.";
            }
            else if (type == "rating") {
                descriptionText.text = "Gain " + mission.target.ThousandSeperate() + " rating.";
            }
            else if (type == "attack") {
                descriptionText.text = "Attack " + mission.target.ThousandSeperate() + " enemies.";
            }
            else if (type == "exp") {
                descriptionText.text = "Gain " + mission.target.ThousandSeperate() + " commander exp.";
            }
            else if (type == "build") {
                // Here target is a building level and mod names the building.
                descriptionText.text = "Build a level " + mission.target.ThousandSeperate() + " " + mission.mod;
            }
            else {
                descriptionText.text = "Hidden mission";
            }

            // Mission completion
            if (missionComplete) {
                counter.text = "MISSION COMPLETE";
                counter.gameObject.SetActive(true);
            }
            else {
                // The counter is hidden for build missions while incomplete, though its text is
                // still set.
                counter.gameObject.SetActive(!(type == "build"));
                counter.text = mission.current.ThousandSeperate() + "/" + mission.target.ThousandSeperate();
            }

            // Only the x scale changes, set straight from mission.completion; y and z are kept.
            progressBar.transform.localScale = progressBar.transform.localScale.SetX(mission.completion);
            // The parent of the bar hides once the mission is complete.
            progressBar.transform.parent.gameObject.SetActive(!missionComplete);
        }
    }
}
