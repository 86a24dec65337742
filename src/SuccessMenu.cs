using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The mission success panel.
/// </summary>
public class SuccessMenu : MonoBehaviour
{
    // Static, so it survives the scene load back to the menu; MenuUI then opens level selection
    // and clears it.
    public static bool showLevelSelection = false;

    public void OnClick(GameObject _gameObject)
    {
        switch (_gameObject.name)
        {
            case "Next":
                showLevelSelection = true;
                SceneManager.LoadScene("Menu");
                break;
        }
    }
}
