/*
 * Runs the chat panel. Tabs pick a channel (global all, global elite, or the player's alliance),
 * and each channel, keyed type_target, keeps up to MaxCache feed items in memory. A FeedRequest
 * carrying the newest cached server timestamp goes out every six seconds, on send, and on a
 * channel's first visit. The reply is merged into the cache and drawn only if that channel is
 * still shown. Load destroys and rebuilds every row on each draw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Windows.Comms.Chat;
using Client;
using Client.Data;

namespace Windows.Comms
{
    public class ChatView : SubWindow
    {
        private const int MaxCache = 20;

        /// <summary>
        /// Starts a day back, so the first successful reply gets the welcome notice; after that the
        /// notice is added at most once an hour per view.
        /// </summary>
        private System.DateTime lastWarning = DateTime.UtcNow.AddDays(-1);

        public ChatFeedMessage prefabItem;
        public ScrollArea scrollArea;

        public TextInputElement inputText;
        public InputElement sendButton;

        public TabMenu chatMenu;

        public InputElement eliteButton;

        public TimedEvent lastRefresh = new TimedEvent();
        public List<ChatFeedMessage> currentlyDisplayed = new List<ChatFeedMessage>();

        public string chatType { get; private set; }
        public string chatTarget { get; private set; }

        public GameObject eliteOnly;
        public GameObject allianceOnly;
        
        /// <summary>
        /// Keyed like "global_all"; new items are appended, and trimming drops from the front.
        /// </summary>
        public Dictionary<string, List<FeedItem>> cache = new Dictionary<string, List<FeedItem>>();
        /// <summary>
        /// Channels visited before; only a first visit forces a fetch, and entries are never
        /// removed.
        /// </summary>
        public Dictionary<string, bool> hasOpened = new Dictionary<string, bool>();
        
        void Start()
        {
            HandleTabSelected(0);
        }

        void OnEnable()
        {
            sendButton.inputAction += HandleSendButtonAction;
            chatMenu.OnTabSelected += HandleTabSelected;
            eliteButton.inputAction += HandleEliteButtonAction;
        }

        void OnDisable()
        {
            sendButton.inputAction -= HandleSendButtonAction;
            chatMenu.OnTabSelected -= HandleTabSelected;
            eliteButton.inputAction -= HandleEliteButtonAction;
        }

        void HandleEliteButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.Click) return;
            if(!input.IsConsideredClick()) return;
            GameWindow.gameWindow.SwapView<ShopWindow>("ShopWindow", window => {
                window.ShowElite();
            }, true);
        }

        void HandleTabSelected (int index)
        {
            eliteOnly.SetActive(false);
            allianceOnly.SetActive(false);
            scrollArea.gameObject.SetActive(true);

            if(index == 0)
            {
                ChangeChannel("global", "all");
            }
            else if(index == 1)
            {
                // Non-premium players get the elite notice instead of the scroll area, yet the
                // channel still switches and is fetched.
                if(!ClientManager.client.outpost.IsPremium()) 
                {
                    eliteOnly.SetActive(true);
                    scrollArea.gameObject.SetActive(false);
                }
                ChangeChannel("global", "elite");
            }
            else
            {
                // Outside an alliance no channel change happens, so chatType and chatTarget keep
                // the previous tab's values and the poll keeps fetching that channel.
                if(!ClientManager.client.IsInAlliance)
                {
                    allianceOnly.SetActive(true);
                    scrollArea.gameObject.SetActive(false);
                }
                else
                {
                    ChangeChannel("alliance", ClientManager.client.alliance.name);
                }
            }
        }

        void HandleSendButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.Click) return;
            // The field is cleared as soon as the request is sent, before any reply arrives.
            if(inputText.Validate())
            {
                UpdateFeed(inputText.GetText());
                inputText.SetText(string.Empty);
            }
        }

        void Update()
        {
            // Only this poll resets the timer; sending or switching tabs adds requests without
            // delaying the next poll.
            if(lastRefresh.secondsSinceUpdate >= 6)
            {
                lastRefresh.Reset();
                UpdateFeed();
            }
        }
        
        void ChangeChannel(string type, string target)
        { 
            this.chatType = type;
            this.chatTarget = target;
            currentlyDisplayed.ForEach((displayed) => {
                Destroy(displayed.gameObject);
            });
            currentlyDisplayed.Clear();
            // Cached items appear at once, before any reply arrives.
            LoadCached();

            // if we have never opened this channel, automatically update so we are current
            if(!hasOpened.ContainsKey(type+"_"+target))
            {
                hasOpened[type+"_"+target] = true;
                UpdateFeed();
            }
        }

        void LoadCached()
        {
            Load(GetCached(chatType, chatTarget));
        }

        void UpdateFeed() { UpdateFeed(null); }
        void UpdateFeed(string postMessage)
        {
            // postMessage is null for a plain refresh.
            ClientManager.client.Send(new FeedRequest(chatType,chatTarget,LastUpdate(chatType, chatTarget), postMessage) ,HandleFeedUpdate);
        }

        MongoDate LastUpdate(string type, string target)
        {
            // Starts at time zero, so an empty cache asks for the full feed. Only the server's items
            // (those with an id) count; the local welcome notice carries the client's clock.
            MongoDate last = new MongoDate(0);
            foreach(FeedItem feed in GetCached(type, target))
            {
                if(feed._id != null && feed.dateAdded.sec > last.sec) last = feed.dateAdded;
            }
            return last;
        }

        List<FeedItem> GetCached(string type, string target)
        {
            List<FeedItem> cached;
            // A channel never cached yields a new empty list that is not stored in cache.
            if(!cache.TryGetValue(type+"_"+target, out cached)) cached = new List<FeedItem>();
            return cached;
        }

        void Cache(string type, string target, List<FeedItem> items)
        {
            List<FeedItem> cached;
            string key = type+"_"+target;
            if(cache.TryGetValue(key, out cached))
            {
                items.ForEach( feed => {
                    // Merges by _id. The local notice has a null _id, and null == null, so at most
                    // one notice per channel is kept while it stays cached.
                    if(cached.Find(cachedItem => { return feed._id == cachedItem._id;}) == null) cached.Add(feed);
                });
                int count = cached.Count;
                // Keeps the last MaxCache items: with 23 items, reversing, RemoveRange(20, 3) and
                // reversing back drop the first three.
                if(count > MaxCache) 
                {
                    cached.Reverse();
                    cached.RemoveRange(MaxCache, count-MaxCache);
                    cached.Reverse();
                }
            }
            else cache.Add(key, items.GetRange(Math.Max(0, items.Count-MaxCache), Math.Min(items.Count, MaxCache)));
        }

        void HandleFeedUpdate (FeedRequest request, AuthWWW.Result result)
        {
            if(result.error == null)
            {
                // Reversed in place, so the welcome notice appended next ends up after every
                // server item.
                request.feed.Reverse();

                Debug.Log (lastWarning);

                if(lastWarning < DateTime.UtcNow.AddHours(-1))
                {
                    lastWarning = System.DateTime.UtcNow;
                    request.feed.Add (new ChatFeedItem {
                        dateAdded = System.DateTime.UtcNow,
                        user = "_system",
                        message = "! Welcome to the chat.  Please be respectful to others.  Offensive behaviour will result in a ban.",
                        privilege = 4
                    });
                }

                Cache(request.type, request.target, request.feed);

                // check that we haven't refreshed our view 
                if(request.type == this.chatType && request.target == this.chatTarget)
                {
                    // Draws the merged cache rather than the raw reply, so earlier cached items
                    // stay visible.
                    Load(GetCached(request.type, request.target));
                }
            }
        }

        void Load(List<FeedItem> feed)
        {
            // clear the old
            currentlyDisplayed.ForEach((displayed) => { Destroy(displayed.gameObject);});
            currentlyDisplayed.Clear();
            
            foreach(FeedItem item in feed)
            {
                // don't double load.
                if(currentlyDisplayed.Find(displayed => { return displayed.item._id == item._id;}) != null) continue;
                
                // generate
                GameObject go = Instantiate(prefabItem.gameObject) as GameObject;
                go.transform.parent = scrollArea.target;
                ChatFeedMessage message = go.GetComponent<ChatFeedMessage>();

                // sets timestamps in server time => local time
                DateTime serverTime = ClientManager.client.ServerToLocal(item.dateAdded);

                message.item = item;
                // Two-digit hour and minute, e.g. 9:05 shows as 09:05.
                message.timeStamp.text = serverTime.Hour.ToString().ZeroPadLeft(2)+":"+serverTime.Minute.ToString().ZeroPadLeft(2);
                
                // sets username in colors
                string username = ((ChatFeedItem)item).user;
                message.username.text = username;
                
                // A leading underscore is stripped for display, e.g. _system shows as system, in
                // green before the message; Wrap(85) is applied to the joined line.
                string display = (username.StartsWith("_") ? username.Substring(1) : username).SetGreen() + " ";
                display += ((ChatFeedItem)item).message;
                display = display.Wrap(85);

                // Privileges 4, 3 and 2 tint the whole line with a color from game settings, or
                // with the given fallback hex; any other value keeps the default color. The
                // welcome notice, at 4, takes the admin color.
                if(((ChatFeedItem)item).privilege == 4)
                    display = display.SetHex(GameSettings.instance.definition.data.GetString("textColorAdmin", "4acbf7"));
                else if(((ChatFeedItem)item).privilege == 3)
                    display = display.SetHex(GameSettings.instance.definition.data.GetString("textColorModerator", "f7931d"));
                else if(((ChatFeedItem)item).privilege == 2)
                    display = display.SetHex(GameSettings.instance.definition.data.GetString("textColorAdvisor", "f9ed75"));

                message.message.text = display;
                go.SetActive(true);
                currentlyDisplayed.Add(message);
            }

            // update positions offset
            float offset = 0f;

            // Rows are placed from the last displayed to the first, each raising offset by its
            // bounds' min.y (1 if infinite) plus 0.1; the list is then reversed back to feed
            // order.
            currentlyDisplayed.Reverse();
            foreach(ChatFeedMessage entry in currentlyDisplayed)
            {
                Vector3 min, max;
                QuadData.Bounds(entry.transform, out min, out max);
                offset += float.IsInfinity(min.y) ? 1f : min.y;
                offset += 0.1f;
                
                entry.transform.localPosition = prefabItem.transform.localPosition + new Vector3(0, offset+0.5f, 0);
                scrollArea.contentExtents.y = 0f;
                // Two rows with min.y 1 give offsets 1.1 and 2.2, local y of the prefab's plus 1.6
                // and 2.7, and a height of 3.2.
                scrollArea.contentExtents.height = offset + 1f;
            }
            currentlyDisplayed.Reverse();
        }
    }
}
