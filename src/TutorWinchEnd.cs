/*
 * Shows tutorial step indexOfTutorial when an entering collider's first BoxCollider, found on
 * itself or its children, is tagged Player. It then disables this object's own BoxCollider so the
 * trigger fires only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorWinchEnd : MonoBehaviour
{
	[SerializeField]
    private int indexOfTutorial = 3;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponentInChildren<BoxCollider>() && other.GetComponentInChildren<BoxCollider>().CompareTag("Player"))
        {
            ShowTutor(indexOfTutorial);
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    private static void ShowTutor(int index)
    {
		Debug.Log("DDDDDDD" + index);
        TutorController.instance.ShowStep(index);
    }
}
