using UnityEngine;

/// <summary>
/// The login state that the scene hands in: who is logged in, and whether they play the samurai
/// or the knight. One instance is kept across scenes.
/// </summary>
public class internetCalls : MonoBehaviour {
    public static internetCalls _Instance;
    public bool IsSamurai;
    public string LoggedInUsername;

    // Set in Awake, so the other scripts find it in their Start.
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
}
