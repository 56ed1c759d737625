/*
 * Spawns the requested cargo for the current car. An SUV gets the trailer whose cargo list holds
 * that cargo, chained behind the car, while a truck fills its own content storage. Each trailer is
 * placed behind the car or the previous trailer, joined through its RccTruckTrailer to that body's
 * Rigidbody, and parented under this object. Its cargo is moved under this object by a delayed
 * call. The car stays kinematic until PlayCar frees it 1.2 seconds after spawning, and after a car
 * reset ReconnectTrailerToCar puts the trailers back at the car and reloads their cargo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Cars;
using Assets.Scripts.Controllers;
using UnityEngine;
using Object = UnityEngine.Object;

public class CargoController : MonoBehaviour
{
    private Trailer _currentTrailer;
    /// <summary>
    /// Trailers in spawn order: index 0 is joined to the car, each later one to the trailer before
    /// it, and the last one is the anchor for the next spawn.
    /// </summary>
    private List<Trailer> _currentTrailers = new List<Trailer>();
    public List<Trailer> CurrentTrailers => _currentTrailers;
    /// <summary>
    /// Cargo objects reparented under this controller; entries are only ever appended.
    /// </summary>
    List<Cargo> physicCargoes = new List<Cargo>();
    // The trailers whose cargo AddPhiscCargo attaches, one a call, in the order of the calls.
    private Queue<Trailer> _trailersWaitingCargo = new Queue<Trailer>();

    /// <summary>
    /// MonsterTruck and Special get no cargo; a value outside the enum throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void Init(CarClassEnum CarClass, TypeCargoEnum typeCargo)
    {
        switch (CarClass)
        {
            case CarClassEnum.Suv:
                SpawnCargoSUV(typeCargo);
                break;
            case CarClassEnum.MonsterTruck:
                break;
            case CarClassEnum.Truck:
                SpawnCargoTruck(typeCargo);
                break;
            case CarClassEnum.Special:
                break;
            default:
                throw new ArgumentOutOfRangeException("CarClass", CarClass, null);
        }
    }

    private void SpawnCargoSUV(TypeCargoEnum typeCargo)
    {
        // Takes the first trailer config whose NameCargo contains typeCargo and spawns one trailer
        // of that type, then moves the chase camera 2.5 units further back.
        TypeTrailerEnum typeTrailer = PlayerData.TrailersInformation.Trailers.FirstOrDefault(trailer => trailer.NameCargo.FirstOrDefault(cargo => cargo == typeCargo) == typeCargo).trailerType;
        SpawnTrailer(typeCargo, typeTrailer);
        Camera.main.GetComponentInParent<RCCCarCamera>().distance += 2.5f;
    }

    private void SpawnCargoTruck(TypeCargoEnum typeCargo)
    {
        // Unity's bool conversion treats a missing ContentStorage as false, so such trucks get no
        // cargo; when Init accepts the cargo, it is reparented 5 seconds later.
        if (GameManager.Instance.CarController.CurrentCarView.ContentStorage)
        {
            if (GameManager.Instance.CarController.CurrentCarView.ContentStorage.Init(typeCargo))
            {
                Invoke(nameof(AddPhiscCargoTruck), 5f);    
            }
        }
    }

    public void AddPhiscCargoTruck ()
    {
        // CurrentCargo is read when the delayed call runs, not when it was scheduled; passing true
        // to SetParent keeps the cargo's world position.
        GameManager.Instance.CarController.CurrentCarView.ContentStorage.CurrentCargo.transform.SetParent(transform, true);
        physicCargoes.Add(GameManager.Instance.CarController.CurrentCarView.ContentStorage.CurrentCargo);
    }

    /// <summary>
    /// Spawns one trailer per requested type, in the given order; a type without a config is
    /// skipped and does not extend the chain.
    /// </summary>
    public void SpawnTrailer(TypeCargoEnum typeCargo, params TypeTrailerEnum[] typeTrailers)
    {
        CarView currentCar = GameManager.Instance.CarController.CurrentCarView;
        // The car is held kinematic while trailers appear; the single PlayCar call scheduled at
        // the end releases it, however many trailers were spawned.
        currentCar.GetComponent<Rigidbody>().isKinematic = true;
        foreach (TypeTrailerEnum typeTrailer in typeTrailers)
        {
            TrailerConfig trailerConfig = FindTrailer(typeTrailer);
            if (trailerConfig != null)
            {
                Vector3 spawnPosition = Vector3.zero;

                // The first trailer is measured from the car's default anchor, later ones from the
                // previous trailer's second anchor, so each new trailer is offset from the end of
                // the chain.
                if (_currentTrailers.Count == 0)
                {
                    spawnPosition = GetSpawnPositionTrailer(currentCar.transform.position, currentCar.DistanceDefaultAnchor(),
                        trailerConfig.trailerPrefab.GetComponent<Trailer>().DistanceDefaultAnchor());
                    Debug.LogFormat("trailer spwn position = {0}", spawnPosition);
                }
                else
                {
                    Trailer lastTrailer = _currentTrailers[_currentTrailers.Count - 1];
                    spawnPosition = GetSpawnPositionTrailer(lastTrailer.transform.position, lastTrailer.DistanceSecondAnchor(),
                        trailerConfig.trailerPrefab.GetComponent<Trailer>().DistanceDefaultAnchor());
                }

                GameObject trailerGo = Instantiate(trailerConfig.trailerPrefab, spawnPosition, currentCar.transform.rotation);
                _currentTrailer = trailerGo.GetComponent<Trailer>();

                var connectedBody = (_currentTrailers.Count == 0
                    ? currentCar.GetComponent<Rigidbody>()
                    : _currentTrailers[_currentTrailers.Count - 1].GetComponent<Rigidbody>());

                trailerGo.transform.SetParent(transform);
                // Count is read before the Add below, so the last argument is true only for the
                // trailer joined to the car.
                _currentTrailer.RccTruckTrailer.Init(currentCar, connectedBody, _currentTrailers.Count == 0);
                _currentTrailers.Add(_currentTrailer);
                
                // Each queued trailer pairs with exactly one AddPhiscCargo call, which dequeues it
                // 5 seconds later.
                if (_currentTrailer.ContentStorage.Init(typeCargo))
                {
                    _trailersWaitingCargo.Enqueue(_currentTrailer);
                    Invoke(nameof(AddPhiscCargo), 5f);    
                }
            }
        }
        Invoke("PlayCar", 1.2f);
    }

    private void AddPhiscCargo()
    {
        Trailer trailer = _trailersWaitingCargo.Dequeue();
        trailer.ContentStorage.CurrentCargo.transform.SetParent(transform, true);
        physicCargoes.Add(trailer.ContentStorage.CurrentCargo);
    }

    /// <summary>
    /// Each trailer loses its cargo, is placed from the car's anchor alone and joined to the car's
    /// Rigidbody, with the first-trailer flag set only for index 0. Its cargo is then reset and
    /// queued for reparenting after 2 seconds, and the camera moves 2.5 units back once per
    /// trailer.
    /// </summary>
    public void ReconnectTrailerToCar()
    {
        var carView = GameManager.Instance.CarController.CurrentCarView;
        foreach (var trailer in _currentTrailers)
        {
            trailer.ContentStorage.RemoveCargo();
            var spawnPosition = GetSpawnPositionTrailer(carView.transform.position, carView.DistanceDefaultAnchor(),
                trailer.DistanceDefaultAnchor());

            trailer.transform.position = spawnPosition;
            trailer.transform.rotation = carView.transform.rotation;

            var connectedBody = carView.GetComponent<Rigidbody>();


            trailer.RccTruckTrailer.Init(carView, connectedBody, trailer == _currentTrailers[0]);
            trailer.ContentStorage.ResetCargo();
            _trailersWaitingCargo.Enqueue(trailer);
            Invoke(nameof(AddPhiscCargo), 2f);

            Camera.main.GetComponentInParent<RCCCarCamera>().distance += 2.5f;
        }
    }

    private void PlayCar()
    {
        GameManager.Instance.CarController.CurrentCarView.GetComponent<Rigidbody>().isKinematic = false;
    }

    private TrailerConfig FindTrailer(TypeTrailerEnum type)
    {
        // Returns null when no config has the type, which lets SpawnTrailer skip it.
        int index = Array.FindIndex(PlayerData.TrailersInformation.Trailers, config => config.trailerType == type);
        return index < 0 ? null : PlayerData.TrailersInformation.Trailers[index];
    }

    /// <summary>
    /// The offset runs along world forward, not the parent's facing, and is raised 2 units.
    /// Example: a parent anchor z of -3 and a child anchor z of 2 give 3 + 2 = 5, so the result is
    /// parent + (0, 2, 5).
    /// </summary>
    private static Vector3 GetSpawnPositionTrailer(Vector3 parent, Vector3 distanceAnchorParent, Vector3 distanceAnchorChild)
    {
        var distanceBetweenAnchors = Math.Abs(distanceAnchorParent.z) + Math.Abs(distanceAnchorChild.z);
        Debug.Log(distanceBetweenAnchors);
        return parent + (Vector3.forward * distanceBetweenAnchors) + (Vector3.up * 2f);
    }
}
