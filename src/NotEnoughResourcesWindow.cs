/*
 * Opens a dialog when the player lacks the resources or gold for an action. It works out the gold
 * value of what is missing and shows the smallest purchase pack that covers it. When the player
 * has enough gold, it offers to convert that gold by running a caller-supplied callback. Camera
 * input is turned off while the dialog is open and turned back on by Hide.
 */
using UnityEngine;
using Client.Data;
using Client;
using Client.Data.CodexData;

public class NotEnoughResourcesWindow : Window {
    
    public InputElement closeButton;
    public InputElement convertButton;

    public TextMesh goldRequiredText;
    public TextMesh goldNeededText;
    public TextMesh titleText;
    public TextMesh bodyText;

    /// <summary>
    /// Callback run when the player confirms the conversion; set again on each SetRequirement.
    /// </summary>
    private Convert actionOnConvert;

    public Windows.PurchasePanel purchasePanel;

    public GameObject convertGoldContainer;
    public GameObject notEnoughGoldContainer;

    /// <summary>
    /// Gold value from the last SetRequirement, sent with the analytics event when converting.
    /// </summary>
    public int lastConversionAmount;

    /// <summary>
    /// Does nothing while the window manager is loading. Otherwise it reuses an open window of this
    /// type, or loads one and fills it once it has loaded.
    /// </summary>
    public static void Show(OutpostResourceCollection required, Convert actionOnConvert)
    {
        if(WindowManager.defaultManager.isLoading) return;
        
        GlobalCameraInputHandler.SetEnabled(false);

        // The predicate accepts every handler, so pending input is cleared on all of them.
        GlobalCameraInputHandler.FindAll(delegate(GlobalCameraInputHandler handler) {
            return true;
        }).ForEach(delegate(GlobalCameraInputHandler handler) {
            handler.ClearInputs();
        });

        NotEnoughResourcesWindow window = WindowManager.defaultManager.getWindowOfType<NotEnoughResourcesWindow>();

        if(window != null)
        {
            window.SetRequirement(required, actionOnConvert);
            return;
        }

        WindowManager.defaultManager.LoadWindow<NotEnoughResourcesWindow>("NotEnoughResourcesWindow", delegate(NotEnoughResourcesWindow newWindow) {
            newWindow.SetRequirement(required, actionOnConvert);
        });
    }

    public void SetRequirement(OutpostResourceCollection required, Convert actionOnConvert) {
        this.actionOnConvert = actionOnConvert;


        OutpostResourceCollection totalGoldReq = new OutpostResourceCollection();
        totalGoldReq.gold = required.GetGoldValue();
        // Looks up the smallest purchase whose gold covers the full gold value, so the panel
        // offers one pack that is enough.
        PurchaseInfo bestPurchase = Codex.instance.GetMiniumPurchase(totalGoldReq);

        purchasePanel.purchaseType = bestPurchase.type;
        purchasePanel.Refresh();

        lastConversionAmount = required.GetGoldValue();
        goldRequiredText.text = lastConversionAmount.ThousandSeperate();

        // For example, with a gold value of 1500 and 1200 gold on hand, canConvert is false and
        // the shortfall shown is 300.
        bool canConvert = ClientManager.client.outpost.resources.gold >= required.GetGoldValue();
        convertGoldContainer.SetActive(canConvert);
        notEnoughGoldContainer.SetActive(!canConvert);

        if(!canConvert)
        {
            goldNeededText.text = Mathf.CeilToInt(required.GetGoldValue() - ClientManager.client.outpost.resources.gold).ThousandSeperate() + " more gold\nneeded";
        }

        // Any gold in the requirement picks the gold wording, even if other resources are also
        // missing.
        if(required.gold > 0) {
            titleText.text = "Not enough gold";
            bodyText.text = "You don't have enough\nGold to speed this up.\nPlease wait or buy more.";
        } else {
            titleText.text = "Not enough resources";

            if(canConvert) {
                bodyText.text = "Convert your gold into\nresources to build this now.";
            }
            else {
                bodyText.text = "You don't have enough gold\nto convert into resources.\nPlease wait or buy more.";
            }
        }
    }

    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable; StoreManager's event is
        // static, so leaving it attached would keep calling this object.
        closeButton.inputAction += HandleCloseButtonAction;
        StoreManager.OnPurchaseSuccess += HandlePurchaseSuccess;
        convertButton.inputAction += HandleConvertButtonAction;
    }

    void HandleConvertButtonAction(InputElement element, InputElement.InputAction action, IInput input)
    {
        if(action == InputElement.InputAction.CLICK)
        {
            RawplotItem rawplotItem = new RawplotItem();
            if(GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "ConvertGold")) {
                rawplotItem.stringParamTwo = lastConversionAmount.ToString();
                Rawplot.Track(rawplotItem);
            }

            // Disabling runs OnDisable, which detaches the handlers, so a second click can't run
            // the callback again before the window closes.
            enabled = false;
            if(actionOnConvert != null)
            {
                actionOnConvert();
            }
            Hide();
        }
    }

    

    /// <summary>
    /// A completed store purchase closes the dialog.
    /// </summary>
    void HandlePurchaseSuccess(StorePurchase purchase)
    {
        Hide();
    }

    public delegate void Convert();

    void HandleCloseButtonAction(InputElement element, InputElement.InputAction action, IInput input)
    {
        if(action == InputElement.InputAction.CLICK)
        {
            enabled = false;
            Hide();   
        }
    }

    void OnDisable()
    {
        closeButton.inputAction -= HandleCloseButtonAction;
        StoreManager.OnPurchaseSuccess -= HandlePurchaseSuccess;
        convertButton.inputAction -= HandleConvertButtonAction;
    }

    /// <summary>
    /// Static, so it closes whatever instance the manager has open, and it re-enables camera input
    /// even if no window is found.
    /// </summary>
    static void Hide()
    {
        GlobalCameraInputHandler.SetEnabled(true);

        NotEnoughResourcesWindow window = WindowManager.defaultManager.getWindowOfType<NotEnoughResourcesWindow>();
        if(window != null)
        {
            window.Close();
        }
    }

    public delegate void OnLoaded();
}
