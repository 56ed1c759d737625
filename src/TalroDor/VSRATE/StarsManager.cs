/*
 * Star rating row: a click on star num fills stars 0 through num, clears the rest, and raises
 * onNewratingEvent with that zero-based index.
 */
using UnityEngine;
using UnityEngine.UI;
namespace TalroDor.VSRATE
{
	public class StarsManager : MonoBehaviour {
		public GameObject[] stars;

		public delegate void OnNewratingEventHandler(int index);
		public static event OnNewratingEventHandler onNewratingEvent;

		void Awake()
		{
			// All stars start fully transparent, so none is shown as picked.
			for(int x=0;x<stars.Length;x++)
			{				
				SetColorAlpha(stars[x],0.0f);
			}
		}
		public void OnClicked(int num)
		{
			for(int x=0;x<=num;x++)
			{
				SetColorAlpha(stars[x],1f);
			}
			for(int x=(num+1);x<stars.Length;x++)
			{
				SetColorAlpha(stars[x],0f);
			}
			if(onNewratingEvent!=null)
			{
				onNewratingEvent(num);
			}

		}

		void SetColorAlpha(GameObject obj ,float alpha)
		{
			Color newColor = obj.GetComponent<Image>().color;
			newColor.a=alpha;
			obj.GetComponent<Image>().color = newColor;		
		}
	}
}
