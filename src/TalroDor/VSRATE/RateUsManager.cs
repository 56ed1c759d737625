/*
 * Runs the rating window: it loads store and e-mail settings, hides the panel and its answer
 * buttons at start, and on each star pick shows the panel with either the store button or the
 * e-mail button. Start must run before any static command, since it sets the self reference they
 * all use. Either answer button saves a PlayerPrefs flag and triggers the close button.
 */
using UnityEngine;
using UnityEngine.UI;
namespace TalroDor.VSRATE
{
		public class RateUsManager : MonoBehaviour {

		#region variables
		public string iD_iOS = "YOUR_IOS_APP_ID"; 
		public string bundleIdAndroid = "YOUR_ANDROID_BUNDLE_ID"; 
		public string amazonID = "YOUR_AMAZON_APP_ID"; 
		public bool isAmazon = false;

		/// <summary>
		/// Compared with the 1-based star count: with 3.5, picks of four or five stars show the
		/// store button, one to three the e-mail button.
		/// </summary>
		public float numberOfStarsToAcceptReview = 3.5f;

		public string email      = "me@example.com";
		public string subject    = "My Subject";
		public string body       = "My Body\r\nFull of non-escaped chars";

		public string url_ios{
			get{ return "https://itunes.apple.com/us/app/id" + (iD_iOS);}
		}
		public string url_android{
			get{ return "https://play.google.com/store/apps/details?id=" + bundleIdAndroid;}
		}
		public string url_amazon{
			get{ return "https://www.amazon.fr/dp/" + amazonID;}
		}
		public string URL_STORE{
			get
			{
				string url = string.Empty;

				url = Application.platform == RuntimePlatform.IPhonePlayer ? url_ios : url_android;

				if (isAmazon)
					url = url_amazon;


				return url;
			}
		}
		static bool playerRatedUs;
		const string RATE_US = "RateUs";

			RateUsData rateUsData;

		public static bool PlayerRatedUs{
			get{ return playerRatedUs;}
		}

		[Header("Self = RateUsManager")]
		public GameObject buttonRateUs;
		public GameObject buttonWriteUs;
		public Button closeRateUs;
		public GameObject panel;
		static RateUsManager self;
		#endregion

		#region playerprefs handling
		void CheckPlayerRatedUs()
		{
			// A stored 1 means the player already answered; any other value, including the default
			// 0, means not.
			playerRatedUs = PlayerPrefs.GetInt(RATE_US,0)==1?true:false;
			
			buttonRateUs.gameObject.GetComponent<Button>().onClick.AddListener(()=>SavePlayerRateUs());
			buttonWriteUs.gameObject.GetComponent<Button>().onClick.AddListener(()=>SavePlayerRateUs());
		}
		public void SavePlayerRateUs()
		{
			playerRatedUs = true;
			PlayerPrefs.SetInt(RATE_US,1);
			PlayerPrefs.Save();
			// Fires the close button's click listeners as if the player had pressed it.
			closeRateUs.onClick.Invoke();
		}
#endregion

		public static void ShowRateUsMessage()
		{
			if(!playerRatedUs)
			{
				ShowRateUs(true);	
			}
		}
		/// <summary>
		/// Shows or hides the rate us window, whether or not the player has already rated
		/// </summary>
		/// <param name="show">If set to <c>true</c> show.</param>
		public static void ShowForcedRateUsMessage(bool show)
		{
			ShowRateUs(show);	
		}

#region monobehaviour
		void Start () {
			// Needs an asset named RateUsData in a Resources folder; otherwise the getter calls
			// below throw.
			rateUsData = Resources.Load("RateUsData") as RateUsData;
			iD_iOS = rateUsData.Get_iD_iOS();
			bundleIdAndroid = rateUsData.Get_Bundle_ID_Android();
			email = rateUsData.Get_E_Mail();

			CheckPlayerRatedUs();
			
			self = this;

			StarsManager.onNewratingEvent += onNewratingEvent;
			buttonRateUs.SetActive(false);
			buttonWriteUs.SetActive(false);
			panel.SetActive(false);
		}
		void onNewratingEvent(int num)
		{
			if(!panel)
			{
				// Missing references are found again by name under the RateUsCanvas object, so the
				// handler still works if the serialized ones are gone.
				panel = GameObject.Find("RateUsCanvas").transform.Find("Panel").gameObject;
			}
			if(!closeRateUs)
			{
				closeRateUs = panel.transform.Find("ButtonClose").gameObject.GetComponent<Button>();
			}
			panel.SetActive(true);
			float rating = ((float)num)+1;//num is always one off
			if(!buttonWriteUs)
			{
				buttonWriteUs = panel.transform.Find("ButtonEmail").gameObject;
			}
			if(!buttonRateUs)
			{
				buttonRateUs = panel.transform.Find("ButtonRateUs").gameObject;
			}
			// Exactly one answer button is active: a click on star index 2 gives rating 3, below
			// 3.5, so only the e-mail button shows.
			buttonRateUs.SetActive(rating>=numberOfStarsToAcceptReview);
			buttonWriteUs.SetActive(rating<numberOfStarsToAcceptReview);		
		}
		void OnDestroy()
		{
			StarsManager.onNewratingEvent -= onNewratingEvent;
		}
		#endregion

		#region static commands
		public static void ShowRateUs(bool show)
		{
			self.panel.SetActive(show);
		}
		public static void ShowRateUsWindows()
		{
			RateUsManager.ShowRateUs(true);
		}
		public static void HideRateUsWindows()
		{
			RateUsManager.ShowRateUs(false);
		}

		public static bool RateUsIsVisible()
		{
			// activeInHierarchy is also false when a parent is inactive, even if the panel itself
			// is active.
			return self.panel.activeInHierarchy;
		}

		public static void OpenRateUsURL()
		{
			Application.OpenURL(self.URL_STORE);	
		}

		public static void SendEmail()
		{			
			string mailto = "mailto:" + MyEscapeURL(self.email) + "?subject=" + MyEscapeURL(self.subject) + "&body=" + MyEscapeURL(self.body);
			print("url to open : " + mailto);
			Application.OpenURL(mailto);
		}

		static string MyEscapeURL (string url)
		{
			return WWW.EscapeURL(url).Replace("+","%20");
		}
#endregion
	}
}
