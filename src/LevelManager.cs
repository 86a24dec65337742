/*
 * Runs a mission for the level saved under LevelId, which defaults to 1. Start places the player
 * and the enemies, activates the enemies, gives each one a random material and queues the music.
 * After that, Update reads the GameUI texts every frame. Equal numbers on both sides of '/' in
 * targets open the success panel. A timer of "0:00" or health under 1% opens the fail panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelManager : MonoBehaviour {

    public Transform player;
    public SmoothMouseLook smoothMouseLook;
    public Transform playerPoints;
    public Transform wayPoints;
    public Material[] soldierMaterials;
    public static int headshotsCounter = 0;
    public GameUI gameUI;
    /// <summary>
    /// These two flags record whether the success and fail panels have already been shown, so each
    /// panel acts at most once.
    /// </summary>
    bool ms = false, mf = false;
    public GameObject missionSuccess, missionFail;

    void Start()
    {
        SetPlayerPosition(PlayerPrefs.GetInt("LevelId", 1));
        SpawnEnemies(PlayerPrefs.GetInt("LevelId", 1));
        StartCoroutine(StartMission());
        headshotsCounter = 0;
    }

    void Update()
    {
        CheckMissionCompleteFlags(PlayerPrefs.GetInt("LevelId", 1));
        CheckMissionFailFlags();
    }
    void SetPlayerPosition(int _levelId)
    {

        // Level ids start at 1, so level 3 uses child index 2.
        Transform _playerPoint = playerPoints.GetChild(_levelId - 1);
        player.position = _playerPoint.position;
        smoothMouseLook.originalRotation.eulerAngles = new Vector3(_playerPoint.eulerAngles.x, _playerPoint.eulerAngles.y, _playerPoint.eulerAngles.z);
    }

    void SpawnEnemies(int _levelId)
    {
        // Each child of this object is one level's enemy group, and each enemy starts at the first
        // point of its waypoint group.
        for (int i = 0; i < (transform.GetChild(_levelId - 1).childCount); i++)
        {
            Transform _wayPoint = (transform.GetChild(_levelId - 1).GetChild(i).GetComponent<AI>().waypointGroup).transform;
            transform.GetChild(_levelId - 1).GetChild(i).position = _wayPoint.GetChild(0).position;
        }
        EnableEnemies(_levelId);
    }

    void EnableEnemies(int _levelId)
    {
        for (int i = 0; i < (transform.GetChild(_levelId - 1).childCount); i++)
        {
            transform.GetChild(_levelId - 1).GetChild(i).gameObject.SetActive(true);
        }
        LoadRandomMaterials(_levelId);
    }
    void LoadRandomMaterials(int _levelId)
    {
        for (int i = 0; i < (transform.GetChild(_levelId - 1).childCount); i++)
        {
            // Random.Range with int arguments leaves out the upper bound, so only indices 0 to 4
            // are picked. One material is shared by all of an enemy's renderers.
            Material mat = soldierMaterials[Random.Range(0, 5)];
            // Children from index 2 onward get the material, so each of them needs a
            // SkinnedMeshRenderer.
            for (int j = 2; j < (transform.GetChild(_levelId - 1).GetChild(i).GetChild(0).GetChild(1).childCount); j++)
                transform.GetChild(_levelId - 1).GetChild(i).GetChild(0).GetChild(1).GetChild(j).GetComponent<SkinnedMeshRenderer>().material = mat;
        }
    }
    IEnumerator StartMission()
    {
        yield return new WaitForSeconds(1.5f);
        if (PlayerPrefs.GetString("Sound", "On").Equals("On"))
            this.gameObject.GetComponent<AudioSource>().Play();
    }

    void CheckMissionCompleteFlags(int _levelId)
    {
        // For example, "5/5" parses to 5 and 5, which match. While they match, a new coroutine
        // starts every frame.
        if (int.Parse(gameUI.targets.text.Substring(gameUI.targets.text.IndexOf('/') + 1)).Equals(int.Parse(gameUI.targets.text.Substring(0, gameUI.targets.text.IndexOf('/')))))
        {
            StartCoroutine(EnableSuccessPanel());
        }
    }
    IEnumerator EnableSuccessPanel()
    {
        yield return new WaitForSeconds(1.2f);
        if (ms == false)
        {
            ms = true;
            missionSuccess.SetActive(true);
            // Only clearing the highest unlocked level unlocks the next one; for example, LevelId
            // 3 with UnlockedLevels 3 gives 4.
            if (PlayerPrefs.GetInt("LevelId", 1) == PlayerPrefs.GetInt("UnlockedLevels", 1))
            {
                PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 1) + 1);
            }
            FindObjectOfType<MyAdsManager>().playAdBetweenInterfaces();
        }
    }
    void CheckMissionFailFlags()
    {
        // The timeout fails the mission at once, with no delay.
        if (gameUI.time.text.Equals("0:00") && mf == false)
        {
            mf = true;
            missionFail.SetActive(true);
            FindObjectOfType<MyAdsManager>().playAdBetweenInterfaces();
        }
        // For example, "0%" parses to 0, which is below 1.
        if ((int.Parse(gameUI.healthText.text.Substring(0, gameUI.healthText.text.IndexOf('%')))) < 1)
        {
            StartCoroutine(EnableFailPanel());
        }
    }
    IEnumerator EnableFailPanel()
    {
        yield return new WaitForSeconds(1.2f);
        if (mf == false)
        {
            mf = true;
            missionFail.SetActive(true);
            FindObjectOfType<MyAdsManager>().playAdBetweenInterfaces();
        }
    }
}
