// Stand-in for the on-screen joystick asset: Horizontal and Vertical come from the input that the
// example or a test gives it.
using UnityEngine;

public enum JoystickType
{
    Fixed,
    Floating,
    Dynamic
}

public class Joystick : MonoBehaviour
{
    private Vector2 input;

    public float Horizontal => input.x;

    public float Vertical => input.y;

    /// <summary>Holds the stick at this offset (-1..1 on each axis), as a drag would.</summary>
    public void SetInput(float x, float y) => input = new Vector2(x, y);
}

public class VariableJoystick : Joystick
{
    public JoystickType joystickType { get; private set; }

    public void SetMode(JoystickType joystickType) => this.joystickType = joystickType;
}
