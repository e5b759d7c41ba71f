using UnityEngine;

/// <summary>
/// The touch state of the current frame, read from the engine's input: whether the screen is
/// held, where the touch began, where it is now and where it was last.
/// </summary>
public class GameInputManager
{
	static GameInputManager _instance;

	GameInputEvent inputEvent;
	int updatedFrame = -1;
	bool isPress;
	bool isNewPress;
	Vector2 beginPos;
	Vector2 nowPos;
	Vector2 lastPos;

	public static GameInputManager Get()
	{
		if (_instance == null) {
			_instance = new GameInputManager();
		}
		_instance.UpdateState();
		return _instance;
	}

	/// <summary>The input event object of the scene (made on first use).</summary>
	public static GameInputEvent GetEvent()
	{
		GameInputManager input = Get();
		if (input.inputEvent == null) {
			input.inputEvent = new GameObject("GameInputEvent").AddComponent<GameInputEvent>();
		}
		return input.inputEvent;
	}

	void UpdateState()
	{
		if (updatedFrame == Time.frameCount) {
			return;
		}
		updatedFrame = Time.frameCount;
		bool press = Input.GetMouseButton(0);
		isNewPress = press && !isPress;
		isPress = press;
		if (press) {
			nowPos = Input.mousePosition;
			if (isNewPress) {
				beginPos = nowPos;
			}
			lastPos = nowPos;
		} else if (Input.GetMouseButtonUp(0)) {
			lastPos = Input.mousePosition;
		}
	}

	public bool IsAnywherePress()
	{
		return isPress;
	}

	public bool IsAnywhereNewPress()
	{
		return isNewPress;
	}

	public Vector2 GetBeginTouchPos()
	{
		return beginPos;
	}

	public Vector2 GetNowTouchPos()
	{
		return nowPos;
	}

	public Vector2 GetLastTouchPos()
	{
		return lastPos;
	}
}
