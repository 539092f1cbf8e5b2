/*
 * Moves a progress bar's value toward amount by a fixed step each frame: upward when increase is
 * set, downward otherwise. Instant jumps both the bar and the target at once. BarAnimating reports
 * whether the bar is still short of the target in the chosen direction.
 */
using UnityEngine;

[AddComponentMenu("Utils/UI/BarValueInterpolator")]
public class BarValueInterpolator : MonoBehaviour
{   
    public UIProgressBar bar;

    public float amount;

    public bool increase = false;

    #region MonoBehaviour

    private void Awake()
    {
        // Starts the bar at the target, so nothing moves until amount changes.
        bar.Value = amount;
    }

    private void Update()
    {
        // Direction comes only from increase: with increase true and amount below the bar, the bar
        // stays where it is.
        if(increase)
        {
            if(bar.Value < amount)
            {
                if (bar.Value == amount)
                    return;

                // The step is per frame, not scaled by time: from 0 to 1 takes 200 frames.
                bar.Value += 0.005f;
            }
        }
        else
        {
            if (bar.Value > amount)
            {
                if (bar.Value == amount)
                    return;

                bar.Value -= 0.005f;
            }
        }        
    }

    #endregion

    public void Instant(float progress)
    {
        bar.Value = progress;
        amount = progress;
    }

    public bool BarAnimating()
    {
        bool value = false;

        if (increase)
        {
            value = bar.Value < amount;
        }
        else
        {
            value = bar.Value > amount;
        }

        return value;
    }
}
