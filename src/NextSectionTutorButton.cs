/*
 * Wires a UI button that starts a tutorial section by index. When isSpownPosition is set, the
 * current car is also moved to the tutorial position after the section starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextSectionTutorButton : MonoBehaviour
{
    public Button NextStepButton;
    public bool isSpownPosition;
    public int indexOfTutorial;
    public bool isStartSection = true;
    public void Start()
    {
        NextStepButton.onClick.AddListener(NextStep);
    }
    public void NextStep() {
        
        TutorController.instance.StartSectionTutor(indexOfTutorial, isStartSection);
        if (isSpownPosition) 
        {
            TutorController.instance.SetCarToPisiton(GameManager.Instance.CarController.CurrentCarView);
        }
    }
}
