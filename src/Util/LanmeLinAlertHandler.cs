/*
 * Shows alerts whose type is "internal", ignoring case, in the alert window; any other alert, or
 * one the window declines to show, is closed with an empty answer.
 */
using UnityEngine;
using Windows;

namespace Util
{
    public class LanmeLinAlertHandler : StaticScript, IAlertHandler
	{
		protected override void Awake()
		{
			base.Awake();
			name = "LanmeLinAlertHandler";
		}

		public void HandleAlert(AlertDefinition definition)
		{
			if (definition.type.ToLower() == "internal")
			{
				if (!AlertWindow.Show(definition))
				{
					Alerts.CloseAlert(definition, string.Empty);
				}
			}
			else
			{
				Alerts.CloseAlert(definition, string.Empty);
			}
		}
	}
}
