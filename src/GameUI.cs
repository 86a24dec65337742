using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's HUD. LevelManager reads these labels to end the mission: targets as "killed/total",
/// time as "m:ss" and healthText as "n%".
/// </summary>
public class GameUI : MonoBehaviour
{
    public Text targets;
    public Text time;
    public Text healthText;
}
