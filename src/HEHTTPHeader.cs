/*
 * Holds the per-session fields that are sent as the first element of every request, and flattens
 * them into a dictionary with short keys. St acts as a counter that stays 0 until a unique token
 * is known. The queue increments St before each request, and the response handler stores a
 * returned token through UniqueToken. HeaderData builds a new dictionary on each call but puts the
 * same others dictionary into it by reference.
 */
using System;
using System.Collections.Generic;

public class HEHTTPHeader
{
	private int m_St;
	
	private string m_Version = "1.0";
	public string Version {
		get { return m_Version; }
		set {
			m_Version = value;
		}
	}
	
	private string m_MetaVersion = string.Empty;
	public string MetaVersion {
		get { return m_MetaVersion; }
		set {
			m_MetaVersion = value;
		}
	}
	
	private int m_ClientType = 1;
	public int ClientType {
		get { return m_ClientType; }
		set {
			m_ClientType = value;
		}
	}
	
	private string m_AppId = "1";
	public string AppId {
		get { return m_AppId; }
		set {
			m_AppId = value;
		}
	}
	
	private string m_Language = string.Empty;
	public string Language {
		get { return m_Language; }
		set {
			m_Language = value;
		}
	}
	
	private string m_PlatformFinder  = string.Empty;
	public string PlatformFinder {
		get { return m_PlatformFinder; }
		set {
			// The value is stored lowercased; a null value throws here because ToLower is called
			// on it.
			m_PlatformFinder = value.ToLower();
		}
	}
	
	private Dictionary<string, object> m_OthersInfos;
	
	private bool m_Notify = true;
	
	private string m_SessionKey  = string.Empty;
	public string SessionKey {
		get { return m_SessionKey; }
		set {
			m_SessionKey = value;
		}
	}
	
	private string m_UniqueToken = string.Empty;
	public string UniqueToken {
		get { return m_UniqueToken; }
		set {
			m_UniqueToken = value;
		}
	}
	
	public int St {
		get { return m_St; }
		set {
			// While no unique token is set, any assignment resets St to 0. For example, with an
			// empty token St += 1 leaves St at 0; once a token exists, the increments give 1, 2, 3
			// and so on.
			if (m_UniqueToken == string.Empty) {
				m_St = 0;
			} else {
				m_St = value;
			}
		}
	}
	
	public HEHTTPHeader ()
	{
		m_OthersInfos = new Dictionary<string, object> ();
	}
	
	public Dictionary<string, object> HeaderData ()
	{
		Dictionary<string, object> otherDict = new Dictionary<string, object> ();
		
		otherDict ["st"] = m_St;
		otherDict ["lang"] = Language;
		otherDict ["sk"] = m_SessionKey;
		otherDict ["pf"] = m_PlatformFinder;
		
		otherDict ["aid"] = m_AppId;
		otherDict ["mv"] = m_MetaVersion;
		otherDict ["v"] = m_Version;
		otherDict ["ct"] = m_ClientType;
		
		// The uk key is left out entirely, rather than sent empty, until a token is set.
		if (m_UniqueToken != string.Empty) {
			otherDict ["uk"] = m_UniqueToken;
		}
		
		otherDict ["notify"] = m_Notify;
		otherDict ["others"] = m_OthersInfos;
		
		return otherDict;
	}
	
	public void AddOthersInfo (string key, object value)
	{
		m_OthersInfos [key] = value;
	}
	
	public void ClearOthersInfo ()
	{
		m_OthersInfos.Clear ();
	}
}
