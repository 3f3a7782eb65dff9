/*
 * Event argument that carries one read-only message string, set at construction.
 */
using System;

public class HEGameLibEventArgs : EventArgs
{
	private string message;

	public HEGameLibEventArgs (string message)
	{
		this.message = message;
	}

	public string Message{
		get{
			return message;
		}
	}
}
