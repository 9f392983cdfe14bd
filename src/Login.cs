/*
 * A component holding one user name, set from outside, with no behaviour.
 */
using UnityEngine;

public class Login : MonoBehaviour {
    public string user;
}
