/*
 * Shows fire and smoke effects according to a condition value, turning more of them on as the
 * value drops.
 */
using UnityEngine;

public class ExplosionsController : MonoBehaviour
{
    [SerializeField]
    private GameObject Fire; 
    [SerializeField]
    private GameObject BlackSmoke; 
    [SerializeField]
    private GameObject WhiteSmoke; 

    /// <summary>
    /// The checks run in order and later ones overwrite earlier ones; for 50, white then black
    /// smoke turn on while fire stays off.
    /// </summary>
    public void SetDisplayExplosions(float conditon)
    {
        if (conditon >= 85)
        {
            Fire.SetActive(false);
            BlackSmoke.SetActive(false);
            WhiteSmoke.SetActive(false);
        }

        if (conditon < 85)
        {
            Fire.SetActive(false);
            BlackSmoke.SetActive(false);
            WhiteSmoke.SetActive(true);
        }

        if (conditon < 65)
        {
            Fire.SetActive(false);
            BlackSmoke.SetActive(true);
            WhiteSmoke.SetActive(true);
        }

        if (conditon < 40)
        {
            Fire.SetActive(true);
            BlackSmoke.SetActive(true);
            WhiteSmoke.SetActive(true);
        }
    }
}
