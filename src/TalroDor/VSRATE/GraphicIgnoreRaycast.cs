/*
 * Makes its UI graphic transparent to clicks by rejecting every raycast hit, logging each point.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
	public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter {

		public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
		{
			print ("screenPoint = " + screenPoint);
			return false;
		}
	}
}
