/*
 * When a Player-tagged collider enters, this checkpoint becomes the game's reset point and reports
 * itself to the callback given in Init. ExtTaskCheckpoints assigns the ID as the array index and
 * toggles visibility through SetActive.
 */
using System;
using UnityEngine;

public class TaskCheckpoint : MonoBehaviour
{
    private int id;

    public int ID { get { return this.id; } }

    private Action<TaskCheckpoint> OnPlayerEnterCheckpointAction;

    public void Init(int id, Action<TaskCheckpoint> OnPlayerEnterCheckpointAction)
    {
        this.id = id;
        this.OnPlayerEnterCheckpointAction = OnPlayerEnterCheckpointAction;
    }

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The reset point is updated even when no callback has been set.
            SetCheckpointAsResetPoint();

            if (OnPlayerEnterCheckpointAction != null)
            {
                OnPlayerEnterCheckpointAction(this);
            }
        }
    }

    private void SetCheckpointAsResetPoint()
    {
        GameManager.Instance.PointReset = gameObject;
        GameManager.Instance.PointToLookAtReset = null;
        GameManager.Instance.isNeedLookToPoint = false;
    }
}
