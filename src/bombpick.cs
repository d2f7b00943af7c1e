/*
 * An empty component that adds no behaviour to its object.
 */
using UnityEngine;
using Photon.Pun;

public class bombpick : MonoBehaviour
{
}
