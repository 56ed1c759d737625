/*
 * UI click handler that opens an e-mail draft through RateUsManager.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
	public class ButtonSendEmail : MonoBehaviour {

		public void OnClikedSendEmail()
		{
			RateUsManager.SendEmail();	
		}
	}
}
