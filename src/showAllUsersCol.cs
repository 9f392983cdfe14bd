/*
 * Fetches a roster of up to ten other warriors for the logged-in user, shows their stats and sends
 * a fight request against the chosen one. Start posts the username, and the DisplayCol coroutine
 * splits the comma-separated reply into cstats, six fields per warrior, which display() copies
 * into the labels. Each fightN button handler reads the same cstats, so the roster must have
 * loaded before a button is pressed. FightCol waits for the fight reply and shows the victory or
 * defeat object for three seconds. On success it writes the returned stats into the
 * displayDataFromPhp singleton, and it loads the fixed scene either way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class showAllUsersCol : MonoBehaviour
{
    /// <summary>
    /// Labels for ten roster slots: the unsuffixed set is slot 0 and suffix n is slot n, filled
    /// from cstats starting at index 6n.
    /// </summary>
    public Text m_LevelText;
    public Text m_AttackText;
    public Text m_DefendText;
    public Text m_NameText;
    public Text m_HealthText;

    public Text m_LevelText1;
    public Text m_AttackText1;
    public Text m_DefendText1;
    public Text m_NameText1;
    public Text m_HealthText1;

    public Text m_LevelText2;
    public Text m_AttackText2;
    public Text m_DefendText2;
    public Text m_NameText2;
    public Text m_HealthText2;

    public Text m_LevelText3;
    public Text m_AttackText3;
    public Text m_DefendText3;
    public Text m_NameText3;
    public Text m_HealthText3;

    public Text m_LevelText4;
    public Text m_AttackText4;
    public Text m_DefendText4;
    public Text m_NameText4;
    public Text m_HealthText4;

    public Text m_LevelText5;
    public Text m_AttackText5;
    public Text m_DefendText5;
    public Text m_NameText5;
    public Text m_HealthText5;

    public Text m_LevelText6;
    public Text m_AttackText6;
    public Text m_DefendText6;
    public Text m_NameText6;
    public Text m_HealthText6;

    public Text m_LevelText7;
    public Text m_AttackText7;
    public Text m_DefendText7;
    public Text m_NameText7;
    public Text m_HealthText7;

    public Text m_LevelText8;
    public Text m_AttackText8;
    public Text m_DefendText8;
    public Text m_NameText8;
    public Text m_HealthText8;

    public Text m_LevelText9;
    public Text m_AttackText9;
    public Text m_DefendText9;
    public Text m_NameText9;
    public Text m_HealthText9;
    public displayDataFromPhp displayDat;
    public int level;
    public int health;
    public int attack;
    public int def;

    /// <summary>
    /// Flat roster from the display reply. Warrior k occupies indices 6k to 6k+5 as name, level,
    /// attack, defend, health and a sixth field that is only sent as the fight opponent.
    /// </summary>
    private string[] cstats;
    /// <summary>
    /// Raw fight reply, kept across the three-second wait before it is split.
    /// </summary>
    private string answer;
    /// <summary>
    /// Fight reply split on commas; its indices 0, 1 and 2 are copied into the shared stats array.
    /// </summary>
    private string[] newStats;

    /// <summary>
    /// Result panels switched on by FightCol; nothing here switches them off, since a scene load
    /// follows right after.
    /// </summary>
    public GameObject victory;
    public GameObject defeat;



    /// <summary>
    /// Error text shown by OnGUI; while it is empty nothing is drawn.
    /// </summary>
    public string message = string.Empty;
    string url = "http://game-server.example/CodeIgniterUnity/index.php/Users/guser";

    void Start()
    {
        // Posts the logged-in username as the "user" field. The roster arrives asynchronously, so
        // cstats stays null until DisplayCol succeeds.
        WWWForm getter = new WWWForm();
        getter.AddField("user", internetCalls._Instance.LoggedInUsername);
        WWW w_dis = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/displayCol", getter);
        StartCoroutine(DisplayCol(w_dis));
    }


    /// <summary>
    /// Fights slot 0. The name at cstats[0] is compared with the player's own warrior name: if they
    /// match, only a log line is written and no request is sent; otherwise cstats[5] goes out as
    /// the opponent. fight2 to fight10 repeat this with the base index moved by 6 per slot, so
    /// fight4, for example, checks cstats[18] and sends cstats[23].
    /// </summary>
    public void fight1()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[0])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[5]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI ");
        }


    }



    public void fight2()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[6])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[11]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI ");
        }
    }





    public void fight3()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[12])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[17]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI ");
        }


    }


    public void fight4()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[18])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[23]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI");
        }


    }




    public void fight5()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[24])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[29]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI");
        }


    }

    public void fight6()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[30])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[35]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI");
        }


    }

    public void fight7()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[36])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[41]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI");
        }


    }

    public void fight8()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[42])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[47]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI ");
        }


    }



    public void fight9()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[48])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[53]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI ");
        }


    }


    /// <summary>
    /// Last slot: base index 54, so the opponent field is cstats[59], the final element kept after
    /// the resize to 60.
    /// </summary>
    public void fight10()
    {
        if (displayDataFromPhp._Instance.warriorname != cstats[54])
        {
            WWWForm fighter = new WWWForm();
            fighter.AddField("user", internetCalls._Instance.LoggedInUsername);
            fighter.AddField("opponent", cstats[59]);
            WWW w_fight = new WWW("http://game-server.example/CodeIgniterUnity/index.php/Users/fightCol", fighter);
            StartCoroutine(FightCol(w_fight));
        }
        else
        {
            Debug.Log("ESU EISAI ");
        }
    }





    /// <summary>
    /// Runs once per fight request and requests a scene load on both paths.
    /// </summary>
    public IEnumerator FightCol(WWW w_fight)
    {

        yield return w_fight;

        // A transport error or a reply of exactly "won" takes the defeat branch; any other reply
        // is treated as a list of new stats.
        if (w_fight.error == null && w_fight.text != "won")
        {
            victory.SetActive(true);
            answer = w_fight.text;
            // The reply is split only after the victory panel has been shown for three seconds.
            yield return new WaitForSeconds(3f);
            newStats = answer.Split(',');

            // The reply must hold at least three comma-separated fields. Example: a reply of
            // "4,550,120" sets stats[1] to "4", stats[4] to "550" and stats[5] to "120".
            displayDataFromPhp._Instance.stats[4] = newStats[1];
            displayDataFromPhp._Instance.stats[5] = newStats[2];
            displayDataFromPhp._Instance.stats[1] = newStats[0];
            // The shared stats are updated before the scene load is requested.
            SceneManager.LoadScene("New! 3D - Demo");

        }
        else
        {
            defeat.SetActive(true);
            yield return new WaitForSeconds(3f);
            SceneManager.LoadScene("New! 3D - Demo");

        }
        // A non-async LoadScene completes only after the current frame, so this Dispose still runs
        // on both paths.
        w_fight.Dispose();


    }


    /// <summary>
    /// Waits for the roster request. On success it fills cstats and the labels; otherwise it
    /// appends a message for OnGUI.
    /// </summary>
    public IEnumerator DisplayCol(WWW w_dis)
    {
        yield return w_dis;
        if (w_dis.error == null)
        {
            // A name that contains a comma would shift every later field by one. cstats is padded
            // to the 60 fields that the slots and fight buttons read, so later slots stay empty.
            cstats = w_dis.text.Split(',');
            System.Array.Resize(ref cstats, 60);
            display();
        }
        else
        {
            // Appended rather than assigned, so the text would grow if this branch ran more than
            // once.
            message += "No users";
        }
        w_dis.Dispose();
    }

    /// <summary>
    /// Unity calls this in its GUI pass, possibly several times a frame; a box is drawn only while
    /// message is non-empty.
    /// </summary>
    public void OnGUI()
    {
        if (message != string.Empty)
        {
            GUILayout.Box(message);
        }
    }

    /// <summary>
    /// Copies five fields per slot and skips index 6k+5, which is kept for the fight request. Slots
    /// past the end of the reply receive the null entries added by the resize.
    /// </summary>
    public void display()
    {
        m_NameText.text = cstats[0];
        m_LevelText.text = cstats[1];
        m_AttackText.text = cstats[2];
        m_DefendText.text = cstats[3];
        m_HealthText.text = cstats[4];


        m_NameText1.text = cstats[6];
        m_LevelText1.text = cstats[7];
        m_AttackText1.text = cstats[8];
        m_DefendText1.text = cstats[9];
        m_HealthText1.text = cstats[10];


        m_NameText2.text = cstats[12];
        m_LevelText2.text = cstats[13];
        m_AttackText2.text = cstats[14];
        m_DefendText2.text = cstats[15];
        m_HealthText2.text = cstats[16];

        m_NameText3.text = cstats[18];
        m_LevelText3.text = cstats[19];
        m_AttackText3.text = cstats[20];
        m_DefendText3.text = cstats[21];
        m_HealthText3.text = cstats[22];

        m_NameText4.text = cstats[24];
        m_LevelText4.text = cstats[25];
        m_AttackText4.text = cstats[26];
        m_DefendText4.text = cstats[27];
        m_HealthText4.text = cstats[28];

        m_NameText5.text = cstats[30];
        m_LevelText5.text = cstats[31];
        m_AttackText5.text = cstats[32];
        m_DefendText5.text = cstats[33];
        m_HealthText5.text = cstats[34];

        m_NameText6.text = cstats[36];
        m_LevelText6.text = cstats[37];
        m_AttackText6.text = cstats[38];
        m_DefendText6.text = cstats[39];
        m_HealthText6.text = cstats[40];

        m_NameText7.text = cstats[42];
        m_LevelText7.text = cstats[43];
        m_AttackText7.text = cstats[44];
        m_DefendText7.text = cstats[45];
        m_HealthText7.text = cstats[46];

        m_NameText8.text = cstats[48];
        m_LevelText8.text = cstats[49];
        m_AttackText8.text = cstats[50];
        m_DefendText8.text = cstats[51];
        m_HealthText8.text = cstats[52];

        m_NameText9.text = cstats[54];
        m_LevelText9.text = cstats[55];
        m_AttackText9.text = cstats[56];
        m_DefendText9.text = cstats[57];
        m_HealthText9.text = cstats[58];
    }

}
