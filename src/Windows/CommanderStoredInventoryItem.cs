/*
 * Shows one inventory slot by index into either the outpost's equipped list or its stored list,
 * chosen by isEquipped. Update polls the slot each frame and redraws only when the item there
 * changes, showing the empty or full object, the sprite, the name and a single bonus line. The
 * equip button moves the item to the other list with a server request. The delete button sends a
 * delete request only after a yes/no prompt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Client;
using Client.Data;
using Client.Data.CodexData;

namespace Windows
{
    public class CommanderStoredInventoryItem : MonoBehaviour 
    {
        public int index;
        public bool isEquipped;

        public GameObject empty;
        public GameObject full;
        public TextMesh name;
        public TextMesh bonus;
        public IventoryItemSprite itemSprite;

        public InputElement equipButton;
        public InputElement deleteButton;

        /// <summary>
        /// The item drawn last, compared by reference. It starts null, so a slot that is empty from
        /// the start keeps the empty and full objects as the scene set them.
        /// </summary>
        private InventoryItem last;

        void OnEnable()
        {
            deleteButton.inputAction += HandleDeleteButtonAction;
            equipButton.inputAction += HandleEquipButtonAction;
        }

        void OnDisable()
        {
            deleteButton.inputAction -= HandleDeleteButtonAction;
            equipButton.inputAction -= HandleEquipButtonAction;
        }
        
        private void HandleDeleteButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if (action != InputElement.InputAction.Click) return;
            // Only one of the two prompt callbacks deletes; CancelDelete does nothing.
            AlertWindow.ShowYesNo("Delete this item?", CancelDelete, DeleteNow );
        }

        void HandleEquipButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.Click) return;
            if(!isEquipped)
            {
                // Equipping is refused, with no request and no message, when four items are
                // already equipped.
                if(ClientManager.client.outpost.inventoryEquipped.Count >= 4) return;
                InventoryItem item = GetItem();
                if(item == null) return;
                ClientManager.client.Send(new EquipInventoryRequest(item), (request, result) =>
                {
                    if(result.error == null)
                    {
                        // Failures are ignored; success switches the game window to the equipped
                        // inventory.
                        GameWindow.gameWindow.ShowInventoryEquipped();
                    }
                });
            }
            else
            {
                // Unequipping is refused the same way when eight items are already stored.
                if(ClientManager.client.outpost.inventory.Count >= 8) return;
                InventoryItem item = GetItem();
                if(item == null) return;
                ClientManager.client.Send(new UnEquipInventoryRequest(item), (request, result) =>
                {
                    if(result.error == null)
                    {
                        GameWindow.gameWindow.ShowInventoryStored();
                    }
                });
            }
        }
        
        private void DeleteNow()
        {
            InventoryItem item = GetItem();
            if(item == null) return;
            // No result callback is given; the slot changes only when Update later finds a
            // different item at its index.
            ClientManager.client.Send( new DeleteInventoryRequest(item, isEquipped) ); 
        }

        private void CancelDelete()
        {
           
        }

        InventoryItem GetItem()
        {
            List<InventoryItem> list = isEquipped ? ClientManager.client.outpost.inventoryEquipped : ClientManager.client.outpost.inventory;
            // An index past the end means an empty slot, e.g. index 3 with two items returns null.
            if(list.Count <= index) return null;
            return list[index];
        }

        void Update()
        {
            InventoryItem item = GetItem();
            if(item == last) return;
            last = item;
            if(item == null)
            {
                empty.SetActive(true);
                full.SetActive(false);
            }
            else 
            {
                empty.SetActive(false);
                full.SetActive(true);
                itemSprite.Swap(item.id,item.level);
                ItemInfo info = Codex.instance.GetItemInfo(item.id);            
                // An id missing from the codex shows ???? and leaves the bonus text unchanged.
                if(info == null)
                {
                    name.text = "????";
                    return;
                }
                BattleAttributes attributes = info.GetAtLevel(item.level);
                name.text = info.name;
                // Only the first non-zero bonus in the order attack, defense, speed, luck is
                // shown; when all are zero the previous bonus text stays.
                if(attributes.attack != 0)
                {
                    bonus.text = "+"+attributes.attack+"% Attack";
                    return;
                }
                if(attributes.defense != 0)
                {
                    bonus.text = "+"+attributes.defense+"% Defense";
                    return;
                }
                if(attributes.speed != 0)
                {
                    bonus.text = "+"+attributes.speed+"% Speed";
                    return;
                }
                if(attributes.luck != 0)
                {
                    bonus.text = "+"+attributes.luck+"% Luck";
                    return;
                }
            }
        }
    }
}
