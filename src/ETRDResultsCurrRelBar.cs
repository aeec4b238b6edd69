/*
 * Reliability bar with three segments: a fixed segment up to the minimum, a fixed segment from
 * minimum to previous, and a third that grows over 1.5 seconds to show the latest gain.
 * UpdateBarValues sets the widths and restarts the timer, and Update widens the third segment each
 * frame.
 */
using UnityEngine;

public class ETRDResultsCurrRelBar : MonoBehaviour
{
    private const float ReliabilityAnimationDuration = 1.5f; //in seconds


    public UITable ContainerTable;
    public UISprite Bar01;
    public UISprite Bar02;
    public UISprite Bar03;
    public UILabel MinLabel;
    public UILabel PrevLabel;
    public UILabel CurrLabel;
    public UILabel MaxRDLabel;
    public UILabel MaxLabel;
    public GameObject PrevGO;
    public GameObject CurrGO;

    /// <summary>
    /// Pixel width that stands for 100 percent reliability.
    /// </summary>
    private int   _totalBarLength = 388;

    private float _animationTimerCounter;
    private float _improvementBarMaxLength;


    private void Update()
    {
        _animationTimerCounter += Time.deltaTime;
        // Clamped so the third segment stops at full length once the duration has passed; at 0.75
        // s it is half drawn.
        float percDone = Mathf.Clamp01(_animationTimerCounter / ReliabilityAnimationDuration);

        Bar03.width = (int)(percDone * _improvementBarMaxLength);
    }

    public void UpdateBarValues(float minReliability, float previousReliability, float currReliability, float maxRDReliability, float maxReliability)
    {
        // Percentages are scaled to pixels. With min 20, previous 50 and current 60, the widths
        // are 77 and 116, and the third segment grows to 38.
        float barOneLength = (minReliability / 100.0f) * _totalBarLength;
        float barTwoLength = ((previousReliability - minReliability) / 100.0f) * _totalBarLength;
        _improvementBarMaxLength = ((currReliability - previousReliability) / 100.0f) * _totalBarLength;

        Bar01.width = (int)barOneLength;
        Bar02.width = (int)barTwoLength;
        Bar03.width = 0; // initially is 0


        float reliabilityImprovementsSum = currReliability - previousReliability;

        ContainerTable.Reposition();

        // Resetting the timer restarts the growth animation from an empty third segment.
        _animationTimerCounter = 0.0f;
    }
}
