/*
 * Screen whose value property reads and writes the progress slider's value directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : ScreenGUI {

	public Slider progress;

	public float value
	{
		get
		{
			return progress.value;
		}
		set
		{
			progress.value = value;
		}
	}
}
