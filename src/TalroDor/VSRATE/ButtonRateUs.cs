/*
 * UI click handler that opens the store page through RateUsManager.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
	public class ButtonRateUs : MonoBehaviour {

		public void OnClikedRateUs()
		{
			RateUsManager.OpenRateUsURL();	
		}
	}
}
