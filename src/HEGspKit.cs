/*
 * Static entry points for the native Gsp kit. Each method forwards to the HEGspKitManager
 * singleton, which builds the Android implementation and relays calls to a Java proxy.
 * RequestPayment and RestoreIAP store a callback that later receives a success flag and an order
 * id string from the manager.
 */
using System;
using UnityEngine;

// Use this class to interop with native code
public static class HEGspKit
{
	public static void InitGspKitModel()
	{
		ElneDor<HEGspKitManager>.Instance.InitGspKitModel ();
	}

	public static void DC5(int step)
	{
		ElneDor<HEGspKitManager>.Instance.DC5 (step);
	}

	public static void DCStepOfTutorial(int step)
	{
		ElneDor<HEGspKitManager>.Instance.DCStepOfTutorial (step);
	}

	public static void DC101(string category, string subCategory, string attachStatus)
	{
		ElneDor<HEGspKitManager>.Instance.DC101 (category, subCategory, attachStatus);
	}

	public static void ShowPayment(string validSkuListStrings)
	{
		ElneDor<HEGspKitManager>.Instance.ShowPayment (validSkuListStrings);
	}

	public static void RequestPayment(string validSkuID, Action<bool, string> callback)
	{
		ElneDor<HEGspKitManager>.Instance.RequestPayment (validSkuID, callback);
	}

	public static void RestoreIAP(Action<bool, string> callback)
	{
		ElneDor<HEGspKitManager>.Instance.RestoreIAP (callback);
	}

	public static string GetUdid()
	{
		return ElneDor<HEGspKitManager>.Instance.GetUdid ();
	}
}
