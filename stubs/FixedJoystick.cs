// Stand-in for the Joystick Pack's FixedJoystick (outside code that no registry serves): the
// on-screen stick that the player scripts look up with FindObjectOfType. Only what is called.
using UnityEngine;

public class FixedJoystick : MonoBehaviour
{
}
