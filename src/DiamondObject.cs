/*
 * Collectable diamond placed in a level. When an object tagged Player enters its trigger, it plays
 * the collect sound and marks itself taken. It then adds 10 diamonds through PlayerData and hides
 * itself. It also reports an analytics event with its id, the mission location and the time of
 * day, and spawns pickup particles if a prefab is set.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class DiamondObject : MonoBehaviour
{
    [SerializeField] private bool _isGet;
    [SerializeField] private ParticleSystem getParticlesPrefab;
    /// <summary>
    /// Set through SetId; stays 0 if SetId is never called, so the analytics event then reports id
    /// 0.
    /// </summary>
    private int id;

    public bool IsGet
    {
        get { return _isGet; }
        set { _isGet = value; }
    }

    void OnTriggerEnter (Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            Singleton<AudioController>.Instance.PlayCollectDiamonds();

            IsGet = true;
            PlayerData.Instance.ChangeDiamond(10, true);
            // Deactivating the object stops the trigger from firing again while it is hidden.
            gameObject.SetActive(false);

            Debug.LogError("GETTING Diamond");
            Dictionary<string,object> data= new Dictionary<string, object>();
            data.Add("Id бриллианта на локации",id);
            data.Add("Локация",PlayerData.LocationMission);
            data.Add("Время",System.DateTime.Now.TimeOfDay);
            Analytics.CustomEvent("Взятие бриллианта в мире",data);

            // Still runs after SetActive(false), because the particles are placed using this
            // transform's position and rotation.
            if (getParticlesPrefab)
            {
                Instantiate(getParticlesPrefab, transform.position, transform.rotation);
            }
        }
    }

    public void SetId(int id)
    {
        this.id = id;
    }
}
