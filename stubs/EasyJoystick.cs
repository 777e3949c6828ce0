// Stand-in for the on-screen joystick plug-in: the stick is read from the axes "Horizontal" and "Vertical".
using UnityEngine;

public class MovingJoystick {
	public string joystickName;
	public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour {
	public delegate void JoystickMoveHandler(MovingJoystick move);
	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveHandler On_JoystickMoveEnd;

	public string joystickName;
	private bool moving;

	void Update() {
		var move = new MovingJoystick { joystickName = joystickName, joystickAxis = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) };
		if (move.joystickAxis.x != 0 || move.joystickAxis.y != 0) {
			moving = true;
			On_JoystickMove?.Invoke(move);
		} else if (moving) {
			moving = false;
			On_JoystickMoveEnd?.Invoke(move);
		}
	}
}
