/*
 * Initializes the tutor controller singleton when its task starts; finishing does nothing.
 */
using UnityEngine;

public class ExtInitTutor : MonoBehaviour, ITaskExtension
{
    public void StartTask()
    {
        TutorController.instance.Init();
    }

    public void FinishTask()
    {
    }
}
