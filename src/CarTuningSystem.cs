/*
 * Turns the visible bumper and paint models of a car prefab on or off to match the player's
 * current car. Start reads the current car's tuning state from PlayerData, prefers parts under
 * preview over parts in use, and passes both names to Init. Init records them and calls SetTuning
 * for the bumper and SetColorCar for the paint. A context menu action renames the bumper objects
 * in the editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CarTuningSystem : MonoBehaviour
{

	public List<CarTuningParts> TuningPartes;

	private Dictionary<TypeTuningEnum, NameTuningEnum> _currentTuning;

	/// <summary>
	/// True when an EvacuatableObject component is attached; such cars always get the first color
	/// entry.
	/// </summary>
	private bool isForEvacuate;
    
    private void Start()
    {
		isForEvacuate = GetComponent<EvacuatableObject>();

		var car = PlayerData.CarInformation.CurrentCar;

		// First throws unless the current car has Bumper and Color tunings, each with a part
		// marked current.
		var currentBumperId = car.InformationCarTunings.First(tuning => tuning.TypeTuning == TypeTuningEnum.Bumper)
			.TuningParts.First(part => part.IsCurrent).NameTuning;
		var currentColorId = car.InformationCarTunings.First(tuning => tuning.TypeTuning == TypeTuningEnum.Color)
			.TuningParts.First(part => part.IsCurrent).NameTuning;

		// FirstOrDefault with ?. leaves these null when nothing is under preview, so the current
		// part is used.
		var preBumperId = car.InformationCarTunings.First(tuning => tuning.TypeTuning == TypeTuningEnum.Bumper)
			.TuningParts.FirstOrDefault(part => part.isPreCurrent)?.NameTuning;
		var preColorId = car.InformationCarTunings.First(tuning => tuning.TypeTuning == TypeTuningEnum.Color)
			.TuningParts.FirstOrDefault(part => part.isPreCurrent)?.NameTuning;
		Init((NameTuningEnum) (preBumperId==null? currentBumperId:preBumperId),
			(NameTuningEnum) (preColorId == null ? currentColorId : preColorId));
	}
    
    public void Init(NameTuningEnum nameBumper, NameTuningEnum nameColor)
    {
        // A new dictionary on each call keeps repeated Init calls from adding duplicate keys.
        _currentTuning = new Dictionary<TypeTuningEnum, NameTuningEnum>();
        _currentTuning.Clear();
        
        _currentTuning.Add(TypeTuningEnum.Bumper, nameBumper);
        _currentTuning.Add(TypeTuningEnum.Color, nameColor);
        
        SetTuning(TypeTuningEnum.Bumper, nameBumper);
        SetColorCar(TypeTuningEnum.Color, nameColor);
    }
    
    public void SetTuning(TypeTuningEnum typeTuning, NameTuningEnum nameObject)
    {
        // The bumper group must exist; each object whose part name matches turns on, and all
        // others turn off.
        var indexTuning = TuningPartes.FindIndex(parts => parts.TypeTuning == typeTuning);
        foreach (var part in TuningPartes[indexTuning].TuningObjects)
        {
            foreach (var tuningObject in part.TuningObject)
            {
                tuningObject.gameObject.SetActive(part.NameTuning == nameObject);
            }
        }
    }
    
    private void SetColorCar(TypeTuningEnum typeTuning, NameTuningEnum nameColor)
    {
        var tuningParts = TuningPartes.First(part => part.TypeTuning == typeTuning);
        var tuning = tuningParts.TuningObjects.FirstOrDefault(partColor => partColor.NameTuning == nameColor);
        // Falls back to the first color entry when the name is not found or when the car is for
        // evacuation; only the first object of the chosen entry is initialized.
        if (tuning == null || isForEvacuate)
        {
            tuning = tuningParts.TuningObjects[0];
        }
        tuning.TuningObject[0].Init();
    }

    [ContextMenu("SetBumpNames")]
    private void SetBumpNames()
    {
        var tuningParts = TuningPartes.FirstOrDefault(x => x.TypeTuning == TypeTuningEnum.Bumper);
        if (tuningParts != null)
        {
            // Example: the second object of the third bumper entry gets the name "Bump_2.1".
            for (var counTuningObject = 0; counTuningObject < tuningParts.TuningObjects.Count; counTuningObject++)
            {
                var carTuningPart = tuningParts.TuningObjects[counTuningObject];
                for (var countTuning = 0; countTuning < carTuningPart.TuningObject.Count; countTuning++)
                {
                    carTuningPart.TuningObject[countTuning].gameObject.name =
                        string.Format("Bump_{0}.{1}", counTuningObject, countTuning);
                }
            }
        }
    }
}

[Serializable]
public class CarTuningParts
{
    public TypeTuningEnum TypeTuning;
    public List<CarTuningPart> TuningObjects;
}

[Serializable]
public class CarTuningPart
{
    public string Name;
    public NameTuningEnum NameTuning;
    public List<PartTuningCar> TuningObject;
}
