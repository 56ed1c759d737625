/*
 * Runs a tutorial built from sections, each holding a list of steps. StartSectionTutor hides the
 * previous section's objects, shows the new section's objects and wires each step's close button.
 * ShowStep pauses the game by setting Time.timeScale to 0, then has the step fill in its text and
 * show its canvas. CloseStep, or a step's close button, hides that canvas and sets timeScale back
 * to 1. SetCarToPisiton drops the player's car onto the current section's start point.
 * currentSectionTutor is shared state, set by StartSectionTutor or in the inspector, and every
 * step index refers to its StepsTutor list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class TutorController : MonoBehaviour
{
    private static TutorController _instance = null;
    [SerializeField]
    private GameObject TutorGameobject;
    [SerializeField]
    private List<SectionTutor> sectionsTutor;
    [SerializeField]
    private SectionTutor currentSectionTutor;
    [SerializeField]
    private LayerMask layerMaskTerrain;
    /// <summary>
    /// Finds the first TutorController in the scene on first access and caches it; it returns null
    /// if the scene has none.
    /// </summary>
    public static TutorController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<TutorController>();
            }

            return _instance;
        }
    }

    [ContextMenu("Init")]
    public void Init()
    {
        TutorGameobject.SetActive(true);
        Debug.LogError("INIT TUTOR");
        GameManager.Instance.GuiController.showScreen<ScreenTutorial>(true);
    }
	[ContextMenu("NewPosition")]
     public void SetCarToPisiton(CarView playerCar)
    {
        if(currentSectionTutor.PositionStart == null)
                return;
	playerCar.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        // The car is lifted 100 units above the start point so the downward ray from
        // FloorTransform begins above the terrain. Example: the start point is at y 10 and
        // FloorTransform sits 0.5 below the pivot. The pivot goes to 110 and the ray starts at
        // 109.5. The hit is 99.5 units down, so the pivot drops to 10.5 and then rises to 10.51.
        playerCar.gameObject.transform.position = currentSectionTutor.PositionStart.transform.position + Vector3.up * 100f;
        playerCar.gameObject.transform.eulerAngles = currentSectionTutor.PositionStart.transform.eulerAngles;

        if (playerCar.FloorTransform)
        {
            RaycastHit _hit; Ray _ray = new Ray(playerCar.FloorTransform.position, Vector3.down);
            var val = Physics.Raycast(_ray, out _hit);
            // If no terrain on layerMaskTerrain lies within 1000 units, the method returns here.
            // The car stays 100 units up and the camera is not reset.
            if (!Physics.Raycast(_ray, out _hit, 1000f, layerMaskTerrain))
                return;

            playerCar.transform.position += Vector3.down * _hit.distance;
            playerCar.transform.position += (Vector3.up * .01f);
        }
        else
        {
            // Without a FloorTransform the car pivot is placed exactly on the start point, with no
            // ground check.
            playerCar.gameObject.transform.position = currentSectionTutor.PositionStart.transform.position;
        }
        GameManager.Instance.ResetCameraWiew();

        // Velocity is cleared again after the move so the car does not carry momentum to the new
        // spot.
        playerCar.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        playerCar.GetComponent<Rigidbody>().velocity *= 0;
    }
    public void StartSectionTutor(int IdSection, bool activateFirstStep = false)
    {
        Debug.LogError("START SECTION " + IdSection);
        GameManager.Instance.GuiController.showScreen<ScreenTutorial>(true);
        // The old section's objects are hidden before switching. IdSection must be a valid index
        // into sectionsTutor.
        if(currentSectionTutor!=null)
        {
            currentSectionTutor.ActivateGameObject(false);
        }
        currentSectionTutor = sectionsTutor[IdSection];
        currentSectionTutor.ActivateGameObject(true);
        foreach (var _step in currentSectionTutor.StepsTutor)
        {
            if (_step.CloseButton == null)
                continue;
            // Listeners are cleared first so that restarting a section does not stack handlers.
            // step1 gives each closure its own step. The close button only hides the canvas and
            // resumes time; unlike OffStep, it leaves GameObjectsStep active.
            _step.CloseButton.onClick.RemoveAllListeners();
            StepTutor step1 = _step;
            _step.CloseButton.onClick.AddListener(() => { step1.GameObjectCanvas.SetActive(false);Time.timeScale = 1; });
        }

        if (activateFirstStep)
            ShowStep(0);
    }
    public void ShowStep(int index)
    {
        Debug.LogError("SHOW STEP");
        // The pause lasts until CloseStep or a step's close button sets timeScale back to 1.
        Time.timeScale = 0;
        GameManager.Instance.GuiController.showScreen<ScreenTutorial>(true);
        currentSectionTutor.StepsTutor[index].OnStep();
    }
    public void CloseStep(int index)
    {
        Debug.LogError("CLOSE STEP");
        currentSectionTutor.StepsTutor[index].GameObjectCanvas.SetActive(false);
        Time.timeScale = 1;
    }
}
/// <summary>
/// Inspector data for one section: its start point, its steps, and the objects that are shown or
/// hidden together when the section becomes current.
/// </summary>
[Serializable]
public class SectionTutor
{

    public string NameSection;
    public OnTutorialTriggerEnter PositionStart;
    public List<StepTutor> StepsTutor;
    public GameObject[] SectionGameObjects;
    public void ActivateGameObject(bool isActivate)
    {
        foreach(var _gObject in SectionGameObjects)
        {
            _gObject.SetActive(isActivate);
        }
    }
}

[Serializable]
public class StepTutor
{
    public string Name;
    public string Description;
    public Text StepText;
    public GameObject GameObjectCanvas;
    public GameObject[] GameObjectsStep;
    public Button CloseButton;

    /// <summary>
    /// Description is used as a localization key through GetTextByKey, not as display text. The
    /// step's canvas and its extra objects are then shown.
    /// </summary>
    public void OnStep()
    {
        StepText.text = GM.Localization.LocalizationService.Instance.GetTextByKey(Description);

        GameObjectCanvas.SetActive(true);
        foreach (var stepObject in GameObjectsStep)
        {
            stepObject.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the step's canvas and objects but leaves Time.timeScale as it is.
    /// </summary>
    public void OffStep()
    {
        GameObjectCanvas.SetActive(false);
        foreach (var stepObject in GameObjectsStep)
        {
            stepObject.SetActive(false);
        }
    }
}
