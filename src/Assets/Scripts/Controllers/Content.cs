/*
 * The cargo bed of a truck or trailer: Init puts a new load of the asked kind on it, from the loads
 * this bed can carry, and says whether it did. RemoveCargo takes the load away, ResetCargo puts a
 * new load of the same kind back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class Content : MonoBehaviour
    {
        [SerializeField] private List<Cargo> _cargoPrefabs = new List<Cargo>();

        private TypeCargoEnum _typeCargo;

        public Cargo CurrentCargo { get; private set; }

        public bool Init(TypeCargoEnum typeCargo)
        {
            _typeCargo = typeCargo;
            var cargoPrefab = _cargoPrefabs.FirstOrDefault(cargo => cargo.TypeCargo == typeCargo);
            if (cargoPrefab == null)
            {
                return false;
            }

            CurrentCargo = Instantiate(cargoPrefab, transform);
            return true;
        }

        public void RemoveCargo()
        {
            if (CurrentCargo != null)
            {
                Destroy(CurrentCargo.gameObject);
            }
            CurrentCargo = null;
        }

        public void ResetCargo()
        {
            RemoveCargo();
            Init(_typeCargo);
        }
    }
}
