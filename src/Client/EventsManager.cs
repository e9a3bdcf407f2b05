/*
 * Keeps a static list of world events and the latest event detail, both fetched through
 * ClientManager.client.Send with callbacks. Init creates a GameObject carrying this component.
 * While the player is logged in, Update asks for the event list at most every 10 seconds, and only
 * when no known event ends after server time. GetEventDetails returns the cached detail at once
 * and, at most every 120 seconds, sends a request whose reply replaces the cache and raises
 * OnEventRefresh.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace Client
{
	public class EventsManager : StaticScript
	{
		public static List<WorldEvent> events = new List<WorldEvent>();
		private static TimedEvent callTimer;
		private static TimedEvent callDataTimer;
		private static EventDetailRequest eventDetail;
		public static event Action OnEventRefresh;

        public static void Init()
        {
			new GameObject("EventsManager").AddComponent<EventsManager>();
		}

        protected override void Awake()
        {
            base.Awake();

			// The timers start a day in the past, so the elapsed-time checks in Update and
			// GetEventDetails are past their thresholds on first use.
			callTimer = new TimedEvent(DateTime.Now.AddDays(-1));
			callDataTimer = new TimedEvent(DateTime.Now.AddDays(-1));
		}

        void Start()
        {
        }

		void GetEvents()
		{
			ClientManager.client.Send<GetEventsFilter>(new GetEventsFilter(), new Action<GetEventsFilter, AuthWWW.Result>(HandleGetEventsResult));
		}

		public static WorldEvent CurrentEvent()
		{
			return events.Find((WorldEvent e) => e.startDate < ClientManager.client.serverAdjustedUTC && e.endDate > ClientManager.client.serverAdjustedUTC);
		}

		/// <summary>
		/// Sorts the shared list in place so the latest start comes first, then returns that event,
		/// or null when the list is empty.
		/// </summary>
		public static WorldEvent NextEvent()
		{
			events.Sort((WorldEvent x, WorldEvent y) => x.startDate > y.startDate ? -1 : 1);
			return events.Count > 0 ? events[0] : null;
		}

		private void Update()
		{
			if (!ClientManager.client.isLoggedIn)
			{
				return;
			}
			if (callTimer.secondsSinceUpdate < 10.0)
			{
				return;
			}
			if (events.Find((WorldEvent e) => e.endDate > ClientManager.client.serverAdjustedUTC) == null)
			{
				callTimer.Reset();
				this.GetEvents();
			}
		}

		/// <summary>
		/// On success the whole list is replaced by the request's events. On error the old list
		/// stays, and Update retries after another 10 seconds if none of the events is still
		/// running.
		/// </summary>
		private void HandleGetEventsResult(GetEventsFilter request, AuthWWW.Result result)
		{
			if (result.error == null)
			{
				events = request.events;
			}
		}

        public static EventDetailRequest GetEventDetails()
        {
            // The cached detail is dropped once no event is running, so callers get null between
            // events.
            if (EventsManager.eventDetail != null && CurrentEvent() == null)
            {
                eventDetail = null;
            }
            if (callDataTimer.secondsSinceUpdate > 120.0)
            {
                callDataTimer.Reset();
				ClientManager.client.Send<EventDetailRequest>(new EventDetailRequest(), new Action<EventDetailRequest, AuthWWW.Result>(HandleEventDetailLoaded));
            }
			// Returns the detail already cached; a request sent on this call only updates the
			// cache later, in HandleEventDetailLoaded.
			return eventDetail;
        }

		private static void HandleEventDetailLoaded(EventDetailRequest request, AuthWWW.Result result)
		{
			if (result.error == null)
			{
				eventDetail = request;
				if (OnEventRefresh != null)
				{
					OnEventRefresh();
				}
			}
		}
    }
}
