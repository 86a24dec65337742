/*
 * Drives a main menu screen: it shows stored gold and cash totals, routes button clicks by object
 * name to other panels or store pages, and grants cash when the ad manager's alreadyRewarded field
 * reads 1. Panels are swapped by deactivating this menu object and activating the target, so
 * OnEnable refreshes the totals and store flags each time the menu is shown again. Progress lives
 * in PlayerPrefs, which Start seeds with the first weapon and Update polls for the BlockAds
 * preference. A static flag on SuccessMenu can send Start straight to level selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuUI : MonoBehaviour
{
    //--EXIT PANEL--
    public GameObject exit;

    //--GAME PANELS--
    public Text gold;
    public Text cash;
    public GameObject shop;
    public GameObject setting;
    public GameObject levelSelection;
    public GameObject weaponSelection;

    // Start is called before the first frame update
    void Start()
    {
        // FIND_OBJECT_OF_TYPE ||| CROSS-PROMOTION
        FindObjectOfType<CrossPromotion>().showCrossPromotion();

        // Resets time scale to normal speed on entering the menu, so the game runs at full speed
        // here whatever value was set before the menu loaded.
        Time.timeScale = 1;
   
        // WEAPONS
        if (PlayerPrefs.GetString("Weapon1", "Locked").Equals("Locked"))
        {
            // Weapon1 reads as "Locked" only when never stored, so on a first run it is unlocked
            // and selected as weapon 1; later runs skip this.
            PlayerPrefs.SetString("Weapon1", "Unlocked");
            PlayerPrefs.SetInt("WeaponId", 1);
        }

        // SUCCESS-MENU
        if (SuccessMenu.showLevelSelection == true)
        {
            // Clears the static flag first so the redirect to level selection happens once per
            // request rather than on every later menu load.
            SuccessMenu.showLevelSelection = false;
            this.gameObject.SetActive(false);
            levelSelection.SetActive(true);
        }
    }

    // OnEnable is called when the object's enabled
    void OnEnable()
    {
        // GAME REWARD
        UpdateGold(PlayerPrefs.GetInt("Gold", 0));
        UpdateCash(PlayerPrefs.GetInt("Cash", 0));

        // STORE-MENU
        shop.GetComponent<StoreMenu>().mm = true;
        // Sets mm true and the other four StoreMenu flags false, so the store opened from here
        // always starts with the same flag state.
        shop.GetComponent<StoreMenu>().em = false;
        shop.GetComponent<StoreMenu>().ls = false;
        shop.GetComponent<StoreMenu>().sm = false;
        shop.GetComponent<StoreMenu>().ws = false;
    }

    // OnDisable is called before the object goes away
    void OnDisable()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GETKEY | ESC
        if (Input.GetKey(KeyCode.Escape))
        {
            // GetKey stays true every frame Escape is held; this check makes the exit panel open
            // and the ad play only once per press.
            if (exit.activeSelf == false)
            {
                exit.SetActive(true);
                FindObjectOfType<MyAdsManager>().playAdBetweenInterfaces();
            }
        }

        // BLOCK-ADS
        if (PlayerPrefs.GetString("BlockAds", "No").Equals("Yes"))
        {
            // GameObject.Find only returns active objects, so once the BlockAds object is hidden
            // this lookup fails and the hiding stops.
            if (GameObject.Find("BlockAds"))
            {
                GameObject.Find("BlockAds").SetActive(false);
            }
        }

        // GAME REWARD
        if (FindObjectOfType<MyAdsManager>().alreadyRewarded == 1)
        {
            // The flag is reset before paying out, so each time it is set grants exactly one
            // reward.
            FindObjectOfType<MyAdsManager>().alreadyRewarded = 0;
            GetCashReward();
        }
    }

    // UPDATE GOLD
    void UpdateGold(int _gold)
    {
        gold.text = _gold.ToString();
    }

    // UPDATE CASH
    void UpdateCash(int _cash)
    {
        cash.text = _cash.ToString();
    }

    void GetCashReward()
    {
        // Adds a fixed 500 to the stored total, e.g. 1200 becomes 1700, then re-reads it to
        // refresh the label.
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 500);

        // CASH
        cash.text = PlayerPrefs.GetInt("Cash", 0).ToString();
    }

    /// <summary>
    /// Branches on the clicked object's name; any name not listed does nothing.
    /// </summary>
    public void OnClick(GameObject _gameObject)
    {
        // SWITCH
        switch (_gameObject.name)
        {
            case "Cross":
                {
                    this.gameObject.SetActive(false);
                    exit.SetActive(true);

                    // FIND_OBJECT_OF_TYPE ||| CROSS-PROMOTION
                    FindObjectOfType<CrossPromotion>().showCrossPromotion();

                    break;
                }

            case "Get":
                {
                    this.gameObject.SetActive(false);
                    shop.SetActive(true);

                    break;
                }

            case "GetReward":
                {
                    // FIND_OBJECT_OF_TYPE ||| MY-AD
                    FindObjectOfType<MyAdsManager>().playRewardedVdeo();

                    break;
                }

            case "Ad1":
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.airplanepilot.transporter.plane.car");

                    break;
                }

            case "Ad2":
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.knifehit.circle");

                    break;
                }

            case "Play":
                {
                    this.gameObject.SetActive(false);
                    levelSelection.SetActive(true);

                    // FIND_OBJECT_OF_TYPE ||| MY-AD
                    FindObjectOfType<MyAdsManager>().playAdBetweenInterfaces();

                    break;
                }

            case "More":
                {
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=Evmevex+3D+Games");

                    break;
                }

            case "Setting":
                {
                    this.gameObject.SetActive(false);
                    setting.SetActive(true);

                    break;
                }

            case "Rate":
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);

                    break;
                }

            case "Weapon":
                {
                    this.gameObject.SetActive(false);
                    weaponSelection.SetActive(true);

                    // FIND_OBJECT_OF_TYPE ||| MY-AD
                    FindObjectOfType<MyAdsManager>().playAdBetweenInterfaces();

                    break;
                }

            case "Shop":
                {
                    this.gameObject.SetActive(false);
                    shop.SetActive(true);

                    break;
                }
        }

    }

}
