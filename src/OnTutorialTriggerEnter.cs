/*
 * Trigger that shows a tutorial step or starts a section the first time a Player-tagged box
 * collider enters, then disables its own box collider so it fires only once.
 */
using UnityEngine;

public class OnTutorialTriggerEnter : MonoBehaviour
{
    [SerializeField]
    private int indexOfTutorial;
    [SerializeField]
    private bool isNewSection;
    [SerializeField]
    private bool isOnlySpown;
     
    void OnTriggerEnter(Collider other) {
        // GetComponentInChildren also searches the entering object itself, so a box collider on
        // the object or on any child can match the tag.
        if (other.GetComponentInChildren<BoxCollider>() && other.GetComponentInChildren<BoxCollider>().CompareTag("Player"))
        {
            ShowTutor(indexOfTutorial);
            GetComponent<BoxCollider>().enabled = false;
        }

    }

    private void ShowTutor(int index){
        // Moving the car happens before the tutorial is shown.
        if(isOnlySpown) {
            TutorController.instance.SetCarToPisiton(GameManager.Instance.CarController.CurrentCarView);
        }
        if(isNewSection) {
            TutorController.instance.StartSectionTutor(indexOfTutorial, true);
        }
        else {
            TutorController.instance.ShowStep(index);
        }
    }
}
