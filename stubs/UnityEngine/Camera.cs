// Stand-in for UnityEngine.Camera (Unity engine): nothing is drawn; Camera.main is the first
// active camera tagged MainCamera (else the first active camera), and screen points make rays
// through a 60 degree view of the 1920x1080 screen.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                var cameras = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToList();
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (position.x / Screen.width * 2f - 1f) * tan * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2f - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = (local.x / local.z / (tan * Screen.width / Screen.height) + 1f) * 0.5f * Screen.width;
            float y = (local.y / local.z / tan + 1f) * 0.5f * Screen.height;
            return new Vector3(x, y, local.z);
        }
    }
}
