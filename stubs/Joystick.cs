// Stand-in for the Standard Assets touch joystick (not served by any registry): its position is
// the stick the host holds, each axis in -1..1.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position { get { return Host.Stick; } }
}
