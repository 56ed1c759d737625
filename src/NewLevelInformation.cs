/*
 * Fills a level-up panel with the new level, rank, diamond reward and an oil counter.
 * ShowInformation writes the texts and passes the oil value to SetOilPanel, which either just
 * shows the count or, when asked, animates it up to the player's maximum oil.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NewLevelInformation : MonoBehaviour
{
    [SerializeField]
    Text playerLevelRankText;

    [SerializeField]
    Text playerLevelText;

    [SerializeField]
    Text diamondsRewardText;

    [SerializeField]
    GameObject oilPanelGO;

    [SerializeField]
    Text oilText;

    [SerializeField]
    Image oilImage;

    float timeToOneStep = 0.1f;

    public void ShowInformation(int level, string rank, int diamondsReward, int oilBeforeAdd)
    {
        playerLevelText.text = string.Format("{0}", level);
        playerLevelRankText.text = rank;
        diamondsRewardText.text = diamondsReward.ToString();
        // With false the oil panel is hidden and only its text is set, so no animation starts.
        SetOilPanel(false, oilBeforeAdd);
    }

    private void SetOilPanel(bool isNeed, int currentValue)
    {
        oilText.text = string.Format("{0}/{1}", currentValue, PlayerData.Instance.MaxOil);
        oilPanelGO.SetActive(isNeed);
        if (isNeed)
        {
            // Both tweens last 0.1 s per missing unit: MaxOil 10 and currentValue 4 give 0.6 s.
            // SetUpdate(true) lets the count run even while Time.timeScale is zero, and the text
            // pulses to 1.1 and back once it finishes.
            oilImage.rectTransform.DOShakePosition((PlayerData.Instance.MaxOil - currentValue) * timeToOneStep, 3, 10, 90, false, true);
            DOTween.To(() => currentValue, x => currentValue = x, PlayerData.Instance.MaxOil, (PlayerData.Instance.MaxOil - currentValue) * timeToOneStep).SetUpdate(true).OnUpdate(() => oilText.text = string.Format("{0}/{1}", currentValue, PlayerData.Instance.MaxOil)).OnComplete(() => oilText.transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo));
        }
    }
}
