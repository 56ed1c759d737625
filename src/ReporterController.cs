/*
 * Keeps a single instance alive across scene loads, destroys any duplicate, and loads
 * RuntimeConsoleConfig from Resources. InitReporter shows or hides the Reporter object according
 * to the config's reporterEnabled flag.
 */
using UnityEngine;

public class ReporterController : Singleton<ReporterController>
{
	private RuntimeConsoleConfig config;
	[SerializeField]
	private Reporter reporter;

	void Awake()
	{
		if (Instance == this)
		{
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}

		config = Resources.Load<RuntimeConsoleConfig>("RuntimeConsoleConfig");
		InitReporter();
	}

	private void InitReporter()
	{
		reporter.gameObject.SetActive(config.reporterEnabled);
	}
}
