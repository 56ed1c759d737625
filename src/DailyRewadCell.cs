/*
 * Fills one daily reward cell through Init. It sets the day label, the reward count text and the
 * sprite. It shows the current-reward and collected markers only when isCurrentBonus and bonusGet
 * are true.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewadCell : MonoBehaviour
{

    [SerializeField]
    private Text NumberDayText;
    [SerializeField]
    private Text CoundRewardText;

    [Space]
    [SerializeField]
    private Image RewardImage;
    [SerializeField]
    private Image CurrentRewardImage;

    [SerializeField]
    private Image GetRewardImage;


    //Инициализация

    public void Init( string textDay , string coundReward , Sprite spriteReward , bool isCurrentBonus, bool bonusGet = false)
    {
         NumberDayText.text = textDay;
         CoundRewardText.text = coundReward;
         RewardImage.sprite = spriteReward;

         CurrentRewardImage.gameObject.SetActive(isCurrentBonus);

         GetRewardImage.gameObject.SetActive(bonusGet);
    }
  
}
