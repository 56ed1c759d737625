/*
 * One wheel sector: the prize amount and its relative weight.
 */
using UnityEngine;

namespace VALRABEX.Plugins.Rewards
{
[System.Serializable]
public class RewardItem
{
	public int count; /// количество за выйгрыш
	public int chance; /// шанс выпадения
}
}
