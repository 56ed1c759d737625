/*
 * Wires a UI button so that a click shows the tutorial step with the configured index.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextStepTutorButton : MonoBehaviour
{
    public Button NextStepButton;
    public int indexOfTutorial;

    public void Start()
    {
        NextStepButton.onClick.AddListener(NextStep);
    }
    public void NextStep() {

        TutorController.instance.ShowStep(indexOfTutorial);
    }
}
