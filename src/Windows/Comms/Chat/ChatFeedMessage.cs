/*
 * Holds the text meshes for one chat row and the feed item it shows.
 */
using UnityEngine;

using Client;
using Client.Data;

namespace Windows.Comms.Chat
{
    public class ChatFeedMessage : MonoBehaviour
    {
        public TextMesh username;
        public TextMesh timeStamp;
        public TextMesh message;
        public FeedItem item;
    }
}
