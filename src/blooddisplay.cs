/*
 * Adds no behaviour: both Start and Update have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class blooddisplay : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
}
