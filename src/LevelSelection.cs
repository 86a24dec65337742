/*
 * Drives the mission-select panel. On enable it reads gold, cash and the star total from
 * PlayerPrefs, then opens the page of the highest unlocked mission, selects that mission and marks
 * its earned stars. Picking a mission through OnClick or OnLevel calls SetLevelTerms, which fills
 * the reward, objective and three star-condition labels and stores the same numbers in static
 * fields. SetLevelTerms also starts TypeText, which reveals the objective one character at a time.
 * The arrowIndex field ties together the page shown by SetDefaultLevel, the Left and Right buttons
 * and the arrow visibility that Update sets. Cash earned through MyAdsManager is polled each frame
 * in Update and paid out by GetCashReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Shown again when the Cross button closes this panel.
    /// </summary>
    public GameObject mainMenu;
    /// <summary>
    /// Gold and cash labels are refreshed from the Gold and Cash PlayerPrefs keys in OnEnable. The
    /// cash label is also refreshed after a rewarded ad.
    /// </summary>
    public Text gold;
    public Text cash;
    /// <summary>
    /// Store panel. OnEnable sets flags on its StoreMenu, and the Get button opens it in place of
    /// this panel.
    /// </summary>
    public GameObject shop;
    /// <summary>
    /// Shows the earned star total over 90, which is three stars for each of the 30 missions summed
    /// in OnEnable.
    /// </summary>
    public Text stars;
    /// <summary>
    /// One transform per page of mission buttons, indexed by arrowIndex - 1, so at least six are
    /// needed. Each child is a button whose name parses as its mission number. While its child 0 is
    /// active the mission cannot be chosen for play. Child 1 is the selection highlight, and
    /// children from index 2 onward take the star sprites.
    /// </summary>
    public Transform[] levelSets;
    /// <summary>
    /// Both arrows are shown or hidden every frame in Update from arrowIndex.
    /// </summary>
    public GameObject leftArrow;
    public GameObject rightArrow;
    public Text levelNumber;
    public Text goldReward;
    public Text cashReward;
    /// <summary>
    /// Plays the typing clip once for each character that TypeText adds.
    /// </summary>
    public AudioSource audioSource;
    public AudioClip audioClip;

    /// <summary>
    /// Full objective for the selected mission. TypeText copies it into levelObjective one
    /// character per tick, using the label's length as its progress marker.
    /// </summary>
    private string objectiveText;
    public Text levelObjective;
    public Text star1Condition;
    public Text star2Condition;
    public Text star3Condition;
    /// <summary>
    /// These values describe the selected mission. Each SetLevelTerms call overwrites them, and
    /// being static they keep their values after this panel closes. The star 2 and star 3 values
    /// match the headshot and time figures written into the condition labels.
    /// </summary>
    public static int missionGoldReward;
    public static int missionCashReward;
    public static int missionStar1Condition;
    public static int missionStar2Condition;
    public static int missionStar3Condition;
    /// <summary>
    /// Enabled only when an unlocked mission is selected, by SetDefaultLevel or OnLevel. OnLevel
    /// disables it again when a locked mission is clicked.
    /// </summary>
    public Button play;
    /// <summary>
    /// Shown by the Play button in place of this panel.
    /// </summary>
    public GameObject loading;
    /// <summary>
    /// One-based number of the page on screen, kept between 1 and 6 by SetDefaultLevel and by the
    /// Left and Right buttons.
    /// </summary>
    int arrowIndex = 1;

    /// <summary>
    /// Runs each time the panel is activated, so any value changed on another screen is re-read
    /// here.
    /// </summary>
    void OnEnable()
    {
        // InvokeRepeating and the Animation component both run on scaled time. If the panel opened
        // while timeScale was 0, the objective would not type and the pages would not slide.
        Time.timeScale = 1;
        UpdateGold(PlayerPrefs.GetInt("Gold", 0));
        UpdateCash(PlayerPrefs.GetInt("Cash", 0));
        // The total is rebuilt by parsing the number before the slash and adding each mission's
        // saved stars. For example, Stars1 = 3 and Stars2 = 2 give "3/90" and then "5/90". Missing
        // keys count as 0.
        stars.text = "0/90";
        for (int i = 1; i <= 30; i++)
            stars.text = int.Parse(stars.text.Substring(0, stars.text.IndexOf('/'))) + PlayerPrefs.GetInt("Stars" + i, 0) + "/90";
        // Only the first argument decides the selection, because SetDefaultLevel replaces its
        // second argument with it.
        SetDefaultLevel(PlayerPrefs.GetInt("UnlockedLevels", 1), PlayerPrefs.GetInt("LevelId", 1));
        // Sets the store's ls flag and clears the other four each time this panel opens, before
        // the store can be reached through Get.
        shop.GetComponent<StoreMenu>().mm = false;
        shop.GetComponent<StoreMenu>().em = false;
        shop.GetComponent<StoreMenu>().ls = true;
        shop.GetComponent<StoreMenu>().sm = false;
        shop.GetComponent<StoreMenu>().ws = false;
    }
    void OnDisable()
    {
    }
    /// <summary>
    /// Every frame this keeps the arrows in step with arrowIndex and collects any ad reward.
    /// </summary>
    void Update()
    {
        // There is no left arrow on page 1 and no right arrow on page 6. The activeSelf checks
        // mean SetActive is only called when the state actually changes.
        if (arrowIndex.Equals(1))
        {
            if (leftArrow.activeSelf)
                leftArrow.SetActive(false);
        }
        else
        {
            if (!leftArrow.activeSelf)
                leftArrow.SetActive(true);
        }
        if (arrowIndex.Equals(6))
        {
            if (rightArrow.activeSelf)
                rightArrow.SetActive(false);
        }
        else
        {
            if (!rightArrow.activeSelf)
                rightArrow.SetActive(true);
        }
        // A reward granted by MyAdsManager is handed out once and reset.
        if (FindObjectOfType<MyAdsManager>().alreadyRewarded == 1)
        {
            FindObjectOfType<MyAdsManager>().alreadyRewarded = 0;
            // Each reward flagged by the ad manager adds 500 cash.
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
    /// <summary>
    /// Adds 500 to the saved Cash value and then shows the value read back from PlayerPrefs; gold
    /// is left unchanged. For example, a saved 1200 becomes 1700.
    /// </summary>
    void GetCashReward()
    {
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 500);
        cash.text = PlayerPrefs.GetInt("Cash", 0).ToString();
    }
    /// <summary>
    /// Opens the page holding the highest unlocked mission, unlocks the buttons before it, paints
    /// earned stars and selects that mission.
    /// </summary>
    void SetDefaultLevel(int _unlockedLevels, int _levelId)
    {
        _levelId = _unlockedLevels;
        // Maps missions 1–5 to page 1, 6–10 to page 2, and so on up to 26–30 on page 6. For
        // example, 12 gives page 3. A value outside 1–30 leaves arrowIndex as it was.
        switch (_levelId)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                arrowIndex = 1;
                break;
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                arrowIndex = 2;
                break;
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                arrowIndex = 3;
                break;
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                arrowIndex = 4;
                break;
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                arrowIndex = 5;
                break;
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
                arrowIndex = 6;
                break;
        }
        // Walks every page up to and including the selected one. On each button it hides child 0
        // so the mission reads as unlocked, and it gives star images the gold sprite for the count
        // saved under "Stars" plus the button name.
        for (int i = 0; i < arrowIndex; i++)
        {
            // The same "Stars" plus number key is summed in OnEnable, so a button's name must
            // equal its mission number for both to agree.
            for (int j = 0; j < levelSets[i].childCount; j++)
            {
                levelSets[i].GetChild(j).GetChild(0).gameObject.SetActive(false);
                // Star k goes to child k + 1, so with 2 saved stars children 2 and 3 get the gold
                // sprite. The sprite is loaded from Resources once per star.
                for (int k = 1; k <= PlayerPrefs.GetInt("Stars" + levelSets[i].GetChild(j).name, 0); k++)
                    levelSets[i].GetChild(j).GetChild(k + 1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/GameMenu/GoldStar");
                // Button names must parse as integers here. When the selected mission's button is
                // reached it is highlighted, its terms are loaded, LevelId is saved and Play is
                // enabled. The break ends only the inner loop, so buttons after it on that page
                // keep their child 0 state.
                if (_levelId.Equals(int.Parse(levelSets[i].GetChild(j).name)))
                {
                    levelSets[i].GetChild(j).GetChild(1).gameObject.SetActive(true);
                    SetLevelTerms(_levelId);
                    PlayerPrefs.SetInt("LevelId", _levelId);
                    play.interactable = true;
                    break;
                }
            }
        }
        // Plays the slide-in animation on the selected page only; pages before it are not animated
        // here.
        levelSets[arrowIndex - 1].GetComponent<Animation>().Play("MoveLeft1");
    }
    /// <summary>
    /// Fills the mission card for ids 1 to 30 and copies rewards and conditions into the static
    /// fields; any other id changes nothing. Every case follows the same order: clear the objective
    /// label, set objectiveText, restart typing, then set the star texts and the statics.
    /// </summary>
    void SetLevelTerms(int _levelId)
    {
        switch (_levelId)
        {
            case 1:
                levelNumber.text = "MISSION 1";
                goldReward.text = "+100";
                cashReward.text = "+1000";
                // The label is emptied before typing starts, because TypeText indexes
                // objectiveText by the label's current length.
                levelObjective.text = string.Empty;
                objectiveText = "SOLDIER! GET YOURSELF READY AND FIGHT FOR YOUR NATION.";
                // Cancelling first keeps a single TypeText schedule. With two schedules running,
                // each tick would add two characters and play the clip twice.
                CancelInvoke("TypeText");
                // Starts at once and repeats every 0.1 s of scaled time until TypeText cancels
                // itself.
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL TARGETS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 1";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 20S";
                // The labels hold their own copies of these figures, so changing a reward or
                // condition means editing both. Here that is +100 and 100, and headshots ≥ 1 and
                // 1.
                missionGoldReward = 100;
                missionCashReward = 1000;
                // This value rises from 2 here to 15 in mission 30, and unlike the other two
                // conditions no label shows it.
                missionStar1Condition = 2;
                missionStar2Condition = 1;
                missionStar3Condition = 20;
                break;
            case 2:
                levelNumber.text = "MISSION 2";
                goldReward.text = "+150";
                cashReward.text = "+1500";
                levelObjective.text = string.Empty;
                objectiveText = "CLEAR YOUR AREA BY KILLING ALL THE TERRORISTS ON YOUR WAY.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL ENEMIES.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 1";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 25S";
                missionGoldReward = 150;
                missionCashReward = 1500;
                missionStar1Condition = 3;
                missionStar2Condition = 1;
                missionStar3Condition = 25;
                break;
            case 3:
                levelNumber.text = "MISSION 3";
                goldReward.text = "+150";
                cashReward.text = "+1500";
                levelObjective.text = string.Empty;
                objectiveText = "FIGHT FOR THE SECURITY OF YOUR CITY AND MAKE YOUR PEOPLE SAFE.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL TERRORISTS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 2";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 30S";
                missionGoldReward = 150;
                missionCashReward = 1500;
                missionStar1Condition = 3;
                missionStar2Condition = 2;
                missionStar3Condition = 30;
                break;
            case 4:
                levelNumber.text = "MISSION 4";
                goldReward.text = "+150";
                cashReward.text = "+1500";
                levelObjective.text = string.Empty;
                objectiveText = "THEY WANT TO DESTROY YOUR PEACE, TEACH THEM LESSON WITH BULLETS.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL THREATS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 2";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 35S";
                missionGoldReward = 150;
                missionCashReward = 1500;
                missionStar1Condition = 3;
                missionStar2Condition = 2;
                missionStar3Condition = 35;
                break;
            case 5:
                levelNumber.text = "MISSION 5";
                goldReward.text = "+200";
                cashReward.text = "+2000";
                levelObjective.text = string.Empty;
                objectiveText = "DON'T LET THEM GO OUT OF YOUR SIGHT, CATCH AND PARCEL THEM TO HELL.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL HOSTILE THREATS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 2";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 35S";
                missionGoldReward = 200;
                missionCashReward = 2000;
                missionStar1Condition = 4;
                missionStar2Condition = 2;
                missionStar3Condition = 35;
                break;
            case 6:
                levelNumber.text = "MISSION 6";
                goldReward.text = "+200";
                cashReward.text = "+2000";
                levelObjective.text = string.Empty;
                objectiveText = "YOUR PEOPLE ARE LOOKING FOR A FEARLESS HERO. FIGHT FOR THEM.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL TERRORISTS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 2";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 35S";
                missionGoldReward = 200;
                missionCashReward = 2000;
                missionStar1Condition = 4;
                missionStar2Condition = 2;
                missionStar3Condition = 35;
                break;
            case 7:
                levelNumber.text = "MISSION 7";
                goldReward.text = "+200";
                cashReward.text = "+2000";
                levelObjective.text = string.Empty;
                objectiveText = "DESTROY ALL DEADLY TERRORISTS AND SHOW THEM YOUR GUN POWER.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL ENEMY SOLDIERS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 3";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 40S";
                missionGoldReward = 200;
                missionCashReward = 2000;
                missionStar1Condition = 4;
                missionStar2Condition = 3;
                missionStar3Condition = 40;
                break;
            case 8:
                levelNumber.text = "MISSION 8";
                goldReward.text = "+250";
                cashReward.text = "+2500";
                levelObjective.text = string.Empty;
                objectiveText = "FIGHT LIKE A SPECIAL FORCES HERO AND MAKE YOUR NATION PROUD.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "KILL ALL TERRORIST MEMBERS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 3";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 40S";
                missionGoldReward = 250;
                missionCashReward = 2500;
                missionStar1Condition = 5;
                missionStar2Condition = 3;
                missionStar3Condition = 40;
                break;
            case 9:
                levelNumber.text = "MISSION 9";
                goldReward.text = "+250";
                cashReward.text = "+2500";
                levelObjective.text = string.Empty;
                objectiveText = "THEY ARE BACK WITH EXTRA FORCE, IT'S TIME TO SHOW YOUR STRENGTH.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "KILL ALL TERRORIST FORCES.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 4";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 40S";
                missionGoldReward = 250;
                missionCashReward = 2500;
                missionStar1Condition = 5;
                missionStar2Condition = 4;
                missionStar3Condition = 40;
                break;
            case 10:
                levelNumber.text = "MISSION 10";
                goldReward.text = "+300";
                cashReward.text = "+3000";
                levelObjective.text = string.Empty;
                objectiveText = "IT'S A WAR OF GUN VS GUN, PROVE YOURSELF A BRAVE GUNFIGHTER.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "DESTROY ALL ENEMY SOLDIERS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 4";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 40S";
                missionGoldReward = 300;
                missionCashReward = 3000;
                missionStar1Condition = 6;
                missionStar2Condition = 4;
                missionStar3Condition = 40;
                break;
            case 11:
                levelNumber.text = "MISSION 11";
                goldReward.text = "+300";
                cashReward.text = "+3000";
                levelObjective.text = string.Empty;
                objectiveText = "SHOW YOUR GUN SKILLS AND UNLIMITED COMBAT POWER AGAINST THESE MONSTERS.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "DESTROY ALL THREATS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 5";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 45S";
                missionGoldReward = 300;
                missionCashReward = 3000;
                missionStar1Condition = 6;
                missionStar2Condition = 5;
                missionStar3Condition = 45;
                break;
            case 12:
                levelNumber.text = "MISSION 12";
                goldReward.text = "+350";
                cashReward.text = "+3500";
                levelObjective.text = string.Empty;
                objectiveText = "DON'T LET THEM RUIN YOUR COUNTRY, FIGHT TILL YOUR LAST BREATH.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "DESTROY ALL ENEMIES.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 5";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 45S";
                missionGoldReward = 350;
                missionCashReward = 3500;
                missionStar1Condition = 7;
                missionStar2Condition = 5;
                missionStar3Condition = 45;
                break;
            case 13:
                levelNumber.text = "MISSION 13";
                goldReward.text = "+350";
                cashReward.text = "+3500";
                levelObjective.text = string.Empty;
                objectiveText = "JOIN SPECIAL FORCES SQUAD AND BEAT THESE BEASTS.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL BAD GUYS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 5";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 50S";
                missionGoldReward = 350;
                missionCashReward = 3500;
                missionStar1Condition = 7;
                missionStar2Condition = 5;
                missionStar3Condition = 50;
                break;
            case 14:
                levelNumber.text = "MISSION 14";
                goldReward.text = "+400";
                cashReward.text = "+4000";
                levelObjective.text = string.Empty;
                objectiveText = "RESTORE YOUR COUNTRY'S PEACE BY CLEARING IT FROM TERRORISTS.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "DESTROY ALL HOSTILE THREATS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 6";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 50S";
                missionGoldReward = 400;
                missionCashReward = 4000;
                missionStar1Condition = 8;
                missionStar2Condition = 6;
                missionStar3Condition = 50;
                break;
            case 15:
                levelNumber.text = "MISSION 15";
                goldReward.text = "+400";
                cashReward.text = "+4000";
                levelObjective.text = string.Empty;
                objectiveText = "NO TIME TO STAY IDLE! JUST SHOOT, KILL & DESTROY.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "DESTROY ALL TARGETS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 7";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 50S";
                missionGoldReward = 400;
                missionCashReward = 4000;
                missionStar1Condition = 8;
                missionStar2Condition = 7;
                missionStar3Condition = 50;
                break;
            case 16:
                levelNumber.text = "MISSION 16";
                goldReward.text = "+450";
                cashReward.text = "+4500";
                levelObjective.text = string.Empty;
                objectiveText = "IT'S ALL ABOUT SHOOTING STRATEGY AND SKILLS, DON'T LET YOURSELF LOSE.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "KILL ALL TARGETS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 7";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 50S";
                missionGoldReward = 450;
                missionCashReward = 4500;
                missionStar1Condition = 9;
                missionStar2Condition = 7;
                missionStar3Condition = 50;
                break;
            case 17:
                levelNumber.text = "MISSION 17";
                goldReward.text = "+450";
                cashReward.text = "+4500";
                levelObjective.text = string.Empty;
                objectiveText = "RAISE YOUR COURAGE AND BE A BATTLEFIELD COMMANDO WARRIOR.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL TARGETS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 8";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 50S";
                missionGoldReward = 450;
                missionCashReward = 4500;
                missionStar1Condition = 9;
                missionStar2Condition = 8;
                missionStar3Condition = 50;
                break;
            case 18:
                levelNumber.text = "MISSION 18";
                goldReward.text = "+500";
                cashReward.text = "+5000";
                levelObjective.text = string.Empty;
                objectiveText = "GET YOUR HANDS DIRTY WITH THEIR BLOOD AND PROTECT YOUR PEOPLE.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "KILL ALL ENEMIES.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 8";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 50S";
                missionGoldReward = 500;
                missionCashReward = 5000;
                missionStar1Condition = 10;
                missionStar2Condition = 8;
                missionStar3Condition = 50;
                break;
            case 19:
                levelNumber.text = "MISSION 19";
                goldReward.text = "+500";
                cashReward.text = "+5000";
                levelObjective.text = string.Empty;
                objectiveText = "YOU ARE THE ONLY HOPE OF YOUR NATION, DON'T BREAK THEIR TRUST.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "ELIMINATE ALL THREATS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 9";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 50S";
                missionGoldReward = 500;
                missionCashReward = 5000;
                missionStar1Condition = 10;
                missionStar2Condition = 9;
                missionStar3Condition = 50;
                break;
            case 20:
                levelNumber.text = "MISSION 20";
                goldReward.text = "+500";
                cashReward.text = "+5000";
                levelObjective.text = string.Empty;
                objectiveText = "STRIKE BACK WITH UNLIMITED POWER AND CRUSH THEM ALL WITH SNIPER RIFLES.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "DESTROY ALL TARGETS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 9";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 55S";
                missionGoldReward = 500;
                missionCashReward = 5000;
                missionStar1Condition = 10;
                missionStar2Condition = 9;
                missionStar3Condition = 55;
                break;
            case 21:
                levelNumber.text = "MISSION 21";
                goldReward.text = "+550";
                cashReward.text = "+5500";
                levelObjective.text = string.Empty;
                objectiveText = "MAKE A COME BACK AND THIS TIME WITH DOUBLE POWER, PARCEL THEM TO HELL.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "DESTROY ALL TARGETS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 9";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 55S";
                missionGoldReward = 550;
                missionCashReward = 5500;
                missionStar1Condition = 11;
                missionStar2Condition = 9;
                missionStar3Condition = 55;
                break;
            case 22:
                levelNumber.text = "MISSION 22";
                goldReward.text = "+550";
                cashReward.text = "+5500";
                levelObjective.text = string.Empty;
                objectiveText = "HAVE FAITH IN YOURSELF AND YOUR FORCES, FIGHT TO SURVIVE IN BATTLEGROUND.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "KILL ALL ENEMY SOLDIERS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 10";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 55S";
                missionGoldReward = 550;
                missionCashReward = 5500;
                missionStar1Condition = 11;
                missionStar2Condition = 10;
                missionStar3Condition = 55;
                break;
            case 23:
                levelNumber.text = "MISSION 23";
                goldReward.text = "+600";
                cashReward.text = "+6000";
                levelObjective.text = string.Empty;
                objectiveText = "MAKE THIS WAR THEIR LAST WAR AND SECURE YOUR CITY PERMANENTLY.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "PARCEL ALL TERRORISTS TO HELL.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 10";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 55S";
                missionGoldReward = 600;
                missionCashReward = 6000;
                missionStar1Condition = 12;
                missionStar2Condition = 10;
                missionStar3Condition = 55;
                break;
            case 24:
                levelNumber.text = "MISSION 24";
                goldReward.text = "+600";
                cashReward.text = "+6000";
                levelObjective.text = string.Empty;
                objectiveText = "ENJOY BREATHTAKING ADVENTURE OF HEADSHOTS AND BLOW THEIR HEADS.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "BEAT ALL ENEMIES TILL DEATH.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 10";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 60S";
                missionGoldReward = 600;
                missionCashReward = 6000;
                missionStar1Condition = 12;
                missionStar2Condition = 10;
                missionStar3Condition = 60;
                break;
            case 25:
                levelNumber.text = "MISSION 25";
                goldReward.text = "+650";
                cashReward.text = "+6500";
                levelObjective.text = string.Empty;
                objectiveText = "AIM, FIRE AND SHOOT TO KILL TILL THE LAST MAN STANDING IN BATTLEGROUND.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "SHOOT ALL ENEMY SOLDIERS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 11";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 60S";
                missionGoldReward = 650;
                missionCashReward = 6500;
                missionStar1Condition = 13;
                missionStar2Condition = 11;
                missionStar3Condition = 60;
                break;
            case 26:
                levelNumber.text = "MISSION 26";
                goldReward.text = "+650";
                cashReward.text = "+6500";
                levelObjective.text = string.Empty;
                objectiveText = "DON'T LET YOUR CITY TO BECOME A BATTLEFIELD, MAKE IT HOME FOR YOUR PEOPLE.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "KILL ALL HOSTILE THREATS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 12";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 60S";
                missionGoldReward = 650;
                missionCashReward = 6500;
                missionStar1Condition = 13;
                missionStar2Condition = 12;
                missionStar3Condition = 60;
                break;
            case 27:
                levelNumber.text = "MISSION 27";
                goldReward.text = "+700";
                cashReward.text = "+7000";
                levelObjective.text = string.Empty;
                objectiveText = "DON'T LET ESCAPE ANY SINGLE TARGET, BEAT THEM ALL WITH YOUR MODERN GUNS.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "SHOOT ALL ENEMY TARGETS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 12";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 60S";
                missionGoldReward = 700;
                missionCashReward = 7000;
                missionStar1Condition = 14;
                missionStar2Condition = 12;
                missionStar3Condition = 60;
                break;
            case 28:
                levelNumber.text = "MISSION 28";
                goldReward.text = "+700";
                cashReward.text = "+7000";
                levelObjective.text = string.Empty;
                objectiveText = "LIVE LIFE OF AN ARMY COMMANDO AND SPECIAL FORCES MEMBER, CLEAR THE ENTIRE AREA.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "KILL ALL DEADLY TERRORISTS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 12";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 65S";
                missionGoldReward = 700;
                missionCashReward = 7000;
                missionStar1Condition = 14;
                missionStar2Condition = 12;
                missionStar3Condition = 65;
                break;
            case 29:
                levelNumber.text = "MISSION 29";
                goldReward.text = "+750";
                cashReward.text = "+7500";
                levelObjective.text = string.Empty;
                objectiveText = "ACCOMPLISH YOUR MISSION WITH DEAD BODIES OF BLOODY TERRORISTS AND GANGSTERS.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "SHOOT ALL HOSTILE THREATS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 12";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 70S";
                missionGoldReward = 750;
                missionCashReward = 7500;
                missionStar1Condition = 15;
                missionStar2Condition = 12;
                missionStar3Condition = 70;
                break;
            // Mission 30 is the highest id handled by this switch, the page mapping, OnClick and
            // the star total.
            case 30:
                levelNumber.text = "MISSION 30";
                goldReward.text = "+750";
                cashReward.text = "+7500";
                levelObjective.text = string.Empty;
                objectiveText = "MAKE YOUR NATION PROUD AND END YOUR TASK BY ELIMINATING ALL DEADLY THREATS.";
                CancelInvoke("TypeText");
                InvokeRepeating("TypeText", 0, 0.1f);
                star1Condition.text = "DESTROY ALL TERRORIST GROUPS.";
                star2Condition.text = "ACCOMPLISH WITH HEADSHOTS ≥ 13";
                star3Condition.text = "ACCOMPLISH WITH TIME ≥ 75S";
                missionGoldReward = 750;
                missionCashReward = 7500;
                missionStar1Condition = 15;
                missionStar2Condition = 13;
                missionStar3Condition = 75;
                break;
        }
    }
    /// <summary>
    /// Invoked every 0.1 s after SetLevelTerms. Each call appends the character of objectiveText at
    /// the index equal to the label's current length, and the method cancels its own schedule once
    /// the lengths match. A 50-character objective completes after about 5 seconds.
    /// </summary>
    void TypeText()
    {
        if (!levelObjective.text.Length.Equals(objectiveText.Length))
        {
            levelObjective.text += objectiveText[levelObjective.text.Length];
            // The clip plays for each character unless the Sound preference holds a value other
            // than On; a missing key counts as On.
            if (PlayerPrefs.GetString("Sound", "On").Equals("On"))
                audioSource.PlayOneShot(audioClip);
        }
        else
            CancelInvoke("TypeText");
    }
    /// <summary>
    /// Routes button clicks by the clicked object's name, so names in the scene must match these
    /// strings exactly. Names that match no case do nothing.
    /// </summary>
    public void OnClick(GameObject _gameObject)
    {
        switch (_gameObject.name)
        {
            // Closing stops the typing schedule and returns to the main menu.
            case "Cross":
                gameObject.SetActive(false);
                CancelInvoke("TypeText");
                mainMenu.SetActive(true);
                break;
            // Opens the store in place of this panel and stops the typing schedule.
            case "Get":
                gameObject.SetActive(false);
                CancelInvoke("TypeText");
                shop.SetActive(true);
                break;
            // Only starts the video. Cash is paid later, when Update sees alreadyRewarded set to
            // 1.
            case "GetReward":
                FindObjectOfType<MyAdsManager>().playRewardedVdeo();
                break;
            // Both open an external store page through Application.OpenURL.
            case "Ad1":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.firstgame");
                break;
            case "Ad2":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.secondgame");
                break;
            // Mission buttons pass their own transform so OnLevel can read the name and child
            // objects.
            case "1":
            case "2":
            case "3":
            case "4":
            case "5":
            case "6":
            case "7":
            case "8":
            case "9":
            case "10":
            case "11":
            case "12":
            case "13":
            case "14":
            case "15":
            case "16":
            case "17":
            case "18":
            case "19":
            case "20":
            case "21":
            case "22":
            case "23":
            case "24":
            case "25":
            case "26":
            case "27":
            case "28":
            case "29":
            case "30":
                OnLevel(_gameObject.transform);
                break;
            // Slides the current page out, moves back one page unless already on page 1, then
            // slides the new page in. On page 1 both animations would hit the same page, but
            // Update hides the left arrow there.
            case "Left":
                levelSets[arrowIndex - 1].GetComponent<Animation>().Play("MoveRight2");
                if (arrowIndex > 1)
                    arrowIndex--;
                levelSets[arrowIndex - 1].GetComponent<Animation>().Play("MoveRight1");
                break;
            case "Right":
                levelSets[arrowIndex - 1].GetComponent<Animation>().Play("MoveLeft2");
                // Clamped to 6 to match the highest page SetDefaultLevel can choose.
                if (arrowIndex < 6)
                    arrowIndex++;
                levelSets[arrowIndex - 1].GetComponent<Animation>().Play("MoveLeft1");
                break;
            // The mission to load is the one already saved under LevelId by OnLevel or
            // SetDefaultLevel; this case only swaps the panels.
            case "Play":
                gameObject.SetActive(false);
                loading.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Selects a mission from its button and decides whether Play may be used.
    /// </summary>
    public void OnLevel(Transform _transform)
    {
        // Clears the highlight on every button of every page so that at most one stays marked.
        for (int i = 0; i < levelSets.Length; i++)
            for (int j = 0; j < levelSets[i].childCount; j++)
                levelSets[i].GetChild(j).GetChild(1).gameObject.SetActive(false);
        // Terms load even for a locked mission, so its card can be read although it cannot be
        // played.
        SetLevelTerms(int.Parse(_transform.name));
        // Child 0 active marks the mission as locked. For example, clicking a locked 7 shows
        // mission 7's card, disables Play and keeps the earlier LevelId. If 7 is unlocked, it is
        // highlighted, saved and made playable.
        if (!_transform.GetChild(0).gameObject.activeSelf)
        {
            _transform.GetChild(1).gameObject.SetActive(true);
            PlayerPrefs.SetInt("LevelId", int.Parse(_transform.name));
            play.interactable = true;
        }
        else
            play.interactable = false;
    }
}
