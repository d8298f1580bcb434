/*
 * Gives the scene UI input when it lacks one: on Awake, if no EventSystem exists, it creates one
 * with a StandaloneInputModule forced active.
 */
using UnityEngine;

public class EventSystemChecker : MonoBehaviour {
	private void Awake() {
		if (!FindObjectOfType<UnityEngine.EventSystems.EventSystem>()) {
			var eventSystemObj = new GameObject("EventSystem");
			eventSystemObj.AddComponent<UnityEngine.EventSystems.EventSystem>();
			var standaloneInputModule = eventSystemObj.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
			standaloneInputModule.forceModuleActive = true;
		}
	}
}
