/*
 * Static helpers that format a float as short text by cutting its string form, and seconds as
 * clock text.
 */
using System;
using UnityEngine;

public class StringParser : MonoBehaviour {

	public static string GetPercentString(int maxLenght, float f)
	{
		string result = f.ToString();
		// The number is cut, not rounded. 12.345 becomes "12." and then "12", while 5.5 stays
		// "5.5" and 0.25 becomes "0.2".
		if (result.Length > maxLenght)
			result = result.Substring(0, maxLenght);
		if (result[result.Length - 1] == '.' || result[result.Length - 1] == ',')
			result = result.Substring(0, result.Length - 1);

		return result;
	}

	public static string GetPercentString(float f)
	{
		return GetPercentString(3, f);
	}

	/// <summary>
	/// If the hour part is above zero the result is HH:MM:SS, so 3725 gives 01:02:05. Otherwise it
	/// is MM:SS, or MM:SS:cc with hundredths when isNeedMilli is set, so 75.5 gives 01:15:50. Whole
	/// days are not shown.
	/// </summary>
	public static string GetTimeString(float t, bool isNeedMilli = false)
	{
		var ts = TimeSpan.FromSeconds(t);
		if (ts.Hours > 0)
			return String.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
		else
		{
			if (!isNeedMilli)
				return String.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
			return String.Format("{0:D2}:{1:D2}:{2:D2}", ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
		}
	}
}
