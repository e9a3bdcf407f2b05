/*
 * Clones one scroller item per codex commander, and every frame turns the scroll page into the
 * profile window's selection.
 */
using UnityEngine;

using Client.Data.CodexData;
using Client.Data;
using Client;

namespace Windows
{
    public class CommanderSwapScroller : MonoBehaviour 
    {
        public CommanderScrollerItem target;
        public ScrollArea area;
        public CommanderProfileView window;

        void Awake()
        {
            float position = 0;
            Codex.instance.GetCommanders().ForEach( (info) => {
                GameObject duplicate = Instantiate(target.gameObject) as GameObject;
                duplicate.transform.parent = target.transform.parent;
                // Clones sit 14 units apart. Each clone overwrites the width set below, so with
                // three commanders it ends at the template's x + 28, plus its z, plus 14.
                duplicate.transform.localPosition = target.transform.localPosition + new Vector3(position*14,0,0);
                position ++;
                duplicate.GetComponent<CommanderScrollerItem>()._id = info._id;
                duplicate.SetActive(true);
                area.contentExtents.width = duplicate.transform.localPosition.x + target.transform.localPosition.z + 14;
            });
        }

        void Update()
        {
            int index = area.pageX;

            int count = Codex.instance.GetCommanders().Count;
            // Clamps the page into range, e.g. page 5 with three commanders selects index 2.
            index = index < 0 ? 0 : index >= count ? count-1: index;
            window.selected = Codex.instance.GetCommanders()[index]._id;
        }
    }
}
