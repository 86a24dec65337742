using UnityEngine;

/// <summary>
/// The store screen. Each screen that opens it sets its own flag and clears the others, so the
/// store knows where it was opened from: mm for the main menu, ls for level selection and ws for
/// weapon selection.
/// </summary>
public class StoreMenu : MonoBehaviour
{
    public bool mm;
    public bool em;
    public bool ls;
    public bool sm;
    public bool ws;
}
