/*
 * Converts an amount typed into a text field from one outpost resource to another. Each frame it
 * clamps the typed amount to the outpost's stock and shows the resulting output. A click on the
 * convert button sends an exchange request to the server inside the loading window. The preview
 * rate is the trade window's trade value times a per-pair codex rate. The button handler is
 * attached on enable and removed on disable, so it is never subscribed twice.
 */
using UnityEngine;
using Client.Data;
using CodexData = Client.Data.CodexData;
using Client;

public class TradeConversion : MonoBehaviour
{
	public enum Conversion
	{
		gold,
		metal,
		power
	}

    public TextInputElement inputText;
    public TextMesh outputAmount;
    public InputElement convertButton;
    
    public Conversion fromType;
    public Conversion toType;

    /// <summary>
    /// Empty or non-numeric text reads as 0, and the setter rewrites the field.
    /// </summary>
    public int inputAmount
    {
        get 
        { 
            int result;
            if (!int.TryParse(this.inputText.GetText(), out result))
                result = 0;
            return result;
        }
        set
        {
            this.inputText.SetText(value.ToString());
        }
    }
    
    void OnEnable()
	{
		this.convertButton.inputAction += HandelConvertButtonAction;
	}
	
	void OnDisable()
	{
		this.convertButton.inputAction -= HandelConvertButtonAction;
	}

	private void HandelConvertButtonAction (InputElement element, InputElement.InputAction action, IInput input)
	{
		// Reacts only to a release that counts as a click.
		if (action != InputElement.InputAction.Up || !input.IsConsideredClick())
		{
			return;
		}
		Windows.LoadingWindow.Show("Exchanging..", delegate() 
		{
		    string fType = fromType.ToString();
		    string tType = toType.ToString();
		    // The amount is read when the loading callback runs, so the value sent is the clamped
		    // one at that moment.
		    int amount = RealInputAmount();
			ClientManager.client.Send<ExchangeResourcesRequest>(new ExchangeResourcesRequest(fType, tType, amount), delegate(ExchangeResourcesRequest request, AuthWWW.Result result) 
			{
				if (result.error != null)
				{
					Windows.LoadingWindow.SetCloseMessage(result.error.desc);
				}
				else
				{
					Windows.LoadingWindow.Hide();
                    RawplotItem item = new RawplotItem();
                    if (GameSettings.instance.definition.GetRawplotItem(ref item, "Trade"))
                    {
                        // Records the trade as from|amount|to, for example metal|1200|power, and
                        // is skipped when no Trade item is defined.
                        item.stringParamTwo = fType + "|" + amount + "|" + tType;
                        Rawplot.Track(item);
                    }
				}
			});
		});
	}
    

    void Update()
    {
        this.outputAmount.text = StringExtensions.ThousandSeperate(GetOutput(RealInputAmount()));
    }

    /// <summary>
    /// This runs every frame through Update, so an over-large entry is written back into the field
    /// as the cap.
    /// </summary>
    int RealInputAmount()
    {
        int maxInput = MaxInput();
        int input = this.inputAmount;
        if (maxInput < input)
        {
            this.inputAmount = input = maxInput;
        }
        return input;
    }

    int GetOutput(int amount)
    {
		float tradeValue = Windows.TradeWindow.GetTradeValue();
        if (fromType == Conversion.metal && toType == Conversion.power)
            tradeValue = CodexData.Codex.instance.defaultMetalPowerValue * tradeValue;
        else if (fromType == Conversion.metal && toType == Conversion.gold)
            tradeValue = CodexData.Codex.instance.defaultMetalGoldValue * tradeValue;
        else if (fromType == Conversion.power && toType == Conversion.metal)
            tradeValue = CodexData.Codex.instance.defaultPowerMetalValue * tradeValue;
        else if (fromType == Conversion.power && toType == Conversion.gold)
            tradeValue = CodexData.Codex.instance.defaultPowerGoldValue * tradeValue;
        // For example, a trade value of 0.6 and a metal-to-power rate of 2 give 1.2, so 150 metal
        // yields floor(180) = 180.
        return Mathf.FloorToInt(amount * tradeValue);
    }

    int MaxInput()
    {
        int input = this.inputAmount;
        // With 1200.7 metal and 5000 typed, the result is min(5000, 1200) = 1200; any other source
        // type, such as gold, caps at 0.
        if (fromType == Conversion.metal)
            return Mathf.Min(input, Mathf.FloorToInt(ClientManager.client.outpost.resources.metal));
        else if (fromType == Conversion.power)
            return Mathf.Min(input, Mathf.FloorToInt(ClientManager.client.outpost.resources.power));
        else
            return 0;
    }
}
