/*
 * Base of a behaviour that runs RunMethod at the step of its life chosen in the inspector: once in
 * Awake, Start or each OnEnable, or every frame (the default, for texts that show a countdown).
 */
using UnityEngine;

namespace VALRABEX.Utils
{
    public abstract class RunOnState : MonoBehaviour
    {
        public enum State
        {
            Awake, Start, OnEnable, Update
        }

        [SerializeField]
        private State _runOn = State.Update;

        public void Awake()
        {
            if (_runOn == State.Awake)
            {
                RunMethod();
            }
        }

        private void Start()
        {
            if (_runOn == State.Start)
            {
                RunMethod();
            }
        }

        private void OnEnable()
        {
            if (_runOn == State.OnEnable)
            {
                RunMethod();
            }
        }

        private void Update()
        {
            if (_runOn == State.Update)
            {
                RunMethod();
            }
        }

        public virtual void RunMethod()
        {
        }
    }
}
