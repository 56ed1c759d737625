/*
 * Counts a Text label toward the Score value over time, formatting numbers with space-separated
 * thousands.
 */
using UnityEngine;
using UnityEngine.UI;


public class AnimatedScore : MonoBehaviour
{
    public static float time = 2f;

    private float currentScore;
    private float score;
    public float Score { get => score; set => score = value; }

    private Text textComponent;

    private void Awake()
    {
        textComponent = GetComponent<Text>();
    }

    private void Start()
    {
        Setup((int)currentScore);
    }

    /// <summary>
    /// Shows the value at once with no animation. Later assignments to Score animate from the value
    /// shown.
    /// </summary>
    public void Init(int curScore)
    {
        Setup(curScore);
        score = curScore;
        currentScore = score;
    }

    private void Update()
    {
        if (currentScore < score)
        {
            // Each step is score/time per second. With time 2 and score 1000, the label climbs 500
            // per second and reaches the target in about 2 seconds.
            currentScore += score / time * Time.deltaTime;
            currentScore = Mathf.Clamp(currentScore, 0, score);
            Setup((int)currentScore);
        }
        else if (currentScore > score)
        {
            currentScore -= score / time * Time.deltaTime;
            currentScore = Mathf.Max(currentScore, score);
            Setup((int)currentScore);
        }
    }

    private void Setup(int n)
    {
        // For 1234567 this gives 1 234 567. Zero has no significant digits for # to print, hence
        // the explicit "0".
        string str = string.Format("{0:## ### ###}", n);
        if (n == 0)
        {
            str = "0";
        }
        if (textComponent != null)
        {
            textComponent.text = str;
        }
    }
}
