using System.Collections.Generic;

/// <summary>
/// Game events noticed on one canvas and handled later by a subscriber on another (the statics
/// outlive scene loads). An event stays pending until a subscriber has handled it.
/// </summary>
public static class GameEventManager
{
	static Dictionary<GameEventType, object> pendingEvents = new Dictionary<GameEventType, object>();

	public static void NoticeTriggerEvent(GameEventType type, int condData)
	{
		pendingEvents[type] = condData;
	}

	/// <summary>
	/// If the event is pending, the subscriber handles it now (reading its data, then ending it
	/// with OverEvent) and true is returned.
	/// </summary>
	public static bool CheckHasEvent(GameEventType type, GameEventSubscriber subscriber)
	{
		if (!pendingEvents.ContainsKey(type))
		{
			return false;
		}
		subscriber.DealWithEventWhenCheck();
		return true;
	}

	public static object GetEventCondData(GameEventType type)
	{
		object condData;
		pendingEvents.TryGetValue(type, out condData);
		return condData;
	}

	public static void OverEvent(GameEventType type)
	{
		pendingEvents.Remove(type);
	}
}
