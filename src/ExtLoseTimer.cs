/*
 * A task extension whose start and finish hooks perform no action.
 */
using UnityEngine;

public class ExtLoseTimer : MonoBehaviour, ITaskExtension
{
    public void FinishTask()
    {

    }

    public void StartTask()
    {

    }
}
