/*
 * Default catcher that never catches and ignores ShowScreen's callback.
 */
using UnityEngine;

public class Catcher : MonoBehaviour, ICathcer
{
    public virtual bool IsCatched { get { return false; } }
    public virtual void ShowScreen(System.Action afterShown)
    {
    }
}
