/*
 * Drives the wheel's UI flow. The entry buttons open the panel. The spin button subscribes to the
 * rewarded-ad events and requests an ad; a completed ad starts the wheel. The wheel's finish call
 * shows a win or lose popup and adds the prize to the gold. The subscriptions last from a
 * spin request until the spin completes, the panel closes, or the object is destroyed.
 * GetCostWithDiscount applies curDiscount as a percentage off a cost.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace VALRABEX.Plugins.Rewards
{
	public class RewardSpinUIHandler : MonoBehaviour
	{

		#region Settings
		[Header("Settings")]
		public bool isPercents;
		public int curDiscount;
		#endregion

		#region Кнопка колеса фортуны

		[Header("Кнопка колеса фортуны")]
		public Button[] spinWheelBtns;

		#endregion
		#region Деньги

		[Header("Деньги")]
		public Text moneyText;

		#endregion

		#region Кнопка вращения

		[Header("Кнопка вращения")]
		public Button spinBtn;

		#endregion

		#region Главная панель
		[Header("Главная панель")]
		public GameObject panel;
		#endregion
		#region Окно выигрыша
		[Header("Окно выигрыша")]
		public GameObject popupWin;
		public Button closeWinButton;
		public Text textTitle;
		public Text textCount;
		public string[] formatTitle;

		#endregion

		#region Окно проигрыша
		[Header("Окно проигрыша")]
		public GameObject popupLose;
		public Button closeLoseButton;
		#endregion

		#region Звук монет
		[Header("Звук монет")]
		public AudioSource soundCoins;
		#endregion
		#region Кнопка закрыть
		[Header("Кнопка закрыть")]
		public Button closeButton;
		#endregion

		#region Singleton

		private static RewardSpinUIHandler _instance;


		public static RewardSpinUIHandler Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<RewardSpinUIHandler>();
				}
				return _instance;
			}
			set { _instance = value; }
		}
		#endregion

		/// <summary>
		/// RewardSpinScript.Start calls this once. Each further call would add the listeners again.
		/// </summary>
		public void Init()
		{

				moneyText.text = RewardSpinScript.instance.Money.ToString();

			if (spinBtn)
			{
				for (int i = 0; i < spinWheelBtns.Length; i++)
				{
					spinWheelBtns[i].onClick.AddListener(InitSpin);
					spinWheelBtns[i].interactable = RewardSpinScript.instance.AdsAvailable;
				}
			}
			if (spinBtn)
			{
				spinBtn.onClick.AddListener(OnClickSpin);
				spinBtn.interactable = RewardSpinScript.instance.AdsAvailable;
			}

			closeWinButton.onClick
				.AddListener(() => popupWin.SetActive(false));
			closeLoseButton.onClick.AddListener(() => popupLose.SetActive(false));
		}

		private void OnDestroy()
		{
			GMHZ_Show.IncentivizedComplited -= ActivateSpin;
			GMHZ_Show.IncentivizedIncomplited -= InitSpin;
		}

		// Открыть панель и выставить колесо готовым крутиться
		private void InitSpin()
		{
			// Also handles an unfinished ad. It reopens the panel, resets the stored sector to 0,
			// and restarts polling so the buttons re-enable once an ad is ready.
			SetActive(true);
			RewardSpinScript.instance.StartCheckAds();
			RewardSpinScript.instance.itemNumber = 0;
		}

		public void OnClickSpin()
		{

			// A poll started by InitSpin would enable it again during the ad or while the wheel
			// turns, so it stops here; SpinCompleted or an unfinished ad starts it again. A tap
			// after an unfinished ad must not subscribe twice.
			spinBtn.interactable = false;
			RewardSpinScript.instance.StopAllCoroutines();
			GMHZ_Show.IncentivizedComplited -= ActivateSpin;
			GMHZ_Show.IncentivizedIncomplited -= InitSpin;
			GMHZ_Show.IncentivizedComplited += ActivateSpin;
			GMHZ_Show.IncentivizedIncomplited += InitSpin;
			GMHZ_Show.Instance.ShowIncentivized();
		}

		public void OnCloseClick()
		{
			SetActive(false);
			GMHZ_Show.IncentivizedComplited -= ActivateSpin;
			GMHZ_Show.IncentivizedIncomplited -= InitSpin;

		}
		[ContextMenu("Spin")]
		public void ActivateSpin()
		{
			// Closing is blocked while the wheel turns, so the panel cannot be hidden mid-spin.
			closeButton.interactable = false;
			SpinWheel.instance.StartSpin();	
		}

		public void SpinCompleted()
		{
			closeButton.interactable = true;
			RewardSpinScript.instance.StartCheckAds();
			SetReward(RewardSpinScript.instance.itemNumber,RewardSpinScript.instance.rewardCount);
			// After unsubscribing, a later ad completion cannot start another spin without a new
			// button press.
			GMHZ_Show.IncentivizedComplited -= ActivateSpin;
			GMHZ_Show.IncentivizedIncomplited -= InitSpin;
		}

		private void OnEnable()
		{
			moneyText.text = RewardSpinScript.instance.Money.ToString();
		}

		public void SetDefaultDiscount()
		{
			curDiscount = 0;
		}

		public void AddMoney(int count)
		{

			RewardSpinScript.instance.AddMoney(count);
			moneyText.text = RewardSpinScript.instance.Money.ToString();
		}

		/// <summary>
		/// Задать награду
		/// </summary>
		/// <param name="idItem">индекс в таблице наград</param>
		/// <param name="count">количество</param>
		public void SetReward(int idItem, int count)
		{
			if (count == 0)
			{
				popupWin.SetActive(false);
				popupLose.SetActive(true);
			}
			else
			{
				int id = 0;
				// Any sector above 0 within the list uses formatTitle[1]; sector 0 uses
				// formatTitle[0]. So formatTitle needs at least two entries.
				if (idItem > 0 && idItem < RewardSpinScript.instance.spinWheelSetup.rewardsList.Length) id = 1;
				textTitle.text = string.Format(formatTitle[id], count.ToString() + (isPercents ? "%" : string.Empty));
				textCount.text = count.ToString() + (isPercents ? "%" : string.Empty);
				
				popupWin.SetActive(true);
				popupLose.SetActive(false);
				soundCoins.Play();
			}
		}





		/// <summary>
		/// Сделать активной локацию/колеса фортуны
		/// </summary>
		/// <param name="active">быть активным или нет</param>
		public void SetActive(bool active)
		{
			if (active)
			{
				panel.SetActive(true);
			}
			else
			{
				// Closing while a popup shows only hides the popup; a second close hides the
				// panel.
				if (popupWin.activeSelf || popupLose.activeSelf)
				{
					popupWin.SetActive(false);
					popupLose.SetActive(false);
				}
				else
				{
					panel.SetActive(false);
				}
			}
		}

		public int GetCostWithDiscount(int cost)
		{
			int sum = cost;
			if (curDiscount > 0)
			{
				// Percent off, truncated toward zero. Cost 199 with discount 15 gives 29.85, cast
				// to 29, so the result is 170.
				float percents = cost * curDiscount * 0.01f;
				sum -= (int) percents;
			}
			return sum;
		}

		public void ResetDiscount()
		{
			curDiscount = 0;
		}
	}
}
