/*
 * Shows the panel object only while at least one of its direct children is active, checking every
 * frame. The child list is captured once in Start.
 */
using UnityEngine;

public class BoosterIndicatorPanel : MonoBehaviour
{
    [SerializeField] private GameObject panelGO;

    private Transform[] childs;
    private bool isNeedActive;

    void Start ()
    {
        // Children added after Start are not tracked.
        childs = new Transform[panelGO.transform.childCount];
        for (int i = 0; i < panelGO.transform.childCount; i++)
        {
            childs[i] = panelGO.transform.GetChild(i);
        }
    }

    void Update () {

        isNeedActive = false;

        foreach (var child in childs)
        {
            if (child.gameObject.activeSelf)
            {
                isNeedActive = true;
                break;
            }
        }
        SetActivePanelGO(isNeedActive);
    }

    /// <summary>
    /// SetActive is called only when the state differs, so nothing is toggled on frames where the
    /// result is unchanged.
    /// </summary>
    private void SetActivePanelGO(bool value)
    {
        if (panelGO.activeSelf != value)
        {
            panelGO.SetActive(value);
        }
    }
}
