/*
 * Test component that calls BHAAPI.Singleton.Initialize on Awake. On each GUI pass it draws a
 * green button that shows a BHChartboost interstitial when clicked.
 */
using UnityEngine;
using DaldeVel;
using GALBENO.Wrapper;

public class TestIntegration : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		BHAAPI.Singleton.Initialize();
	}

	void OnGUI()
	{
		OnGUIChartBoost();
	}

	void OnGUIChartBoost()
	{
		GUI.color =Color.green;
		if( GUI.Button(new Rect(50,50,200,90), "ChartBoost-ShowInterstitial"))
		{
			BHChartboost.Singleton.ShowInterstitial();
		}
	}
}
