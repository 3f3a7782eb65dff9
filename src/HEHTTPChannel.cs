/*
 * Builds one POST request whose body is an AMF-encoded, compressed and framed payload, and routes
 * the reply either to a response handler or straight to the caller's callback. The second
 * constructor wraps a header dictionary and one method call into a two-element array before
 * encoding it. Both constructors end in InitChannel, so the request exists as soon as the object
 * does, and Send only fires it. On completion the framed reply is validated and unpacked to JSON.
 * A handler, when one is given, receives the JSON only on HTTP 200; otherwise the callback gets
 * the status code and the JSON text.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using AmfData;

public class HEHTTPChannel
{
	private HEHTTPReponseHandler m_HTTPReponseHandler;
	private HTTPRequest m_Requst;
	/// <summary>
	/// Starts as a no-op delegate, but InitChannel overwrites it with whatever callback is passed,
	/// including null, which is why OnRequestFinished checks it before calling.
	/// </summary>
	private OnRequestFinishedDelegate m_Callback = (status, str) => {};
	
	public HEHTTPChannel (string url, byte[] data, OnRequestFinishedDelegate callback)
	{
		InitChannel (url,data,callback);
	}
	
	public HEHTTPChannel (string url,
	                      Dictionary<string, object> headerData,
	                      string method,
	                      Dictionary<string, object> paramsDict = null,
	                      OnRequestFinishedDelegate callback = null,
	                      HEHTTPReponseHandler handler = null)
	{
		Dictionary<string, object> tempDict = new Dictionary<string, object> ();
		tempDict ["method"] = method;
		
		if (paramsDict != null) 
		{
			tempDict ["params"] = paramsDict;
		}
		
		// Payload shape is [header, [{method, params?}]]: index 0 holds the header dictionary and
		// index 1 a one-element array holding the call.
		CMixArray reqData = new CMixArray (2);
		reqData [0] = headerData;
		CMixArray dataArray = new CMixArray (1);
		dataArray [0] = tempDict;
		reqData [1] = dataArray;
		m_HTTPReponseHandler = handler;
		
		byte[] cData = HEPostDataConvertor.ConvertorD (reqData);
		InitChannel (url, cData, callback);
	}
	
	public void Send ()
	{
		m_Requst.Send ();
	}
	
	private void InitChannel (string url, byte[] data, OnRequestFinishedDelegate callback)
	{
		m_Callback = callback;
		m_Requst = new HTTPRequest (new Uri (url), HTTPMethods.Post, OnRequestFinished);
		m_Requst.AddHeader ("Content-Type", "application/octet-stream");
		m_Requst.RawData = data;
	}
	
	private void OnRequestFinished (HTTPRequest request, HTTPResponse response)
	{
		var reqData = response != null ? response.Data : null;
		
		HttpStatus statusCode;
		// A missing response and any status code outside the HttpStatus enum both become
		// HttpStatusNone.
		if (response != null && Enum.IsDefined (typeof(HttpStatus), response.StatusCode) == true) {
			statusCode = (HttpStatus)response.StatusCode; 
		} else {
			statusCode = HttpStatus.HttpStatusNone;
		}
		
		// Falls back to an empty JSON object when the status is not 200 or the reply lacks the
		// expected version prefix.
		string jsonData = "{}";
		if (statusCode == HttpStatus.HttpOk
		    && HEPostDataConvertor.ValidateReponseData (reqData)) {
			
			jsonData = HEPostDataConvertor.ConvertorU (reqData);
		}

		if (m_HTTPReponseHandler != null && statusCode == HttpStatus.HttpOk) {
			m_HTTPReponseHandler.ReponseHandler (jsonData,m_Callback);
		} else if (m_Callback != null) {
			m_Callback ((int)statusCode, jsonData);
		}
	}
}
