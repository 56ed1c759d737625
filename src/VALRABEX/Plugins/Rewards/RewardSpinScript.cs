/*
 * Central holder for the prize wheel. It owns the wheel configuration and stores the winning
 * sector index, which the wheel writes and the UI reads back. It also polls ad availability to
 * enable the spin buttons. On Start it registers and initializes the UI handler, then begins
 * polling; polling restarts whenever the panel opens or a spin finishes.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace VALRABEX.Plugins.Rewards
{
	public class RewardSpinScript : MonoBehaviour
	{
		public bool AdsAvailable
		{
			get { return GMHZ_Show.IncentivizedAvailable; }
		}

		public int Money
		{
			get { return PlayerData.Instance.Gold; }
			set
			{
				PlayerData.Instance.SetGold(value,true);
			}
		}

		#region Реклама
		[Header("Реклама")]
		public float delayCheck = 1;
		#endregion
		#region Управляемые классы
		[Header("Контроллер интерфейса")]
		public RewardSpinUIHandler rewardSpinUIHandler;
		#endregion

		#region Настройки колеса

		[Header("Настройки колеса")]
		public SpinWheelSetup spinWheelSetup;

		#endregion

		#region Награда за вращение

		internal int itemNumber;
		/// <summary>
		/// Reads the prize for whichever sector index is stored, so it only reflects a spin after
		/// the wheel has written itemNumber.
		/// </summary>
		internal int rewardCount
		{
			get { return spinWheelSetup.GetReward(itemNumber); }
		}
		#endregion


		#region Singleton

		private static RewardSpinScript _instance;

		public static RewardSpinScript instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<RewardSpinScript>();
				}
				return _instance;
			}
		}

		#endregion


		private void Awake()
		{
			
		}

		private void Start()
		{
			if(rewardSpinUIHandler != null)
				RewardSpinUIHandler.Instance = rewardSpinUIHandler;

			rewardSpinUIHandler.Init();

			StartCheckAds();
		}

		public void StartCheckAds()
		{
			StartCoroutine(CheckAds());
		}

		private IEnumerator CheckAds()
		{
			var wfs = new WaitForSeconds(delayCheck);
			bool _available = false;
			// Polls every delayCheck seconds until an ad is available, then enables the buttons.
			// The loop only ends on true, so this coroutine never disables them.
			while (!_available)
			{
				_available = AdsAvailable;
				
				yield return wfs;
			}
			if (rewardSpinUIHandler != null)
			{
				for (int i = 0; i < rewardSpinUIHandler.spinWheelBtns.Length; i++)
				{
					rewardSpinUIHandler.spinWheelBtns[i].interactable = _available;
				}
				rewardSpinUIHandler.spinBtn.interactable = _available;
			}
			else
			{
				Debug.LogError("Не указан контроллер интерфейсом для колеса фортуны!");
			}
			yield return 0;
		}

		/// <summary>
		/// Награждает
		/// </summary>
		public void ApplyReward()
		{

		}

		public void AddMoney(int count)
		{
			Money += count;
			Debug.Log("Добавлено "+count+" монет");
		}
	}
}
