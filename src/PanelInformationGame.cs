/*
 * Self-hiding popup that shows a message for 2.5 seconds. On Awake each instance registers itself
 * with the game manager as either the pause panel or the normal information panel, chosen by its
 * flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Информационная панель о боксе при таче на него
public class PanelInformationGame : MonoBehaviour
{
    [SerializeField] Text _informationText;
    [SerializeField] bool isPausePanel;

    private void Awake() 
    {
        if(isPausePanel)
        {
            GameManager.Instance.PausePanelInformation = this;
        }

        else
        {
            GameManager.Instance.PanelInformation = this;
        }

        // It starts hidden, and Show turns it back on.
        gameObject.SetActive(false);
    }

    public void Show(string text)
    {
        _informationText.text = text;
        gameObject.SetActive(true);
        // Restarts the timer, so a new message is not cut short by an older coroutine.
        StopAllCoroutines();
        StartCoroutine(cr_ActiveInformation());
    }

    IEnumerator cr_ActiveInformation()
    {
        gameObject.SetActive(true);
        if(!isPausePanel)
        {
            yield return new WaitForSeconds(2.5f);
        }
        else
        {
            // Unscaled time, so the timer still runs when Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(2.5f);
        }
        
        gameObject.SetActive(false);
    }
}
