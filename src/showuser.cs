using UnityEngine;


public class showuser : MonoBehaviour {

    public string user;
    public Login onoma;

	// Use this for initialization
	void Start () {
        // onoma.user is used as the key. A missing key gives an empty string.
        user = PlayerPrefs.GetString(onoma.user);
        Debug.Log(user);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
