/*
 * Shows the time left until a target moment in its TextMesh, redrawing every frame in a long or
 * short format. The target starts as the server-adjusted time at creation, so the count reads zero
 * until CountTo sets it.
 */
using System;
using UnityEngine;
using Client;

namespace UI
{
	[RequireComponent(typeof(TextMesh))]
	public class CountDownText : MonoBehaviour 
	{
		public enum CountDownType
		{
			Full, Short
		}
		
		public CountDownType countDownType;
		
		public TextMesh textMesh
		{
			get
			{
				return GetComponent<TextMesh>();	
			}
		}
		
		MongoDate countUntil = ClientManager.client.serverAdjustedUTC;
		
		public void CountTo(MongoDate target)
		{
			countUntil = target;
		}
		
		public void CountTo(TimeSpan target)
		{
			// Fractions of a second are dropped: 90.7 seconds counts to 90 seconds from now.
			countUntil = ClientManager.client.serverAdjustedUTC.AddSeconds((int)target.TotalSeconds);
		}
		
		public void CountTo(float target)
		{
			CountTo(TimeSpan.FromSeconds(target));
		}
		
		void Update()
		{
			// Past targets clamp to zero. For 93784 seconds Full shows "01 days 02 hours 03 min
			// remaining."; under a day it shows hours and minutes, under an hour minutes and
			// seconds.
			TimeSpan diff = TimeSpan.FromSeconds(Math.Max(0, ClientManager.client.SecondsUntil(countUntil)));
			if(countDownType == CountDownType.Full)
			{
				if(diff.Days > 0)
				{
					textMesh.text = string.Format("{0:D2} days {1:D2} hours {2:D2} min remaining.", 
					                              diff.Days, diff.Hours, diff.Minutes);
				}
				else if(diff.Hours > 0)
				{
					textMesh.text = string.Format("{0:D2} hours {1:D2} min remaining.", 
					                              diff.Hours, diff.Minutes);
				}
				else
				{
					textMesh.text = string.Format("{0:D2} min {1:D2} sec remaining.", 
					                              diff.Minutes, diff.Seconds);
				}
			}
			else
			{
				textMesh.text = diff.NiceFormat();
			}
		}
	}
}
