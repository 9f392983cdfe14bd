/*
 * A component with no members; adding it gives the scene an object named buyWeapons.
 */
using UnityEngine;

public class buyWeapons : MonoBehaviour {
}
