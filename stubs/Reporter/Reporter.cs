// Stand-in for Reporter (in-game log viewer asset): its panel is shown or hidden; drawing it
// (OnGUIDraw) draws nothing.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void OnGUIDraw()
    {
    }
}
