/*
 * Pickup placed in the level. When a collider tagged Player enters its trigger, it marks itself
 * taken, hides itself, and adds a booster of its type through the booster controller. Subclasses
 * hook OnStart and OnGet.
 */
using UnityEngine;

public class BoosterObject : MonoBehaviour
{
    public TypeBoosterEnum TypeBooster;

    [SerializeField] private bool _isGet;

    public bool IsGet
    {
        get { return _isGet; }
        set { _isGet = value; }
    }

    private void Start()
    {
        OnStart();
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
            OnGet();
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnGet()
    {
        IsGet = true;
        gameObject.SetActive(false);
        GameManager.Instance.BoosterController.AddBooster(TypeBooster);
    }
}
