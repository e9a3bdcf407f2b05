/*
 * Starts the client at launch. Awake sets up the client manager against the live server, then
 * events, settings, purchases, crash reporting, Rawplot and alerts. It then registers placeholder
 * strings, criteria factories, an alert handler, remote action handlers, a camera dispatcher,
 * notifications, Tapjoy, store products and Facebook, and picks a quality level. Later steps read
 * ClientManager.client and GameSettings.instance, so those must be set up first. Start then loads
 * GameWindow and closes this window once it has loaded.
 */
using System;
using System.Collections.Generic;
using Client;
using Client.Data;
using Client.Data.CodexData;
using DravaRel;
using UnityEngine;
using Util;
using Facebook;

namespace Windows {
	public class InitWindow : Window {

		public Texture2D tex;
		public int ra;
		public int rl;
		public int ru;

        private void Awake() {
            ClientManager.Init(new LanmeLinClient("http://api.gameserver.example", GameClient<SandLordUser>.ServerMode.Live));
            EventsManager.Init();
            GameSettings.Init();
            ClientPurchaseManager.Init();
            // Needs both ClientManager.Init and GameSettings.Init above. Crash reports go to the
            // server address.
            GameSettings.instance.definition.crashLogURL.defaultedValue = ClientManager.client.serverAddress;
            CrashLogger.ReportCrashes();
           
            #region Rawplot

            Rawplot.Init();
            
            #endregion Rawplot

            #region Alerts
            
            Alerts.Init();

            #endregion

            #region StringReplacements
            
            // Each value is computed when a string is replaced. When logged out it falls back to
            // "0", or an empty username.
            ReflectiveStrings.Add("[[hqlevel]]", () => {
                return ClientManager.client.isLoggedIn ? ClientManager.client.outpost.GetBuilding(Building.Type.Headquarters).level.ToString() : "0";     
            });

            ReflectiveStrings.Add("[[username]]", () => {
                return ClientManager.client.isLoggedIn ? ClientManager.client.Username : string.Empty;     
            });

            ReflectiveStrings.Add("[[rating]]", () => {
                return ClientManager.client.isLoggedIn ? ClientManager.client.outpost.rank.currentRating.ToString() : "0";
            });

            ReflectiveStrings.Add("[[gold]]", () => {
                // Resources are floored, so 12.9 gold shows as "12".
                return ClientManager.client.isLoggedIn ? Mathf.FloorToInt(ClientManager.client.outpost.resources.gold).ToString() : "0";
            });

            ReflectiveStrings.Add("[[metal]]", () => {
                return ClientManager.client.isLoggedIn ? Mathf.FloorToInt(ClientManager.client.outpost.resources.metal).ToString() : "0";
            });
            
            ReflectiveStrings.Add("[[power]]", () => {
                return ClientManager.client.isLoggedIn ? Mathf.FloorToInt(ClientManager.client.outpost.resources.power).ToString() : "0";
            });
            
            #endregion StringReplacements


            #region CriteriaHandler
            // Define a bunch of handles that should be treated as "LanmeLinCriteria" basically..
            foreach(string handle in LanmeLinCriteria.GetHandles()) {
                // Every handle returned by LanmeLinCriteria.GetHandles shares the same factory,
                // and each lookup gets a new instance.
                Criteria.AddCriteria(handle, () => {
                    return new LanmeLinCriteria();
                });
            }

            // Specific handles get their own criteria types.
            Criteria.AddCriteria("elite", () => {
                return new LanmeLinEliteCriteria();
            });

            Criteria.AddCriteria("password", () => {
                return new LanmeLinPasswordCritera();
            });

            #endregion

            #region AlertHandler
            // Handle alerts properly
            GameObject handlerGameObject = new GameObject();

            // Registered under the "internal" alert type. Its GameObject is left unnamed.
            LanmeLinAlertHandler handler = handlerGameObject.AddComponent<LanmeLinAlertHandler>();

            Alerts.AddHandler("internal", handler);
            #endregion

            #region RemoteActionHandler
            // Create a remote hookup script.
            new GameObject("LanmeLinRemoteActionHandler").AddComponent<LanmeLinRemoteActionHandler>();
            // Nothing keeps a reference to these objects; they work as components in the scene.
            new GameObject("DefaultURLRemoteActionHandler").AddComponent<DefaultURLRemoteActionHandler>();
            #endregion

            #region Input
            // Hands the global camera handlers' held pointers on, once a frame after every Update.
            new GameObject("OrderedCameraDispatcher").AddComponent<OrderedCameraDispatcher>();
            #endregion

            #region Register Push and Local Notification providers
            // Push, local and manager setup follow in order.
            Notifications.instance.Init();
            LocalNotifications.Init();
            new GameObject("LanmeLinNotificationManager").AddComponent<LanmeLinNotificationManager>();
            #endregion

            #region Tapjoy
            TapjoyHandler.Init();
            #endregion

            #region Store
            List<StoreProduct> referenceProducts = new List<StoreProduct>();

            foreach (string productId in PurchaseInfo.ProductIDList())
            {
                // Every listed product is registered as a consumable.
                referenceProducts.Add(new StoreProduct(productId, StoreProductType.CONSUMABLE));
            }

            StoreManager.instance.Init(referenceProducts);
            #endregion

            #region Facebook Init
            // Nothing waits for Facebook setup, so the callback is empty.
            FB.Init(() => {});
            #endregion

            #region Simple graphics optimization
            // Devices reporting at least 2048 MB of memory get Good quality; others keep their
            // current level.
            if (SystemInfo.systemMemorySize >= 2048) {
                QualitySettings.SetQualityLevel((int)QualityLevel.Good);
            }
            #endregion
        }

        protected override void Start() {
            base.Start();
            // Close is called only once GameWindow has loaded, so this window stays up until then.
            LoadWindow<GameWindow>("GameWindow", newWindow => {
                Close();
            });
        }
    }
}
