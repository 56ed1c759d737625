/*
 * Settings asset, loaded by name from a Resources folder, whose flag decides whether the Reporter
 * object is active.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RuntimeConsoleConfig", menuName = "Resources/RuntimeConsoleConfig")]
public class RuntimeConsoleConfig : ScriptableObject
{
	public bool reporterEnabled;
}
