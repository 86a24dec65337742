/*
 * Runs the weapon selection screen: it shows one weapon model at a time with its stat bars and
 * prices, tracks unlocks and the equipped weapon in PlayerPrefs, and lets the player buy weapons
 * with gold or cash. OnEnable restores balances, lock icons and the saved weapon, then routes
 * everything through SetWeapon. Button presses arrive through OnClick, which either switches the
 * shown weapon, starts a purchase, or swaps this panel for the main menu or shop. Update keeps the
 * cash label in sync with PlayerPrefs and pays out ad rewards flagged by MyAdsManager.
 */
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine;

public class WeaponSelection : MonoBehaviour
{
    public Transform camera;
    public GameObject mainMenu;
    public Text gold;
    public Text cash;
    public GameObject shop;

    /// <summary>
    /// Indexed 0 to 5 by SetWeapon for ids 1 to 6, so it needs at least six entries; the order must
    /// match those ids.
    /// </summary>
    public GameObject[] weapons;

    /// <summary>
    /// Each entry is a stat row whose first five children each hold a fill marker as child 0; rows
    /// 0 to 4 show bullets, fire rate, reload, magazine and headshot chance.
    /// </summary>
    public Image[] weaponDetails;

    public Text weaponGoldPrice;
    public Text weaponCashPrice;

    /// <summary>
    /// Lock icons indexed by weapon id minus one, for every id from 1 up to weapons.Length.
    /// </summary>
    public GameObject[] weaponLocks;

    public GameObject[]equippedTags;
    /// <summary>
    /// Id of the weapon currently shown, which may still be locked; the unlock methods charge for
    /// and unlock this id.
    /// </summary>
    private int weaponId = 1;

    // Use this for initialization
    void OnEnable()
    {
        // The gold and cash labels double as the balances the unlock methods parse and compare
        // against, so they are filled from PlayerPrefs first.
        UpdateGold(PlayerPrefs.GetInt("Gold", 0));
        UpdateCash(PlayerPrefs.GetInt("Cash", 0));

        weaponId = PlayerPrefs.GetInt("WeaponId", 1);

        // Only hides locks for weapons saved as "Unlocked"; nothing here turns a lock icon back
        // on.
        for(int x = 1; x <= weapons.Length; x++)
        {
            if (PlayerPrefs.GetString("Weapon" + (x), "Locked").Equals("Unlocked"))
            {
               weaponLocks[x-1].SetActive(false);
            }
        }

        // An id outside 1 to 6 matches no case, so SetWeapon is not called and no weapon model is
        // shown.
        switch(weaponId)
        {
            case 1:
                SetWeapon("SCRifle");
                break;
            case 2:
                SetWeapon("AMRifle");
                break;
            case 3:
                SetWeapon("CQ16");
                break;
            case 4:
                SetWeapon("SMG");
                break;
            case 5:
                SetWeapon("SMG3");
                break;
            case 6:
                SetWeapon("Slugger");
                break;

        }

        // Leaves ws as the only one of these StoreMenu flags set to true.
        shop.GetComponent<StoreMenu>().mm = false;
        shop.GetComponent<StoreMenu>().em = false;
        shop.GetComponent<StoreMenu>().ls = false;
        shop.GetComponent<StoreMenu>().sm = false;
        shop.GetComponent<StoreMenu>().ws = true;

    }

    void OnDisable()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so cash changed elsewhere, such as by a reward, appears without
        // reopening the panel.
        UpdateCash(PlayerPrefs.GetInt("Cash", 0));

        // A reward granted by MyAdsManager is handed out once and reset.
        if (FindObjectOfType<MyAdsManager>().alreadyRewarded == 1)
        {
            FindObjectOfType<MyAdsManager>().alreadyRewarded = 0;
            GetCashReward();
        }
    }

    void UpdateGold(int _gold)
    {
        gold.text = _gold.ToString();
    }

    void UpdateCash(int _cash)
    {
        cash.text = _cash.ToString();
    }

    void GetCashReward()
    {
        // Adds 500 to the stored cash, for example 1200 becomes 1700, then rewrites the label from
        // the stored value.
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 500);
        cash.text = PlayerPrefs.GetInt("Cash", 0).ToString();
    }

    void SetWeapon(string _weapon)
    {
        // Stats stay 0 if the name matches no case, which leaves every stat bar empty.
        int bulletQuantity = 0, fireRateSpeed = 0, reloadTime = 0, magazineSize = 0, headShotChance=0;

        // Hides every model first so only the chosen weapon stays visible.
        for (int x = 0; x < weapons.Length; x++)
        {
            weapons[x].SetActive(false);
        }
        switch (_weapon)
        {
            case "SCRifle":
                weaponId = 1;
                weapons[0].SetActive(true);
                bulletQuantity = 4;
                fireRateSpeed = 4;
                reloadTime = 3;
                magazineSize = 4;
                headShotChance = 3;
                weaponGoldPrice.text = "3500";
                weaponCashPrice.text = "35000";
                break;
            case "AMRifle":
                weaponId = 2;
                weapons[1].SetActive(true);
                bulletQuantity = 4;
                fireRateSpeed = 3;
                reloadTime = 4;
                magazineSize = 3;
                headShotChance = 3;
                weaponGoldPrice.text = "4500";
                weaponCashPrice.text = "45000";
                break;
            case "CQ16":
                weaponId = 3;
                weapons[2].SetActive(true);
                bulletQuantity = 4;
                fireRateSpeed = 4;
                reloadTime = 3;
                magazineSize = 5;
                headShotChance = 3;
                weaponGoldPrice.text = "5500";
                weaponCashPrice.text = "55000";
                break;
            case "SMG":
                weaponId = 4;
                weapons[3].SetActive(true);
                bulletQuantity = 5;
                fireRateSpeed = 4;
                reloadTime = 4;
                magazineSize = 3;
                headShotChance = 4;
                weaponGoldPrice.text = "6500";
                weaponCashPrice.text = "65000";
                break;
            case "SMG3":
                weaponId = 5;
                weapons[4].SetActive(true);
                bulletQuantity = 3;
                fireRateSpeed = 4;
                reloadTime = 4;
                magazineSize = 5;
                headShotChance = 5;
                weaponGoldPrice.text = "7500";
                weaponCashPrice.text = "75000";
                break;
            case "Slugger":
                weaponId = 6;
                weapons[5].SetActive(true);
                bulletQuantity = 5;
                fireRateSpeed = 4;
                reloadTime = 4;
                magazineSize = 5;
                headShotChance = 5;
                weaponGoldPrice.text = "8500";
                weaponCashPrice.text = "85000";
                break;
        }

        // Draws each stat as a bar of up to five markers: all five are cleared, then the first
        // number of them are lit, so SMG3 with bulletQuantity 3 lights markers 0 to 2 in row 0.
        for(int y=0; y < weaponDetails.Length; y++)
        {
            for(int z = 0; z < 5; z++)
            {
                weaponDetails[y].transform.GetChild(z).GetChild(0).gameObject.SetActive(false);
            }
            int number = 0;
            switch(y)
            {
                case 0:
                    number = bulletQuantity;
                    break;
                case 1:
                    number = fireRateSpeed;
                    break;
                case 2:
                    number = reloadTime;
                    break;
                case 3:
                    number = magazineSize;
                    break;
                case 4:
                    number = headShotChance;
                    break;
            }
            // A stat above 5 would ask for a sixth child that the clearing loop assumes is not
            // there.
            for(int p = 0; p < number; p++)
            {
                weaponDetails[y].transform.GetChild(p).GetChild(0).gameObject.SetActive(true);
            }
            
        }

        // Only an unlocked weapon becomes the saved equipped weapon; a locked one is just
        // previewed with its prices shown.
        if (PlayerPrefs.GetString("Weapon" + weaponId, "Locked").Equals("Unlocked"))
        {
            PlayerPrefs.SetInt("WeaponId", weaponId);

            // Turns on the tag for the equipped weapon and turns off every other one, so at most
            // one tag is visible.
            for (int x = 1; x <= equippedTags.Length; x++)
            {
                if (x == weaponId)
                {
                    equippedTags[weaponId-1].SetActive(true);
                }
                else
                {
                    equippedTags[x-1].SetActive(false);
                }
            }

            // Relies on each price label's parent being a direct child of this object with a
            // related element placed just before it; both are hidden together with the price
            // buttons.
            transform.GetChild(weaponGoldPrice.transform.parent.GetSiblingIndex() - 1).gameObject.SetActive(false);
            transform.GetChild(weaponCashPrice.transform.parent.GetSiblingIndex() - 1).gameObject.SetActive(false);
            weaponGoldPrice.transform.parent.gameObject.SetActive(false);
            weaponCashPrice.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // Locked weapon: the same two price buttons and the elements before them are shown so
            // the player can buy it.
            transform.GetChild(weaponGoldPrice.transform.parent.GetSiblingIndex()-1).gameObject.SetActive(true);
            transform.GetChild(weaponCashPrice.transform.parent.GetSiblingIndex()-1).gameObject.SetActive(true);
            weaponGoldPrice.transform.parent.gameObject.SetActive(true);
            weaponCashPrice.transform.parent.gameObject.SetActive(true);
        }
    }

    public void OnClick(GameObject _gameObject)
    {
        // Dispatches on the pressed object's name, so button names in the scene must match these
        // strings exactly; an unknown name does nothing.
        switch (_gameObject.name)
        {
            case "Cross":
                gameObject.SetActive(false);

                for(int x = 0; x < weapons.Length; x++)
                {
                    weapons[x].SetActive(false);
                }

                mainMenu.SetActive(true);
                break;
            // Hides the weapon models too, since they are not children of this panel, before
            // opening the shop.
            case "Get":
                gameObject.SetActive(false);
                Debug.Log("Hello");
                for (int x = 0; x < weapons.Length; x++)
                {
                    Debug.Log("Hello2");
                    weapons[x].SetActive(false);
                }
                shop.SetActive(true);
                break;
            // Only starts the video; the cash is paid later when Update sees MyAdsManager's
            // alreadyRewarded flag.
            case "GetReward":
                FindObjectOfType<MyAdsManager>().playRewardedVdeo();
                break;
            case "Ad1":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.firstgame");
                break;
            case "Ad2":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.secondgame");
                break;
            // Each weapon button shares its name with a SetWeapon case.
            case "SCRifle":
            case "AMRifle":
            case "CQ16":
            case "SMG":
            case "SMG3":
            case "Slugger":
                SetWeapon(_gameObject.name);
                break;
            case "GoldPrice":
                UnlockWithGold();
                break;
            case "CashPrice":
                UnlockWithCash();
                break;
        }
    }

    void UnlockWithGold()
    {
        // Compares the price and balance parsed back from their labels, so both labels must hold
        // plain integers.
        if (int.Parse(weaponGoldPrice.text) <= int.Parse(gold.text))
        {
            // Subtracts the price from the label and saves it, for example 5000 gold minus 3500
            // leaves 1500.
            gold.text = (int.Parse(gold.text) - int.Parse(weaponGoldPrice.text)).ToString();
            PlayerPrefs.SetInt("Gold", int.Parse(gold.text));
            PlayerPrefs.SetString("Weapon" + weaponId, "Unlocked");

            // Refreshes the lock icons so the newly bought weapon's lock disappears.
            for (int x = 1; x <= weapons.Length; x++)
            {
                if (PlayerPrefs.GetString("Weapon" + (x), "Locked").Equals("Unlocked"))
                {
                    weaponLocks[x-1].SetActive(false);
                }
            }

            // Calls SetWeapon again for the same id; now that it is unlocked, it is saved as
            // equipped and its price buttons are hidden.
            switch (weaponId)
            {
                case 1:
                    SetWeapon("SCRifle");
                    break;
                case 2:
                    SetWeapon("AMRifle");
                    break;
                case 3:
                    SetWeapon("CQ16");
                    break;
                case 4:
                    SetWeapon("SMG");
                    break;
                case 5:
                    SetWeapon("SMG3");
                    break;
                case 6:
                    SetWeapon("Slugger");
                    break;
            }
        }
        else
        {
            // Not enough gold: this panel and its models are hidden and the shop opens instead.
            gameObject.SetActive(false);
            for (int x = 0; x < weapons.Length; x++)
            {
                weapons[x].SetActive(false);
            }
            shop.SetActive(true);
        }
    }

    void UnlockWithCash()
    {
        // Same flow as UnlockWithGold but against the cash label and the "Cash" key.
        if (int.Parse(weaponCashPrice.text) <= int.Parse(cash.text))
        {
            cash.text = (int.Parse(cash.text) - int.Parse(weaponCashPrice.text)).ToString();
            PlayerPrefs.SetInt("Cash", int.Parse(cash.text));
            PlayerPrefs.SetString("Weapon" + weaponId, "Unlocked");

            for (int x = 1; x <= weapons.Length; x++)
            {
                if (PlayerPrefs.GetString("Weapon" + (x), "Locked").Equals("Unlocked"))
                {
                    weaponLocks[x-1].SetActive(false);
                }
            }

            switch (weaponId)
            {
                case 1:
                    SetWeapon("SCRifle");
                    break;
                case 2:
                    SetWeapon("AMRifle");
                    break;
                case 3:
                    SetWeapon("CQ16");
                    break;
                case 4:
                    SetWeapon("SMG");
                    break;
                case 5:
                    SetWeapon("SMG3");
                    break;
                case 6:
                    SetWeapon("Slugger");
                    break;
            }
        }
        else
        {
            // Not enough cash: the player is sent to the shop, as with gold.
            gameObject.SetActive(false);
            for (int x = 0; x < weapons.Length; x++)
            {
                weapons[x].SetActive(false);
            }
            shop.SetActive(true);
        }
    }
}
