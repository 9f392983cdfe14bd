/*
 * A mouse press on this object's collider activates both assigned objects.
 */
using UnityEngine;

public class toggleObjects : MonoBehaviour {

    public GameObject attack;
    public GameObject defense;

    public void OnMouseDown()
    {
        attack.SetActive(true);
        defense.SetActive(true);
    }
}
