/*
 * Runs the weapon shop screen: buttons call Shop to switch category panels, the Buy methods spend
 * the PlayerPrefs "gold" balance and save ownership flags, and the Equip methods save which weapon
 * is selected. Buying hides an entry's child 3 and shows its child 4, and equipping hides child 4
 * on the chosen owned entry while showing it on the other owned entries. The shotgun instead keeps
 * child 4 and swaps its sprite. Start calls gunsInitialization, which rebuilds these child states
 * from the same saved keys, so buying, equipping and initialization must agree on key names and
 * value meanings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{

    public GameObject PistolsPanel, RiflesPanel, ShotGunPanel, OtherPanel,NotEnoughCoinsPanel;
    public GameObject[] PistolsObjs;
    public GameObject[] RiflesObjs;
    public GameObject[] ShotGunObjs;
    public GameObject[] OthersObjs;
    public Sprite Equip, Equiped;
    // Use this for initialization
    void Start()
    {
        // Rifle slot 0 is the equipped rifle on a fresh save; a saved rifle choice is kept.
        PlayerPrefs.SetInt("rifle", PlayerPrefs.GetInt("rifle", 1));
        // Must follow the line above: on a fresh save "rifle" would otherwise read 0, and the
        // initialization would mark no rifle as equipped.
        gunsInitialization();

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Handles UI button presses by their string; each category name shows only its own panel and
    /// hides the other three, and an unmatched string does nothing.
    /// </summary>
    public void Shop(string BtnName)
    {
        
        if (BtnName == "pistolPanel")
        {
            PistolsPanel.SetActive(true);
            RiflesPanel.SetActive(false);
            ShotGunPanel.SetActive(false);
            OtherPanel.SetActive(false);

        }
        else if (BtnName == "riflePanel")
        {
            PistolsPanel.SetActive(false);
            RiflesPanel.SetActive(true);
            ShotGunPanel.SetActive(false);
            OtherPanel.SetActive(false);

        }
        else if (BtnName == "shotgunPanel")
        {
            PistolsPanel.SetActive(false);
            RiflesPanel.SetActive(false);
            ShotGunPanel.SetActive(true);
            OtherPanel.SetActive(false);


        }
        else if (BtnName == "otherPanel")
        {
            PistolsPanel.SetActive(false);
            RiflesPanel.SetActive(false);
            ShotGunPanel.SetActive(false);
            OtherPanel.SetActive(true);

        }
        else if (BtnName == "back")
        {
            // Needs a MainMenu component on this same GameObject; its map, shop and settings
            // panels are all hidden.
            gameObject.GetComponent<MainMenu>().MapPanel.SetActive(false);
            gameObject.GetComponent<MainMenu>().shopPanel.SetActive(false);
            gameObject.GetComponent<MainMenu>().SettingPanel.SetActive(false);

        }
        else if(BtnName=="close")
        {
            // Child 1 is hidden before the panel closes, so the next time a failed purchase opens
            // the panel it starts without that child; "InappBuy" below is what shows it.
            NotEnoughCoinsPanel.transform.GetChild(1).gameObject.SetActive(false);
            NotEnoughCoinsPanel.SetActive(false);
        }
        else if(BtnName=="InappBuy")
        {
            NotEnoughCoinsPanel.transform.GetChild(1).gameObject.SetActive(true);

        }
    }
    /// <summary>
    /// Pistol 0 has no price and is treated as always owned. Prices: _1 costs 50, _2 costs 100, _3
    /// costs 150 gold. With too little gold nothing changes but the not-enough-coins panel opens.
    /// </summary>
    public void PistolBuy(string name)
    {
        if (name == "_1")
        {
            // A balance equal to the price is enough: with 120 gold, buying _2 at 100 leaves 20,
            // and the balance is read again when deducting.
            if (PlayerPrefs.GetInt("gold") >= 50)
            {
                PlayerPrefs.SetInt("p_1", 1);
                // These child states are the same ones gunsInitialization restores later from the
                // p_1 key.
                PistolsObjs[1].transform.GetChild(3).gameObject.SetActive(false);
                PistolsObjs[1].transform.GetChild(4).gameObject.SetActive(true);
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 50);
            }
            else
            {
                NotEnoughCoinsPanel.SetActive(true);
            }
        }
        else if (name == "_2")
        {
            if (PlayerPrefs.GetInt("gold") >= 100)
            {
                PlayerPrefs.SetInt("p_2", 1);
                PistolsObjs[2].transform.GetChild(3).gameObject.SetActive(false);
                PistolsObjs[2].transform.GetChild(4).gameObject.SetActive(true);
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 100);
            }
            else
            {
                NotEnoughCoinsPanel.SetActive(true);
            }
        }
        else if (name == "_3")
        {
            if (PlayerPrefs.GetInt("gold") >= 150)
            {
                PlayerPrefs.SetInt("p_3", 1);
                PistolsObjs[3].transform.GetChild(3).gameObject.SetActive(false);
                PistolsObjs[3].transform.GetChild(4).gameObject.SetActive(true);
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 150);
            }
            else
            {
                NotEnoughCoinsPanel.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same pattern as PistolBuy with keys r_0 to r_2 and prices 200, 300 and 400 gold; rifle _0 is
    /// charged here although gunsInitialization treats a never-saved r_0 as owned.
    /// </summary>
    public void RifleBuy(string name)
    {
        if (name == "_0")
        {
            if (PlayerPrefs.GetInt("gold") >= 200)
            {
                PlayerPrefs.SetInt("r_0", 1);
                RiflesObjs[0].transform.GetChild(3).gameObject.SetActive(false);
                RiflesObjs[0].transform.GetChild(4).gameObject.SetActive(true);
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 200);
            }
            else
            {
                NotEnoughCoinsPanel.SetActive(true);
            }
        }
        else if (name == "_1")
        {
            if (PlayerPrefs.GetInt("gold") >= 300)
            {
                PlayerPrefs.SetInt("r_1", 1);
                RiflesObjs[1].transform.GetChild(3).gameObject.SetActive(false);
                RiflesObjs[1].transform.GetChild(4).gameObject.SetActive(true);
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 300);
            }
            else
            {
                NotEnoughCoinsPanel.SetActive(true);
            }
        }
        else if (name == "_2")
        {
            if (PlayerPrefs.GetInt("gold") >= 400)
            {
                PlayerPrefs.SetInt("r_2", 1);
                RiflesObjs[2].transform.GetChild(3).gameObject.SetActive(false);
                RiflesObjs[2].transform.GetChild(4).gameObject.SetActive(true);
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 400);
            }
            else
            {
                NotEnoughCoinsPanel.SetActive(true);
            }
        }


    }
    /// <summary>
    /// Only shotgun _0 can be bought, for 500 gold, recorded under s_0; any other name is ignored.
    /// </summary>
    public void ShotGunBuy(string name)
    {
        if (name == "_0")
        {
            if (PlayerPrefs.GetInt("gold") >= 500)
            {
                PlayerPrefs.SetInt("s_0", 1);
                ShotGunObjs[0].transform.GetChild(3).gameObject.SetActive(false);
                ShotGunObjs[0].transform.GetChild(4).gameObject.SetActive(true);
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 500);
            }
            else
            {
                NotEnoughCoinsPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Saves the chosen pistol as its 0-based index in "pistol", then resets the entries: every
    /// entry whose child 3 is hidden, meaning owned, gets child 4 shown, and the chosen entry's
    /// child 4 is hidden to mark it equipped.
    /// </summary>
    public void PistolEquip(string name)
    {

        if (name == "_0")
        {
            PlayerPrefs.SetInt("pistol", 0);
            foreach (GameObject Obj in PistolsObjs)
            {
                // Entries still showing child 3 are unowned and keep child 4 hidden.
                if (!Obj.transform.GetChild(3).gameObject.activeSelf)
                {
                    Obj.transform.GetChild(4).gameObject.SetActive(true);

                }
            }
            // Must run after the loop, which would otherwise have shown this entry's child 4
            // again.
            PistolsObjs[0].transform.GetChild(4).gameObject.SetActive(false);

        }
        else if (name == "_1")
        {
            PlayerPrefs.SetInt("pistol", 1);
            foreach (GameObject Obj in PistolsObjs)
            {
                if (!Obj.transform.GetChild(3).gameObject.activeSelf)
                {
                    Obj.transform.GetChild(4).gameObject.SetActive(true);

                }
            }
            PistolsObjs[1].transform.GetChild(4).gameObject.SetActive(false);

        }

        else if (name == "_2")
        {
            PlayerPrefs.SetInt("pistol", 2);
            foreach (GameObject Obj in PistolsObjs)
            {
                if (!Obj.transform.GetChild(3).gameObject.activeSelf)
                {
                    Obj.transform.GetChild(4).gameObject.SetActive(true);

                }
            }
            PistolsObjs[2].transform.GetChild(4).gameObject.SetActive(false);

        }
        else if (name == "_3")
        {
            PlayerPrefs.SetInt("pistol", 3);
            foreach (GameObject Obj in PistolsObjs)
            {
                if (!Obj.transform.GetChild(3).gameObject.activeSelf)
                {
                    Obj.transform.GetChild(4).gameObject.SetActive(true);

                }
            }
            PistolsObjs[3].transform.GetChild(4).gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Same reset as PistolEquip, but "rifle" stores the slot plus one: _0 saves 1, _1 saves 2, _2
    /// saves 3, matching the minus one in gunsInitialization.
    /// </summary>
    public void RiflesEquip(string name)
    {

        if (name == "_0")
        {
            PlayerPrefs.SetInt("rifle", 1);
            foreach (GameObject Obj in RiflesObjs)
            {
                if (!Obj.transform.GetChild(3).gameObject.activeSelf)
                {
                    Obj.transform.GetChild(4).gameObject.SetActive(true);

                }
            }
            RiflesObjs[0].transform.GetChild(4).gameObject.SetActive(false);

        }
        else if (name == "_1")
        {
            PlayerPrefs.SetInt("rifle", 2);
            foreach (GameObject Obj in RiflesObjs)
            {
                if (!Obj.transform.GetChild(3).gameObject.activeSelf)
                {
                    Obj.transform.GetChild(4).gameObject.SetActive(true);


                }
            }
            RiflesObjs[1].transform.GetChild(4).gameObject.SetActive(false);

        }
        else if (name == "_2")
        {
            PlayerPrefs.SetInt("rifle", 3);
            foreach (GameObject Obj in RiflesObjs)
            {
                if (!Obj.transform.GetChild(3).gameObject.activeSelf)
                {
                    Obj.transform.GetChild(4).gameObject.SetActive(true);

                }
            }
            RiflesObjs[2].transform.GetChild(4).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Toggles rather than selects: the sprite currently on child 4 decides the new state, so a
    /// press while it shows Equip saves "shotgun" as 1 and switches to Equiped, and the next press
    /// saves 0 and switches back. The comparison is against the Equip field, so both sprite fields
    /// must be assigned.
    /// </summary>
    public void ShotGunEquip(string name)
    {
        if (name == "_0")
        {
            if (ShotGunObjs[0].transform.GetChild(4).GetComponent<Image>().sprite == Equip)
            {
                PlayerPrefs.SetInt("shotgun", 1);
                ShotGunObjs[0].transform.GetChild(4).GetComponent<Image>().sprite = Equiped;
            }
            else
            {
                PlayerPrefs.SetInt("shotgun", 0);
                ShotGunObjs[0].transform.GetChild(4).GetComponent<Image>().sprite = Equip;

            }
        }
    }


    //for initialization of all the guns!
    public void gunsInitialization()
    {
        // For each buyable weapon a saved 1 hides child 3 and shows child 4; any other value,
        // including a missing key read as 0, shows child 3 and hides child 4. Pistol 0 has no key
        // here, so its children keep their scene state.
        if (PlayerPrefs.GetInt("p_1") == 1)
        {
            PistolsObjs[1].transform.GetChild(3).gameObject.SetActive(false);
            PistolsObjs[1].transform.GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            PistolsObjs[1].transform.GetChild(3).gameObject.SetActive(true);
            PistolsObjs[1].transform.GetChild(4).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("p_2") == 1)
        {
            PistolsObjs[2].transform.GetChild(3).gameObject.SetActive(false);
            PistolsObjs[2].transform.GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            PistolsObjs[2].transform.GetChild(3).gameObject.SetActive(true);
            PistolsObjs[2].transform.GetChild(4).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("p_3") == 1)
        {
            PistolsObjs[3].transform.GetChild(3).gameObject.SetActive(false);
            PistolsObjs[3].transform.GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            PistolsObjs[3].transform.GetChild(3).gameObject.SetActive(true);
            PistolsObjs[3].transform.GetChild(4).gameObject.SetActive(false);
        }

        // The default of 1 makes rifle 0 count as owned when r_0 was never saved, matching the
        // fresh-save rifle value written in Start.
        if (PlayerPrefs.GetInt("r_0" ,1) == 1)
        {
            RiflesObjs[0].transform.GetChild(3).gameObject.SetActive(false);
            RiflesObjs[0].transform.GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            RiflesObjs[0].transform.GetChild(3).gameObject.SetActive(true);
            RiflesObjs[0].transform.GetChild(4).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("r_1") == 1)
        {
            RiflesObjs[1].transform.GetChild(3).gameObject.SetActive(false);
            RiflesObjs[1].transform.GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            RiflesObjs[1].transform.GetChild(3).gameObject.SetActive(true);
            RiflesObjs[1].transform.GetChild(4).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("r_2") == 1)
        {
            RiflesObjs[2].transform.GetChild(3).gameObject.SetActive(false);
            RiflesObjs[2].transform.GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            RiflesObjs[2].transform.GetChild(3).gameObject.SetActive(true);
            RiflesObjs[2].transform.GetChild(4).gameObject.SetActive(false);
        }


        if (PlayerPrefs.GetInt("s_0") == 1)
        {
            ShotGunObjs[0].transform.GetChild(3).gameObject.SetActive(false);
            ShotGunObjs[0].transform.GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            ShotGunObjs[0].transform.GetChild(3).gameObject.SetActive(true);
            ShotGunObjs[0].transform.GetChild(4).gameObject.SetActive(false);
        }

        // Activates every pistol entry, then hides child 4 of the saved pistol; a missing "pistol"
        // key reads 0, so pistol 0 is marked equipped on a fresh save.
        foreach (GameObject pistol in PistolsObjs)
        {
            pistol.SetActive(true);
        }
        PistolsObjs[PlayerPrefs.GetInt("pistol")].transform.GetChild(4).gameObject.SetActive(false);

        foreach (GameObject rifle in RiflesObjs)
        {
            rifle.SetActive(true);
        }

        // A saved value n marks slot n - 1 as equipped, so 2 hides child 4 of RiflesObjs[1]; 0
        // marks no rifle.
        if (PlayerPrefs.GetInt("rifle") > 0)
        {
            RiflesObjs[PlayerPrefs.GetInt("rifle") - 1].transform.GetChild(4).gameObject.SetActive(false);
        }

        // Only the sprite shows the shotgun choice, as in ShotGunEquip: a saved 1 shows Equiped
        // and any other value Equip.
        if (PlayerPrefs.GetInt("shotgun") == 1)
        {
            ShotGunObjs[0].transform.GetChild(4).GetComponent<Image>().sprite = Equiped;
        }
        else
        {
            ShotGunObjs[0].transform.GetChild(4).GetComponent<Image>().sprite = Equip;

        }

      
    }
}
