/*
 * A trigger zone around a car's (and its trailers') cargo. A cargo piece that leaves it is lost:
 * it is taken out of its load, the mission's cargo conditions are marked not done, and each
 * listener hears OnContentLose.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Cars
{
    public class ContentLoseChecker : MonoBehaviour
    {
        private readonly List<IContentLose> _listeners = new List<IContentLose>();

        public void AddListener(IContentLose listener)
        {
            _listeners.Add(listener);
        }

        public void RemoveListener(IContentLose listener)
        {
            _listeners.Remove(listener);
        }

        private void OnTriggerExit(Collider other)
        {
            var cargo = other.GetComponentInParent<Cargo>();
            if (cargo == null || !cargo.Cargoes.Remove(other.transform))
            {
                return;
            }

            Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition4_Cargo);
            Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition9_SoftCargo);

            foreach (var listener in _listeners.ToArray())
            {
                listener.OnContentLose();
            }
        }
    }
}
