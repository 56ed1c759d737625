/*
 * Top strip with oil, gold and diamond parts; SetPanel shows or hides each part by its flag, as
 * MenuWithShortTopPanel does right after spawning it.
 */
using UnityEngine;

/// <summary>
/// Класс короткого топ-меню
/// </summary>
public class ShortTopPanel : MonoBehaviour
{
    [SerializeField] GameObject oilPartGO;
    [SerializeField] GameObject goldPartGO;
    [SerializeField] GameObject diamondsPartGO;

    public void SetPanel(bool isNeedOil, bool isNeedGold, bool isNeedDiamonds)
    {
        oilPartGO.SetActive(isNeedOil);
        goldPartGO.SetActive(isNeedGold);
        diamondsPartGO.SetActive(isNeedDiamonds);
    }
}
