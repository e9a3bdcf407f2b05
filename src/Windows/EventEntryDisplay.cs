/*
 * Holds the three text fields for one event leaderboard row.
 */
using UnityEngine;

namespace Windows
{
    public class EventEntryDisplay : MonoBehaviour
    {

        public TextMesh rank;

        public TextMesh username;

        public TextMesh kills;

    }
}
