/*
 * Runs a serialized list of timed actions once, when the component wakes. Each entry sets its
 * target active or inactive after its delay, destroys the target after the delay, or reloads a
 * scene. Every delay is counted independently from Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
	public class TimedObjectActivator : MonoBehaviour
	{
		public enum Action
		{
			Activate,
			Deactivate,
			Destroy,
			ReloadLevel,
			Call
		}

		[System.Serializable]
		public class Entry
		{
			public GameObject target;
			public Action action;
			public float delay;
		}

		[System.Serializable]
		public class Entries
		{
			public Entry[] entries;
		}

		public Entries entries = new Entries();

		private void Awake()
		{
			foreach (var entry in entries.entries)
			{
				switch (entry.action)
				{
					case Action.Activate:
						StartCoroutine(Activate(entry));
						break;
					case Action.Deactivate:
						StartCoroutine(Deactivate(entry));
						break;
					case Action.Destroy:
						// Destroy takes the delay itself, so this case needs no coroutine.
						Destroy(entry.target, entry.delay);
						break;
					case Action.ReloadLevel:
						StartCoroutine(ReloadLevel(entry));
						break;
				}
			}
		}

		private IEnumerator Activate(Entry entry)
		{
			yield return new WaitForSeconds(entry.delay);
			entry.target.SetActive(true);
		}

		private IEnumerator Deactivate(Entry entry)
		{
			yield return new WaitForSeconds(entry.delay);
			entry.target.SetActive(false);
		}

		private IEnumerator ReloadLevel(Entry entry)
		{
			yield return new WaitForSeconds(entry.delay);
			// Loads by name the scene at index 0 of the currently loaded scenes, which need not be
			// the scene holding this object.
			SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
		}
	}
}
