/*
 * Holds material settings and name lists for each quality level, filled in the Unity inspector,
 * and calls UpdateCurrentSettings once when the component starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialManager : MonoBehaviour
{
	public enum Quality { Low, Medium, High, VeryHigh }	
	/// <summary>
	/// Marked Serializable so that Unity can show and save the MaterialSetting arrays in the
	/// inspector.
	/// </summary>
	[Serializable]
	public class MaterialSetting
	{
		public Material material;
		public Shader shader;
		public string texture;
	}
	
	public MaterialSetting[] lowSettings;
	public MaterialSetting[] medSettings;
	public MaterialSetting[] highSettings;
	public MaterialSetting[] vhighSettings;

	public List<string> low;
	public List<string> med;
	public List<string> high;
	public List<string> vhigh;
    void Start()
    {
        UpdateCurrentSettings();
    }

	public void UpdateCurrentSettings()
	{
	}
}
