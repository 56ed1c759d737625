/*
 * A trailer towed behind a car or another trailer: its hitch to the one in front (the default
 * anchor), the anchor at its back for the next trailer, its cargo bed and its joint to the one in
 * front.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Cars
{
    public class Trailer : MonoBehaviour
    {
        public RCC_TruckTrailer RccTruckTrailer;
        public Content ContentStorage;
        [SerializeField] private Transform _defaultAnchorTransform;
        [SerializeField] private Transform _secondAnchorTransform;

        /// <summary>
        /// Offset from the front hitch to the trailer's root, as CarView.DistanceDefaultAnchor.
        /// </summary>
        public Vector3 DistanceDefaultAnchor()
        {
            return transform.position - _defaultAnchorTransform.position;
        }

        /// <summary>
        /// Offset from the back anchor, where the next trailer hitches, to the trailer's root.
        /// </summary>
        public Vector3 DistanceSecondAnchor()
        {
            return transform.position - _secondAnchorTransform.position;
        }
    }
}
