/*
 * Declares a window type that adds nothing to the Window base class.
 */
using UnityEngine;

namespace Windows {
    public class OldVersionWindow : Window {
    }
}
