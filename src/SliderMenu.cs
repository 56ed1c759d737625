/*
 * Sizes the slides of a horizontal ScrollRect so that the one nearest the scrollbar position eases
 * toward _activeScale and the rest ease back to unit scale. Each newly centred slide is passed to
 * OnCurrentContentAction. Init stores the slide list and finds the ScrollRect, and Update reads
 * both every frame, so Init has to run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SliderMenu : MonoBehaviour
{
    [SerializeField] 
    private readonly Vector2 _activeScale = new Vector2(1.2f, 1.2f);
    
    private List<GameObject> _slides;
    /// <summary>
    /// Gap between neighbouring slide stops on the 0..1 scrollbar; 5 slides give 0.25.
    /// </summary>
    private float _scrollStep;
    private ScrollRect _scrollRect;
    private int _idCurrentContent;
    
    public Action<GameObject> OnCurrentContentAction;
    
    public void Init(List<GameObject> contentList)
    {
        if (_scrollRect == null)
        {
            _scrollRect = GetComponentInChildren<ScrollRect>();
        }
        _slides = contentList;
        // -1 matches no slide, so the next Update always reports whichever slide is centred.
        _idCurrentContent = -1;
    }

    private void Update()
    {
        _scrollStep = 1f / (_slides.Count - 1);

        for (int i = 0; i < _slides.Count; i++)
        {
            for (int j = 0; j < _slides.Count; j++)
            {
                // Band i is (step/2 + (i-1)*step, step/2 + i*step], with its top clamped to 1.
                // With 5 slides, a value of 0.6 lands in band 2, (0.375, 0.625].
                if (_scrollRect.horizontalScrollbar.value > _scrollStep / 2f + (i - 1) * _scrollStep &&
                    _scrollRect.horizontalScrollbar.value <= Mathf.Clamp(_scrollStep / 2f + i * _scrollStep, 0f, 1f))
                {
                    if (j == i)
                    {
                        // Each frame covers a tenth of the remaining gap, so the easing speed
                        // follows the frame rate.
                        _slides[j].transform.localScale =
                            Vector2.Lerp(_slides[j].transform.localScale, _activeScale, 0.1f);
                        if (_idCurrentContent == i)
                        {
                            continue;
                        }
                        // The index is stored before the null check, so a listener added later
                        // hears only of the next change.
                        _idCurrentContent = i;
                        if (OnCurrentContentAction == null)
                        {
                            continue;
                        }
                        OnCurrentContentAction(_slides[i].gameObject);
                    }
                    else
                    {
                        if (j < i)
                        {
                            _slides[j].transform.localScale = Vector2.Lerp(
                                _slides[j].transform.localScale,
                                Vector2.one,
                                0.1f);
                        }
                        else
                        {
                            if (j > i)
                            {
                                _slides[j].transform.localScale = Vector2.Lerp(
                                    _slides[j].transform.localScale,
                                    Vector2.one,
                                    0.1f);
                            }
                        }
                    }
                }
            }
        }
    }
}
