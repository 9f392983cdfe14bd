using UnityEngine;
using System.Collections;

/// <summary>
/// The player's own row from the server: name, level, attack, defence, money, health. One
/// instance is kept across scenes; the colosseum compares warriorname and updates stats.
/// </summary>
public class displayDataFromPhp : MonoBehaviour {
    public static displayDataFromPhp _Instance;
    public string[] stats;
    public string warriorname;
    string url = "http://game-server.example/CodeIgniterUnity/index.php/Users/guser";

    void Awake () {
        if (_Instance == null)
        {
            _Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (_Instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    void Start () {
        WWWForm getter = new WWWForm();
        getter.AddField("user", internetCalls._Instance.LoggedInUsername);
        StartCoroutine(GetUser(new WWW(url, getter)));
    }

    IEnumerator GetUser(WWW w_user)
    {
        yield return w_user;
        if (w_user.error == null)
        {
            stats = w_user.text.Split(',');
            warriorname = stats[0];
        }
        else
        {
            Debug.Log(w_user.error);
        }
        w_user.Dispose();
    }
}
