/*
 * Shows the HUD object when Init runs; HUD must be assigned first.
 */
using UnityEngine;

public class MainUIController : MonoBehaviour
{
    public GameObject HUD;

    public void Init()
    {
        HUD.SetActive(true);
    }
}
