/*
 * Window that shows the trade value as a floored percentage. The value is the codex default plus
 * the outpost's trade bonus, so 0.5 plus 0.125 shows 62%.
 */
using UnityEngine;
using Client.Data;
using CodexData = Client.Data.CodexData;
using Client;

namespace Windows
{
	public class TradeWindow : BaseWindow
	{
		public TextMesh tradeValueText;
    	
    	public override void Refresh ()
		{
			base.Refresh ();
			
			tradeValueText.text = "TRADE VALUE: " + Mathf.FloorToInt(TradeWindow.GetTradeValue() * 100) + "%";			
		}
		
    	public static float GetTradeValue()
		{
			return CodexData.Codex.instance.defaultTradeValue + ClientManager.client.outpost.GetBonus("trade");
		}
	}
}
