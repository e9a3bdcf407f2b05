/*
 * Extends the generic game client with a player outpost and alliance that are cached as JSON in
 * storage and reloaded at construction. Every outgoing request gets the codex version and both
 * sync ids added. ProcessResult merges any outpost, alliance or codex object from a successful
 * reply and caches the first two again. It also schedules pings for fleet end times and raises the
 * update events only after the base class has processed the result.
 */
using System;
using DravaRel;
using Client.Data;
using Client.Data.CodexData;
using UnityEngine;
using Client;
using Windows;

namespace Client {
	/// <summary>
	/// This game user also carries a mailbox, created empty so that it exists before any JSON is
	/// read.
	/// </summary>
	public class SandLordUser : GameClientUser {
		public MailBox mailBox;
		public SandLordUser() {
			mailBox = new MailBox();
		}

		public override void PopulateFromJSON(JSONWrapper json) {
			base.PopulateFromJSON(json);
			json.Get<MailBox>("mailBox", ref mailBox);
		}
	}

	public class LanmeLinClient : GameClient<SandLordUser> {

		public int codexVersion;

		public event Action OnOutpostUpdated;
		public event Action OnAllianceUpdated;

		/// <summary>
		/// Holds the cached outpost JSON, or "{}" when nothing is stored, so the constructor always
		/// has something to parse.
		/// </summary>
		string LastOutpostData {
			get {
				return storage.GetValue("lastOutpostData", "{}");
			} set{
				storage.SetValue("lastOutpostData", value);
			}
		}
		public Outpost outpost { get; private set; }

		string LastAllianceData {
			get {
				return storage.GetValue("lastAllianceData", "{}");
			} set{
				storage.SetValue("lastAllianceData", value);
			}
		}
		public Alliance alliance { get; private set; }

		/// <summary>
		/// Membership is judged only by a non-empty alliance name.
		/// </summary>
		public bool IsInAlliance {
			get {
				return !string.IsNullOrEmpty(alliance.name);
			}
		}
		public LanmeLinClient (string serverHost, ServerMode mode) : base (serverHost, mode) {
			alliance = new Alliance();
			alliance.PopulateFromJSON(new JSONWrapper(LastAllianceData));
						
			
			outpost = new Outpost();
			outpost.PopulateFromJSON(new JSONWrapper(LastOutpostData));
		}

        public void RaiseOutpostUpdateEvent() {
			if (OnOutpostUpdated != null) {
				OnOutpostUpdated();
			}
		}

		public void RaiseAllianceUpdateEvent() {
			if (OnAllianceUpdated != null) {
				OnAllianceUpdated();
			}
		}

		protected override void Send(AuthWWW www) {
			base.Send (www);
			www.form.Add ("codexVersion", Data.CodexData.Codex.instance.version);
			www.form.Add ("syncIdOutpost", outpost.syncId);
			www.form.Add ("syncIdAlliance", alliance.syncId);
		}

		protected override void ProcessResult(AuthWWW.Result result, MongoDate requestStartTime) {
			bool changedOutpost = false, changedAlliance = false;
			if (result.error == null) {
				JSONWrapper json = new JSONWrapper();
				if (result.json.Get("outpost", ref json)) {
					Outpost lastOutpost = new Outpost();
					lastOutpost.PopulateFromJSON(new JSONWrapper(LastOutpostData));

					// The reply is merged into the existing outpost and the result is cached, so
					// the next start begins from this state.
					outpost.PopulateFromJSON(json);

					LastOutpostData = outpost.ConvertToJSON();
					
					changedOutpost = true;

					if (outpost.outbound != null) {
                        // Each fleet end time gets a ping two seconds later; for example, a fleet
                        // ending at 12:00:00 schedules one at 12:00:02.
                        ClientManager.SchedulePing(outpost.outbound.end.AddSeconds(2));
					}
					foreach (var fleet in outpost.inbound) {
                        ClientManager.SchedulePing(fleet.Value.end.AddSeconds(2));
					}
					
					// An outpost with no alliance while the player still counts as a member resets
					// the cached alliance to an empty one.
					if (IsInAlliance && outpost.alliance == null) {
						LastAllianceData = "{}";
						alliance = new Alliance();
						alliance.PopulateFromJSON(new JSONWrapper(LastAllianceData));
						changedAlliance = true;
					}
				}

				json = new JSONWrapper();
				if (result.json.Get("alliance", ref json)) {
					Alliance received = new Alliance();
					received.PopulateFromJSON(json);

					// A received alliance is applied only when its name matches the outpost's,
					// which was already updated above if the reply carried an outpost.
					if (received.name == outpost.alliance) {
						alliance.PopulateFromJSON(json);
						LastAllianceData = alliance.ConvertToJSON();
						changedAlliance = true;
					}
				}

				json = new JSONWrapper();
				if (result.json.Get("codex", ref json)) {
					Data.CodexData.Codex.instance.PopulateFromJSON(json);
				}
			}
			// The update events fire after base processing, so handlers run once the base class
			// has handled the same result.
			base.ProcessResult(result, requestStartTime);
			if (changedOutpost) {
				RaiseOutpostUpdateEvent();
			}
			if (changedAlliance) {
				RaiseAllianceUpdateEvent();
			}
		}

	}
}
