/*
 * Popup that pauses the game. Show activates the first child panel and sets Time.timeScale to 0,
 * and Close hides the panel and sets it to 1 whatever other popups are open. Both rename the
 * GameObject so the hierarchy shows its state, and Awake picks Show or Close from closeOnAwake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour {

    private GameObject _Back;
    private GameObject Back { 
        get 
        {
            if (_Back == null)
                _Back = transform.GetChild(0).gameObject;

            return _Back;
        }        
    }
    
    [SerializeField]
    private string Name;
    private string Status = string.Empty;

    public bool closeOnAwake;

    public void SetStatus (string status)
    {
        Status = status;
    }

    [ContextMenu("Get Name")]
    void GetName()
    {
        Name = transform.name;
    }

    public void SetName()
    {
        // Example: Name Pause, panel shown and status Win give Pause [X] Status:="Win". With an
        // empty status the name ends in a trailing space.
        transform.name = string.Format("{0} {1} {2}", Name, Back.activeInHierarchy ? "[X]" : "[ ]", string.IsNullOrEmpty(Status) ? string.Empty: string.Format("Status:=\"{0}\"", Status));
    }

   

    private void Awake()
    {
        if (closeOnAwake)
            Close();
        else
            Show();
        SetName();
    }

    public virtual void Show()
    {
        Back.SetActive(true);
        Time.timeScale = 0;
        SetName();
    }

    public virtual void Close()
    {   
        Back.SetActive(false);
        Time.timeScale = 1;
        SetName();
    }

    private void OnValidate()
    {
        SetName();
    }
}
