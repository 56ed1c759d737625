/*
 * Toggles the rating window on click and relabels its button every frame so the label matches
 * whether the window is currently visible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
	public class ButtonShowRatingWindows : MonoBehaviour {
		public Text text;

		public void OnClicked()
		{
			RateUsManager.ShowRateUs(!RateUsManager.RateUsIsVisible());	
		}

		void Update()
		{
			SetText();
		}

		void SetText()
		{
			if(RateUsManager.RateUsIsVisible())
			{
				text.text = "Hide Rating Windows";
			}
			else
			{
				text.text = "Show Rating Windows";
			}
		}
	}
}
