/*
 * Asset holding the iOS app id, Android bundle id and e-mail address, created from the editor menu
 * and read only through getters.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RateUsData", menuName = "RateUsManager/RateUsData")]
public class RateUsData : ScriptableObject 
{	
	[SerializeField]
	private string iD_iOS;
	[SerializeField]
	private string Bundle_ID_Android;
	[SerializeField]
	private string E_Mail;

	public string Get_iD_iOS(){
		return iD_iOS;
	}
	public string Get_Bundle_ID_Android(){
		return Bundle_ID_Android;
	}
	public string Get_E_Mail(){
		return E_Mail;
	}
}
