using UnityEngine;

namespace Windows {
    /// <summary>
    /// A plain class with no members; it is neither a Window nor a component.
    /// </summary>
    public class ServerOfflineWindow {
    }
}
