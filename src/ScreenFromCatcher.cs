/*
 * A screen whose next button runs the last Action given to SetNextButtonAction; when none has been
 * set, a click does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScreenFromCatcher : MenuWithShortTopPanel
{
    [Header("ScreenFromCatcher")]
    [SerializeField]
    private Button nextButton;

    /// <summary>
    /// Each call to SetNextButtonAction replaces this callback rather than adding to it.
    /// </summary>
    private Action nextButtonAction;

    protected void Start()
    {
        base.Start();
        nextButton.onClick.AddListener(OnNextButtonClick);
    }

    public void SetNextButtonAction(Action nextButtonAction)
    {
        this.nextButtonAction = nextButtonAction;
    }

    private void OnNextButtonClick()
    {
        if (nextButtonAction != null)
        {
            nextButtonAction();
        }
    }
}
