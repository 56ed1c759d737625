/*
 * Raises inspector-assigned startEvents when a mission starts and finishEvents when the mission is
 * released.
 */
using UnityEngine;
using UnityEngine.Events;

public class MissionEvents : MonoBehaviour, IMissionPreparing
{
	[SerializeField]
	UnityEvent startEvents;

	[SerializeField]
	UnityEvent finishEvents;

	public void FinishMission ()
	{
		finishEvents.Invoke ();
	}

	public void StartMission ()
	{
		startEvents.Invoke ();
	}
}
