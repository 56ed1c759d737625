/*
 * Leads the player through checkpoints in order, showing one at a time. StartTask falls back to
 * the child TaskCheckpoint components when the serialized array is empty or holds a missing entry.
 * It gives each checkpoint its array index and the OnGetCheckPoint callback, hides them all and
 * shows the first. Entering the shown checkpoint hides it and shows the next one; entering the
 * last one only hides it.
 */
using UnityEngine;

public class ExtTaskCheckpoints : MonoBehaviour, ITaskExtension
{
    [SerializeField]
    TaskCheckpoint[] checkpoints;
    int curCheckPointId;

    public void FinishTask()
    {
    }

    public void StartTask()
    {
        if (!IsAllRightWithCheckpoints())
        {
            GetCheckpoints();
        }

        InitAllCheckPoints();
        SetActiveAllCheckpoints(false);

        curCheckPointId = 0;
        SetActiveCheckPointById(curCheckPointId, true);
    }

    private bool IsAllRightWithCheckpoints()
    {
        for (int i = 0; i < checkpoints.Length; i++)
        {
            if (!checkpoints[i])
            {
                return false;
            }
        }

        // An array with no missing entries still counts as unusable when it is empty.
        return checkpoints.Length != 0;
    }

    private void GetCheckpoints()
    {
        checkpoints = GetComponentsInChildren<TaskCheckpoint>();
    }

    private void InitAllCheckPoints()
    {
        for (int i = 0; i < checkpoints.Length; i++)
        {
            // The index passed here becomes the ID that IsCurrentCheckPoint and IsLastCheckPoint
            // compare against, so each ID matches its array position.
            checkpoints[i].Init(i, OnGetCheckPoint);
        }
    }

    private void SetActiveAllCheckpoints(bool value)
    {
        foreach (var checkpoint in checkpoints)
        {
            checkpoint.SetActive(value);
        }
    }

    private void SetActiveCheckPointById(int id, bool value)
    {
        if (checkpoints.Length > id)
        {
            checkpoints[id].SetActive(value);
        }
        else
        {
            Debug.LogErrorFormat("cant find id = {0}, it have {1} checkpoints", id, checkpoints.Length);
        }
    }

    private void OnGetCheckPoint(TaskCheckpoint checkpoint)
    {
        // Entries from any checkpoint other than curCheckPointId are ignored, so progress only
        // advances one step at a time.
        if (IsCurrentCheckPoint(checkpoint))
        {
            SetActiveCheckPointById(curCheckPointId, false);

            if (!IsLastCheckPoint(checkpoint))
            {
                curCheckPointId++;
                SetActiveCheckPointById(curCheckPointId, true);
            }
        }
    }

    private bool IsLastCheckPoint(TaskCheckpoint checkpoint)
    {
        return checkpoint.ID == checkpoints.Length - 1;
    }

    private bool IsCurrentCheckPoint(TaskCheckpoint checkpoint)
    {
        return checkpoint.ID == curCheckPointId;
    }

    public Transform GetCurrentCheckpointTransform()
    {
        return checkpoints[curCheckPointId].transform;
    }

    public Transform GetPrevCurrentCheckpointTransform()
    {
        // Reads the checkpoint before the current one, so curCheckPointId must be at least 1 when
        // this is called.
        return checkpoints[curCheckPointId - 1].transform;
    }
}
