/// <summary>
/// Plain data holder for one joystick reading; it has no logic of its own.
/// </summary>
public class JoystickData
{
	public float radians;  //弧度
	public float angle;   //度数
	public float angle360;
	public float power;   //距离比
}
