using System;
using UnityEngine;

public class AnimationEventArgs : EventArgs
{
	public int message;

	public AnimationEventArgs (int message)
	{
		this.message = message;
	}
}

/// <summary>
/// Hands the animation events of the object's clips on to whoever listens.
/// </summary>
public class AnimationEventSystem : MonoBehaviour {
	public event Action<AnimationEventArgs> OnAnimationEvent;

	/// <summary>
	/// The clips' animation events call this with their int.
	/// </summary>
	public void SendAnimationEvent (int message) {
		if (OnAnimationEvent != null) {
			OnAnimationEvent (new AnimationEventArgs (message));
		}
	}
}
