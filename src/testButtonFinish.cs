/*
 * Wires a test button that finishes the current mission with true.
 */
using UnityEngine;
using UnityEngine.UI;

public class testButtonFinish : MonoBehaviour{
    public Button ButtonTest;
    void Start(){
        // Clears any existing listeners so that a click runs only this finish action.
        ButtonTest.onClick.RemoveAllListeners();
        ButtonTest.onClick.AddListener(() => {
            Singleton<MapMissions>.Instance.CurrentMission.FinishMission(true);
        }
        );
    }
}
