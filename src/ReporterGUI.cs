/*
 * Forwards each OnGUI call to the Reporter on the same object so it draws.
 */
using UnityEngine;

[RequireComponent(typeof(Reporter))]
public class ReporterGUI : MonoBehaviour
{
	private Reporter reporter;

	private void Awake ()
	{
		reporter = gameObject.GetComponent<Reporter>();
	}

	private void OnGUI()
	{
        reporter.OnGUIDraw();
    }
}
