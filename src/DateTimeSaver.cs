/*
 * Persists values as strings in PlayerPrefs and saves after every write; DateTimes go through the
 * invariant culture so they parse back under any device locale. A missing key gets its default
 * written on the first read.
 */
using System;
using System.Globalization;
using UnityEngine;

public class DateTimeSaver
{
    static public DateTime GetDateTime(string _name, DateTime _defaultValue)
    {
        // Invariant general formatting keeps only whole seconds, so fractional seconds are lost on
        // the round trip.
        return DateTime.Parse(GetString(_name, _defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
    }

    static public void SetDateTime(string _name, DateTime _value)
    {
        SetString(_name, _value.ToString(CultureInfo.InvariantCulture));
    }

    static public string GetString(string _name, string _defaultValue = "")
    {
        if (!PlayerPrefs.HasKey(_name))
        {
            SetString(_name, _defaultValue);
        }

        return PlayerPrefs.GetString(string.Format("{0}", _name), _defaultValue);
    }

    static public void SetString(string _name, string _value)
    {
        PlayerPrefs.SetString(string.Format("{0}", _name), _value);
        PlayerPrefs.Save();
    }

    static public int GetDifferenceInSeconds(string _name)
    {
        // A missing key stores midnight today, so the first call measures from that moment.
        DateTime lastPlayTime = GetDateTime(_name, DateTime.Today);
        TimeSpan differenceTime = (DateTime.Now).Subtract(lastPlayTime);
        // Milliseconds are dropped; for example, 1 day 2 h 3 min 4 s gives 4 + 180 + 7200 +
        // SECONDS_IN_DAY.
        return differenceTime.Seconds + differenceTime.Minutes * 60 + differenceTime.Hours * 60 * 60 + differenceTime.Days * Constants.SECONDS_IN_DAY;
    }
}
