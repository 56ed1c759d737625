/*
 * Editor context-menu action that multiplies each direct child's localScale by scaleCoef. Running
 * it twice applies the factor twice.
 */
using UnityEngine;

public class Scaler : MonoBehaviour {

    [SerializeField]
    private float scaleCoef = 1;

    [ContextMenu("SetScale")]
    void SetScale()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localScale *= scaleCoef;
        }
    }
}
