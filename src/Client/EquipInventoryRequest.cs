/*
 * Equips one inventory item through "game.inventory.equip". It sends the item's id and level, read
 * from the held item only when Populate runs, and ignores the reply.
 */
using DravaRel;
using Client.Data;
using Windows;


namespace Client
{
    public class EquipInventoryRequest : LanmeLinRequest
	{
        InventoryItem item;

        public EquipInventoryRequest(InventoryItem item)
        {
            this.item = item;
		}


        public override void OnResult(AuthWWW.Result result)
        {
        }

        public override string GetCommand() { return "game.inventory.equip"; }
        public override void Populate(AuthWWWForm form)
        {
            form.Add("itemId", item.id);
            form.Add("itemLvl", item.level);
        }
	}
}
