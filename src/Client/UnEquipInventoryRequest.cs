/*
 * Unequips one inventory item through "game.inventory.unequip". It sends the item's id and level,
 * read from the held item when Populate runs, and ignores the reply.
 */
using DravaRel;
using Client.Data;
using Windows;


namespace Client
{
    public class UnEquipInventoryRequest : LanmeLinRequest
    {
        InventoryItem item;

        public UnEquipInventoryRequest(InventoryItem item)
        {
            this.item = item;
		}


        public override void OnResult(AuthWWW.Result result)
        {
        }

        public override string GetCommand() { return "game.inventory.unequip"; }
        public override void Populate(AuthWWWForm form)
        {
            form.Add("itemId", item.id);
            form.Add("itemLvl", item.level);
        }
	}
}
