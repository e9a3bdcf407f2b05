/*
 * Builds a request to buy one inventory item type. Populate posts the item type and a flag saying
 * whether to pay with gold under "game.inventory.buy". OnResult reads nothing from the reply.
 */
using DravaRel;
using Client.Data;
using Windows;


namespace Client
{
    public class BuyInventoryRequest : LanmeLinRequest
    {
        string itemType;
        bool useGolds;


        public BuyInventoryRequest(string itemType, bool useGolds)
        {
            this.itemType = itemType;
            this.useGolds = useGolds;
        }


        public override void OnResult(AuthWWW.Result result)
        {
        }

        public override string GetCommand() { return "game.inventory.buy"; }
        public override void Populate(AuthWWWForm form)
        {
            form.Add("itemType", itemType);
            form.Add("useGolds", useGolds);
        }
    }
}
