/*
 * Base menu screen that, on Start, spawns the short top panel as its own child and shows only the
 * currency parts whose three flags are ticked.
 */
using UnityEngine;

/// <summary>
/// Клас, для меню имеющих короткий топ
/// </summary>
public class MenuWithShortTopPanel : ScreenGUI
{
    [Header("Head")]
    [SerializeField] ShortTopPanel topPanelPrefab;
    [SerializeField] bool isNeedOil;
    [SerializeField] bool isNeedGold;
    [SerializeField] bool isNeedDiamonds;

    protected void Start()
    {
        ShortTopPanel shortTopPanel = Instantiate(topPanelPrefab, transform);
        shortTopPanel.SetPanel(isNeedOil, isNeedGold, isNeedDiamonds);
    }
}
