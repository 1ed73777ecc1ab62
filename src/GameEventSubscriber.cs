using UnityEngine;

/// <summary>
/// Base of the components that handle a game event found pending by GameEventManager.CheckHasEvent.
/// </summary>
public class GameEventSubscriber : MonoBehaviour
{
	public virtual void DealWithEventWhenNotice()
	{
	}

	public virtual void DealWithEventWhenCheck()
	{
	}
}
