using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen. LevelSelection shows it after saving LevelId; it loads the Level scene,
/// which reads LevelId.
/// </summary>
public class Loading : MonoBehaviour
{
    void OnEnable()
    {
        SceneManager.LoadScene("Level");
    }
}
