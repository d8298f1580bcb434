/*
 * Links a car to its RCC controller, which a context-menu action fetches from the same object.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

    public RCCCarControllerV2 RCCController;

    [ContextMenu("Set Rcc Controller")]
    void setRccController()
    {
        RCCController = GetComponent<RCCCarControllerV2>();
    }
}
