// Stand-in for UnityEngine.Animator (Unity engine): nothing is animated; the parameters set are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public void SetTrigger(string name) { bools[name] = true; }
    }
}
