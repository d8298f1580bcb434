using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup is shown and hidden through its GameObject; Label is the Text it shows.
/// </summary>
public class Popup : MonoBehaviour
{
    public Text Label;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
