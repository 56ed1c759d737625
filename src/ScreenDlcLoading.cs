/*
 * Runs a stored callback whenever this screen is disabled, for example by Hide; SetOnEndAction
 * replaces the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScreenDlcLoading : ScreenGUI
{
    [Header("Text")] [SerializeField] private Text _loadingText;
    [SerializeField] private string _keyLoadingLocalization;

    private Action onEndAction;

    void Start()
    {
        
    }

    public void SetOnEndAction(Action onEndAction)
    {
        this.onEndAction = onEndAction;
    }

    private void OnDisable()
    {
        // The action stays stored after it runs, so it fires again on every later disable until it
        // is replaced.
        if (onEndAction != null)
        {
            onEndAction();
        }
    }
}
