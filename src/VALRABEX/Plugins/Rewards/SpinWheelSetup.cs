/*
 * Asset holding the wheel's prizes and spin parameters. It picks a sector either by weight or
 * uniformly.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace VALRABEX.Plugins.Rewards
{
	public class SpinWheelSetup : ScriptableObject
	{
		[Header("Использовать ли шансы")]
		public bool useChances = true;
		[Header("Награды")]
		public RewardItem[] rewardsList;

		[Header("Скорость вращения")]
		public int speed;

		[Header("Границы продолжительности вращения")]
		public int spinDurationMin;
		public int spinDurationMax;


		/// <summary>
		/// Проверяет награду и живой ли спин
		/// </summary>
		public int GetReward(int id)
		{
			return rewardsList[Mathf.Clamp(id,0,rewardsList.Length)].count;
		}

		/// <summary>
		/// Рандомный итем основанный на шансах
		/// </summary>
		public int GetRandItem()
		{
			if (useChances)
			{
				// With chances 50, 30 and 20 the sum is 100. An r of 0–49 picks sector 0, 50–79
				// picks sector 1, and 80–99 picks sector 2. A zero-chance sector is never chosen.
				int r = Random.Range(0, GetTotalChanceSum());
				int s = 0;
				for (int i = 0; i < rewardsList.Length; i++)
				{
					if (s <= r && r < s + rewardsList[i].chance)
						return i;
					s += rewardsList[i].chance;
				}
			}
			else
			{
				return Random.Range(0, rewardsList.Length);
			}
			return 0;
		}
		private int GetTotalChanceSum()
		{
			int sum = 0;
			for (int i = 0; i < rewardsList.Length; i++)
			{
				sum += rewardsList[i].chance;
			}
			return sum;
		}

	}
}
