/*
 * Raises the inspector-assigned startEvents when its task starts and finishEvents when the task
 * finishes.
 */
using UnityEngine;
using UnityEngine.Events;

public class ExtTaskEvents : MonoBehaviour, ITaskExtension
{
	[SerializeField]
	UnityEvent startEvents;

	[SerializeField]
	UnityEvent finishEvents;

	public void FinishTask ()
	{
		finishEvents.Invoke ();
	}

	public void StartTask ()
	{
		startEvents.Invoke ();
	}
}
