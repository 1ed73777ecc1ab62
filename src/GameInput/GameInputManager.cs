using UnityEngine;

namespace GameInput
{
	/// <summary>
	/// Aim axes "MoveX"/"MoveY" in -1..1: the deflection of the active AcheryVirtualJoy, or, when no
	/// joystick is active, the pointer's drag (mouse held or first touch) since the last read, scaled
	/// by pointerScale.
	/// </summary>
	public static class GameInputManager
	{
		public static AcheryVirtualJoy activeJoy;
		public static float pointerScale = 0.02f;
		static int lastFrame = -1;
		static bool wasDown;
		static Vector2 lastPos;
		static Vector2 pending;

		public static float GetAxis(string axisName)
		{
			bool isX = axisName == "MoveX";
			if (!isX && axisName != "MoveY")
			{
				return 0;
			}
			if (activeJoy != null)
			{
				Vector2 joy = activeJoy.GetAxis();
				return isX ? joy.x : joy.y;
			}
			UpdatePointer();
			// Each axis hands out its drag once, so several physics steps in a frame do not repeat it.
			float value = isX ? pending.x : pending.y;
			if (isX)
			{
				pending.x = 0;
			}
			else
			{
				pending.y = 0;
			}
			return Mathf.Clamp(value * pointerScale, -1f, 1f);
		}

		// Position of the first touch, or of the mouse while its left button is held.
		public static bool GetPointer(out Vector2 pos)
		{
			if (Input.touchCount > 0)
			{
				pos = Input.GetTouch(0).position;
				return true;
			}
			pos = Input.mousePosition;
			return Input.GetMouseButton(0);
		}

		static void UpdatePointer()
		{
			if (lastFrame == Time.frameCount)
			{
				return;
			}
			// A drag only continues from the previous frame; after a gap it starts afresh.
			if (lastFrame != Time.frameCount - 1)
			{
				wasDown = false;
				pending = Vector2.zero;
			}
			lastFrame = Time.frameCount;
			Vector2 pos;
			bool isDown = GetPointer(out pos);
			if (isDown && wasDown)
			{
				pending += pos - lastPos;
			}
			else if (!isDown)
			{
				pending = Vector2.zero;
			}
			wasDown = isDown;
			lastPos = pos;
		}
	}
}
