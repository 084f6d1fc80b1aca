/// <summary>
/// Three joystick modes, AllAxis, Horizontal and Verticle, with values 0 to 2.
/// </summary>
public enum JoystickMode
{
    AllAxis,
    Horizontal,
    Verticle
}
