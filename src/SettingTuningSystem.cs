/*
 * Designer asset with tuning prices, nested as tuning type, then car class, then each option with
 * its display name, image and cost values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SettingTuningSystem", menuName = "Data/SettingTuningSystem")]
public class SettingTuningSystem : ScriptableObject
{
    [Header("Setting Tuning")] public List<TuningsInformation> SettingTunings;
}

[Serializable]
public class TuningsInformation
{
    public string NameTuning;
    public TypeTuningEnum TypeTuning;
    public List<TuningCarTypeInformation> TuningCarTypeInformationList;
}

[Serializable]
public class TuningCarTypeInformation
{
    public string NameCarClass;
    public CarClassEnum ClassCar;
    public List<TuningInformation> TuningInformationList;
}

[Serializable]
public class TuningInformation
{
    public NameTuningEnum NameTuning;
    public string NameDisplay;
    public int Cost;
    public Sprite ImageTuning;
	public int CostGold;
	public int CostDiamonds;
}
