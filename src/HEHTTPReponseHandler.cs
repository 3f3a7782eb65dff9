/*
 * Abstract base that decodes a JSON reply, records the server timestamp and any returned unique
 * token into the shared header, and dispatches each per-method result. Subclasses register
 * per-method handlers with AddReponseHandler or a catch-all with SetAllReponseHandler, and
 * implement the two error hooks. HTTPHeader must be set before a reply carrying uk arrives,
 * because ReponseHandler writes into it.
 */
using System;
using System.Collections.Generic;

public abstract class HEHTTPReponseHandler
{
	protected delegate void HandlerDispatchFunc (Dictionary<string, object> data);
	protected delegate void AllHandlerDispatchFunc (string method, Dictionary<string, object> data);
	
	protected abstract void DidHTTPReponseErrorHandler (int errCode);
	protected abstract void DidServerReponseErrorHandler (string method, int retCode);
	
	private HEHTTPHeader m_HTTPHeader;
	private long m_LastRespnseTime;
	private Dictionary<string, HandlerDispatchFunc> m_ReponseHandlerProcessing;
	private AllHandlerDispatchFunc m_AllHandlerDispatchFunc;
	
	public HEHTTPReponseHandler ()
	{
		m_ReponseHandlerProcessing = new Dictionary<string, HandlerDispatchFunc> ();
	}

	public long LastRespnseTime {
		get { return m_LastRespnseTime; }
	}
	
	public HEHTTPHeader HTTPHeader {
		get { return m_HTTPHeader; }
		set {
			m_HTTPHeader = value;
		}
	}
	
	public void ReponseHandler (string jsonData, OnRequestFinishedDelegate callback)
	{
		// Expects a two-element array: index 0 holds errCode, ts and an optional uk, and index 1
		// holds the list of per-method results.
		List<object> data = HEJson.Decode (jsonData) as List<object>;
		
		Dictionary<string, object> responseInfo = data [0] as Dictionary<string, object>;
		int errCode = Convert.ToInt32 (responseInfo ["errCode"]);
        
        m_LastRespnseTime = Convert.ToInt64 (responseInfo ["ts"]);
		
		if (responseInfo.ContainsKey ("uk")) {
			m_HTTPHeader.UniqueToken = Convert.ToString (responseInfo ["uk"]);
		}

		// A nonzero top-level errCode becomes the status and skips per-method dispatch. Otherwise
		// status ends up as the last item's retCode: retCodes 200 then 500 yield 500, and an empty
		// list leaves 200.
		int status = 200;
		if (errCode != 0) {
			status = errCode;
			DidHTTPReponseErrorHandler (errCode);
		} else {
            List<object> responseData = data[1] as List<object>;
			foreach (object item in responseData) {

                Dictionary<string, object> info = item as Dictionary<string, object>;
				string method = Convert.ToString (info ["method"]);
				
				status = Convert.ToInt32 (info ["retCode"]);
				if (status == 200) {
					Dictionary<string, object> itemInfo = info ["info"] as Dictionary<string, object>;
					DidReponseHandler (method, itemInfo);
				} else {
					DidServerReponseErrorHandler (method, status);
				}
			}
		}
		
		if (callback != null) {
			// The callback receives only the re-encoded result list, not the whole reply, even
			// when errCode was nonzero.
			callback (status, HEJson.Encode (data[1]));
		}
	}
	
	private void DidReponseHandler (string method, Dictionary<string, object> reponseData)
	{
		// The catch-all runs before the method-specific handler, and both run when both are set.
		if (m_AllHandlerDispatchFunc != null) {
			m_AllHandlerDispatchFunc (method, reponseData);
		}
		
		if (m_ReponseHandlerProcessing.ContainsKey (method)) {
			m_ReponseHandlerProcessing [method] (reponseData);
		}
	}
	
	protected void AddReponseHandler (string method, HandlerDispatchFunc func)
	{
		// Registering the same method again replaces the earlier handler.
		m_ReponseHandlerProcessing [method] = func;
	}
	
	protected void SetAllReponseHandler (AllHandlerDispatchFunc func)
	{
		m_AllHandlerDispatchFunc = func;
	}
}
