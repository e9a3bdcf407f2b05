/*
 * Deletes one inventory item through "game.inventory.delete". The item is identified by its id
 * plus its level, and a flag tells the server whether it is equipped. The item is read only when
 * Populate runs, and the reply is ignored.
 */
using DravaRel;
using Client.Data;
using Windows;


namespace Client
{
    public class DeleteInventoryRequest : LanmeLinRequest
    {
        InventoryItem item;
        bool equipped;

        public DeleteInventoryRequest(InventoryItem item, bool equipped)
        {
            this.item = item;
            this.equipped = equipped;
        }

        public override void OnResult(AuthWWW.Result result)
        {
        }

        public override string GetCommand() { return "game.inventory.delete"; }
        public override void Populate(AuthWWWForm form)
        {
            form.Add("itemId", item.id);
            form.Add("itemLvl", item.level);
            form.Add("itemEquipped", equipped);
        }
    }
}
