using UnityEngine;
using UnityEngine.UI;

public class DailyRewardPanelGetReward : MonoBehaviour {


    //Картинка награды
    public Image RewardImage;
    //Текст текущего номера награды
    public Text CurrentDayText;
    //Текст с названием награды
    public Text RewardNameText;
    public Text StatusRewardText;
    public Text ButtonGetText;
}
