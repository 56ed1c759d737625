/*
 * UI click handler that hides the shared rating window through RateUsManager.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
	public class ButtonClose : MonoBehaviour {

		public void OnClickedClose()
		{
			RateUsManager.HideRateUsWindows();	
		}
	}
}
