/*
 * Singleton MonoBehaviour that routes Gsp calls to a lazily created Android platform object and
 * receives payment results as a string message. RequestPayment and RestoreIAP store one pending
 * callback. HEGspKitProxyPaymentCallback splits the message on commas into order id and status,
 * calls the callback with true for "Success" or false for "Error", then clears it.
 */
using System;
using UnityEngine;

internal class HEGspKitManager : ElneDor<HEGspKitManager>
{
	private Action<bool, string> m_PaymentCallback;

	private HEGspKitPlatform m_Impl;
	private bool m_Initialized;

	// Android
	private HEGspKitPlatform GetImpl()
	{
	    if (!m_Initialized) {
	        m_Initialized = true;
	        m_Impl = new HEGspKitAndroid();
	        return m_Impl;
	    }
	    return m_Impl;
	}

	#region User Interaction
	public void InitGspKitModel()
	{
		GetImpl ().RegisterGspModel ();
	}

	public void DC5(int step)
	{
		GetImpl ().DC5 (step);
	}

	public void DCStepOfTutorial(int step)
	{
		GetImpl ().DCStepOfTutorial (step);
	}

	public void DC101(string category, string subCategory, string attachStatus)
	{
		GetImpl ().DC101 (category, subCategory, attachStatus);
	}

	public void ShowPayment(string validSkuListStrings)
	{
		GetImpl ().ShowPayment (validSkuListStrings);
	}

	public void RequestPayment(string validSkuID, Action<bool, string> callback)
	{
		// Only one pending callback is kept, so a second request made before the first result
		// arrives replaces the earlier callback.
		m_PaymentCallback = callback;
		GetImpl ().RequestPayment (validSkuID);
	}

	public void RestoreIAP(Action<bool, string> callback)
	{
		m_PaymentCallback = callback;
		GetImpl ().RestoreIAP ();
	}

	public string GetUdid()
	{
		return GetImpl ().GetUdid ();
	}
    #endregion

    #region IABAdapterAndroid CallBack
    public void HEGspKitProxyPaymentCallback(string msg)
    {
		if (m_PaymentCallback == null) {
			return;
		}

        // For example, "A123,Success" yields order id "A123" and calls the callback with (true,
        // "A123").
        string[] msgData = msg.Split(',');
        string outOrderID = msgData[0];
        string callbackStatus = msgData[1];

        Debug.Log(outOrderID + "," + callbackStatus);
        if (callbackStatus == "Success")
        {
            m_PaymentCallback.Invoke(true, outOrderID);
        }
        else if (callbackStatus == "Error")
        {
            m_PaymentCallback.Invoke(false, outOrderID);
        }
		// The callback is cleared whatever the status, so a status other than Success or Error
		// drops it without calling it.
		m_PaymentCallback = null;
    }
    #endregion

	#region Private Functions
	/// <summary>
	/// Unity's pause event, passed on so the native side learns of background and foreground
	/// changes.
	/// </summary>
	void OnApplicationPause(bool paused){
		GetImpl().OnApplicationPause (paused);
	}
	#endregion
}
