/*
 * Buffers channels and sends them as a batch once the count reaches the limit, after which the
 * buffer is emptied. With the default limit of 1, every added channel is sent at once.
 * ExecuteQueue can also be called directly to flush a partial batch.
 */
using System.Collections.Generic;

public class HEHTTPQueue
{
	//HTTPRequestQueue
	private List<HEHTTPChannel> m_QueueList;
	private int m_MaxQueueSize = 1;
	
	public HEHTTPQueue (int maxQueueSize = 1)
	{
		m_MaxQueueSize = maxQueueSize;
		m_QueueList = new List<HEHTTPChannel> ();
	}
	
	public void AddQueue (HEHTTPChannel channel)
	{
		m_QueueList.Add (channel);
		
		if (m_QueueList.Count >= m_MaxQueueSize) {
			ExecuteQueue ();
		}
	}
	
	public void AddHTTPQueue (string url,
	                          HEHTTPHeader header,
	                          string method,
	                          Dictionary<string, object> paramsDict = null,
	                          OnRequestFinishedDelegate callback = null,
	                          HEHTTPReponseHandler handler = null)
	{
		// Bumps the sequence counter before the header is built, so each queued request carries
		// the next St value, which stays 0 while there is no token.
		header.St += 1;
		AddQueue (new HEHTTPChannel(url, header.HeaderData(), method, paramsDict, callback, handler));
	}
	
	public void ExecuteQueue ()
	{
		int cnt = m_QueueList.Count;
		for (int i = 0; i < cnt; i++) {
			m_QueueList [i].Send();
		}
		
		m_QueueList.Clear ();
	}
}
