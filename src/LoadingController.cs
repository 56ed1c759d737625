/*
 * Holds a serialized GUIController reference and has no behavior of its own.
 */
using Assets.Scripts.MenuGui.MainGuiMenu;
using UnityEngine;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour
{

    [SerializeField] 
    private GUIController _controller;
}
