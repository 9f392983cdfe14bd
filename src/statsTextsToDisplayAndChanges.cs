/*
 * Holds the player's level, money, health, attack, defence and fight count in a singleton and
 * shows them on UI labels. Start keeps the first instance alive across scene loads and destroys
 * later copies; callers can reach the kept one through the static _Instance. UpgradePlayerStats
 * grants a level every third fight. The buy methods spend money on fixed-price swords and shields,
 * and each successful change refreshes the labels through display().
 */
using UnityEngine;
using UnityEngine.UI;
public class statsTextsToDisplayAndChanges : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to run Start; it stays valid across scene loads because that
    /// object is marked DontDestroyOnLoad.
    /// </summary>
    public static statsTextsToDisplayAndChanges _Instance;
    private buyWeapons bw;
    public Text m_LevelText;
    public Text m_AttackText;
    public Text m_DefendText;
    public Text m_MoneyText;
    public Text m_HealthText;
    public Text m_NameText;
    public int level ;
    public int money ;
    public int health;
    public int attack ;
    public int def ;
    public int xp;

   

    
   
    string url = "http://stats-server.example/display.php";
    private string answer;
    private GameObject _Manager;
    /// <summary>
    /// Default prices; as public fields, any values set in the Inspector replace these. Tiers 4 to
    /// 6 also require level 5, and shields default to 200 each.
    /// </summary>
    public int sword1=200;
    public int sword2 = 300;
    public int sword3 = 400;
    public int sword4 = 600;
    public int sword5 = 750;
    public int sword6 = 900;
    public int shield1 = 200;
    public int shield2 = 200;
    public int shield3 = 200;
    public int shield4 = 200;
    public int shield5 = 200;
    public int shield6 = 200;


    public void Start()
    {
       
        if (_Instance == null)
        {

            _Instance = this;
            DontDestroyOnLoad(this.gameObject);
        _Manager = GameObject.Find("playerStats");
        }
        else if (_Instance != this)
        {
            // Destroy is deferred to the end of the frame, so the display() call below still runs
            // on the duplicate's own labels.
            Destroy(this.gameObject);
        }
        display();
     
    }

    /// <summary>
    /// Every call counts one fight, and every third one gives the player a level, 200 money and 100
    /// health. Example: xp going from 5 to 6 gives 6 % 3 == 0, so the level goes up. It returns
    /// true on both paths, and the labels are refreshed only on a level-up.
    /// </summary>
    public bool UpgradePlayerStats(int upg)
    {
        xp++;
        if (xp % 3 == 0)
        {
            level ++;
            money += 200;
            health += 100;
            display();
        }
        else
        {
            Debug.Log("Fight More!");
        }
        return true;
    }

    /// <summary>
    /// Checks money against the sword1 price; on success it deducts that price and adds 5 attack,
    /// otherwise nothing changes and false is returned. The other sword and shield methods follow
    /// the same pattern with their own price field and bonus.
    /// </summary>
    public bool CanAffordFirst(int price)
    {
        if (money >= sword1)
        { Debug.Log("YOU BOUGHTT IT");
            money-= sword1;
            attack += 5;
            display();
            return true;
           
        }
        Debug.Log("NOPE");
        return false;

    }

    public bool CanAffordSecond(int price)
    {
        if (money >= sword2)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= sword2;
            attack += 7;
            display();
            return true;
        }
        Debug.Log("NOPE");
        return false;

    }

    public bool CanAffordThird(int price)
    {
        if (money >= sword3)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= sword3;
            attack += 10;
            display();
            return true;
        }
        Debug.Log("NOPE");
        return false;

    }

    public bool CanAffordFourth(int price)
    {
        // Example: at level 5 with 650 money this leaves 50 money and adds 15 attack; at level 4
        // it fails however much money there is.
        if (level >= 5 && money >= sword4)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= sword4;
            attack += 15;
            display();

            return true;
        }
        Debug.Log("NOPE");
        return false;

    }

    public bool CanAffordFifth(int price)
    {
        if (level >= 5 && money >= sword5)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= sword5;
            attack += 18;
            display();
            return true;
        }
        Debug.Log("NOPE");
        return false;

    }
    public bool CanAffordSixth(int price)
    {
        if (level >= 5 && money >= sword6)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= sword6;
            attack += 20;
            display();
            return true;
        }
        Debug.Log("NOPE");
        return false;

    }

    /// <summary>
    /// Shields raise def instead of attack, with bonuses of 5, 7, 10, 15, 18 and 20 across the six
    /// tiers.
    /// </summary>
    public bool CanAffordShieldFirst(int price)
    {
        if (money >= shield1)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= shield1;
            def += 5;
            display();
            return true;

        }
        Debug.Log("NOPE");
        return false;

    }

    public bool CanAffordShieldSecond(int price)
    {
        if (money >= shield2)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= shield2;
            def += 7;
            display();
            return true;
        }
        Debug.Log("NOPE");
        return false;

    }

    public bool CanAffordShieldThird(int price)
    {
        if (money >= shield3)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= shield3;
            def += 10;
            display();
            return true;
        }
        Debug.Log("NOPE");
        return false;

    }

    public bool CanAffordShieldFourth(int price)
    {
        if (level >= 5 && money >= shield4)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= shield4;
            def += 15;
            display();

            return true;
        }
        Debug.Log("NOPE");
        return false;

    }

    public bool CanAffordShieldFifth(int price)
    {
        if (level >= 5 && money >= shield5)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= shield5;
            def += 18;
            display();
            return true;
        }
        Debug.Log("NOPE");
        return false;

    }
    public bool CanAffordShieldSixth(int price)
    {
        if (level >= 5 && money >= shield6)
        {
            Debug.Log("YOU BOUGHTT IT");
            money -= shield6;
            def += 20;
            display();
            return true;
        }
        Debug.Log("NOPE");
        return false;

    }



    /// <summary>
    /// Writes the five numeric values into their labels; it has to run after each change for the
    /// screen to match the fields.
    /// </summary>
    public void display()

    {
        m_LevelText.text = level.ToString();
        m_AttackText.text = attack.ToString();
        m_DefendText.text = def.ToString();
        m_MoneyText.text = money.ToString();
        m_HealthText.text = health.ToString();
    }
}
