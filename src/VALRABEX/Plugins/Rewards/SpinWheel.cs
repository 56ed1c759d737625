/*
 * Animates the wheel and picks the winning sector. StartSpin draws a sector from the setup's
 * weighted choice and turns it into a total angle of whole turns plus the sector offset. A
 * coroutine then drives the z rotation along an animation curve while the sound's pitch follows a
 * second curve. At the end it snaps to the final angle, writes the sector back to
 * RewardSpinScript, and tells the UI handler.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace VALRABEX.Plugins.Rewards
{
	public class SpinWheel : MonoBehaviour
	{
		/// <summary>
		/// Крутить или нет
		/// </summary>
		private bool spinning;

		/// <summary>
		/// На какое количество градусов поворачивается объект за один сектор
		/// </summary>
		private float anglePerItem;

		/// <summary>
		/// Количество оборотов колеса
		/// </summary>
		private int randomTime;

		/// <summary>
		/// Номер награды
		/// </summary>
		private int itemNumber;

		/// <summary>
		/// Объект который вращаем
		/// </summary>
		[Header("Объект который вращаем")]
		private RectTransform transform;

		/// <summary>
		/// Звук вращения
		/// </summary>
		[Header("Звук вращения")]
		public AudioSource soundWheel;
		/// <summary>
		/// Кривая вращения для звука
		/// </summary>
		public AnimationCurve animationCurveSound;

		/// <summary>
		/// Кривая анимации
		/// </summary>
		[Header("Кривая анимации")]
		public bool useRandom;
		
		public AnimationCurve animationCurve;
		public List<AnimationCurve> animationCurves;
		#region Singleton

		private static SpinWheel _instance;
		public static SpinWheel instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<SpinWheel>();
				}
				return _instance;
			}
		}

		#endregion

		private void Start()
		{
			transform = GetComponent<RectTransform>();
			// Replaces any lazily found instance. SetupWheel needs RewardSpinScript's setup to be
			// assigned already.
			_instance = this;
			SetupWheel();
		}

		/// <summary>
		/// Настроим колесо фортуны
		/// </summary>
		private void SetupWheel()
		{
			spinning = false;
			// Each sector spans 360 divided by the sector count; 8 prizes give 45 degrees.
			anglePerItem = 360f / RewardSpinScript.instance.spinWheelSetup.rewardsList.Length;
		}
	
		/// <summary>
		/// Начинает вращение
		/// </summary>
		public void StartSpin()
		{
			if (!spinning)
			{

				// Integer Random.Range excludes its max, so spinDurationMax itself is never drawn.
				randomTime = Random.Range(RewardSpinScript.instance.spinWheelSetup.spinDurationMin, RewardSpinScript.instance.spinWheelSetup.spinDurationMax);
				itemNumber = RewardSpinScript.instance.spinWheelSetup.GetRandItem();
				// With speed 2, randomTime 3 and sector 5 of 8: 2*360*3 + 5*45 = 2385 degrees.
				// randomTime also sets the duration, at 5 seconds per unit.
				float maxAngle = (RewardSpinScript.instance.spinWheelSetup.speed) * 360 * randomTime + itemNumber * anglePerItem;
				StartCoroutine(SpinTheWheel((5 * randomTime), maxAngle));
			}
		}

		private IEnumerator SpinTheWheel(float time, float maxAngle)
		{
			spinning = true;
			float timer = 0.0f;
			float startAngle = transform.eulerAngles.z;
			// Stored as a delta from the current angle, so the wheel ends at an absolute angle
			// fixed by the sector wherever it started.
			maxAngle = maxAngle - startAngle;

	
			int animationCurveNumber = Random.Range(0, animationCurves.Count);
			if(useRandom)
				Debug.Log("Animation Curve №"+animationCurveNumber);
			var animCurve = useRandom ? animationCurves[animationCurveNumber] : animationCurve;
			if (soundWheel)
			{
				soundWheel.loop = true;
				soundWheel.Play();
			}
			var tempEulerAngles = Vector3.zero;
			while (timer < time )
			{
				float angle = maxAngle*animCurve.Evaluate(timer / time);
				tempEulerAngles.z = angle+startAngle;
				transform.eulerAngles = tempEulerAngles;
				timer += Time.deltaTime;

				if (soundWheel)
				{
					soundWheel.pitch = animationCurveSound.Evaluate(timer / time);

				}
				yield return 0;
			}

			// The loop exits before the curve is sampled at 1, so the final angle is set
			// explicitly here.
			tempEulerAngles.z = maxAngle+startAngle;
			transform.eulerAngles = tempEulerAngles;
			spinning = false;
			if (soundWheel)
			{
				soundWheel.Stop();

			}
			RewardPlayer();
		}

		/// <summary>
		/// Награждает игрока
		/// </summary>
		private void RewardPlayer()
		{
			RewardSpinScript.instance.itemNumber = itemNumber;
			Debug.Log(string.Format("Вы выйграли приз №{0}: {1}", itemNumber, RewardSpinScript.instance.rewardCount));
			RewardSpinUIHandler.Instance.SpinCompleted();
			RewardSpinUIHandler.Instance.AddMoney(RewardSpinScript.instance.rewardCount);

		}
	}
}
