/*
 * A load of cargo of one kind (boxes, sacks, barrels...): its pieces are the children of this
 * object. Cargoes holds the pieces still carried; a piece that falls off is taken out of it by
 * ContentLoseChecker. CountCagro is the number of pieces the load started with.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class Cargo : MonoBehaviour
    {
        [SerializeField] private TypeCargoEnum _typeCargo;

        public TypeCargoEnum TypeCargo => _typeCargo;
        public List<Transform> Cargoes { get; private set; }
        public int CountCagro { get; private set; }

        private void Awake()
        {
            Cargoes = new List<Transform>();
            foreach (Transform piece in transform)
            {
                Cargoes.Add(piece);
            }
            CountCagro = Cargoes.Count;
        }
    }
}
