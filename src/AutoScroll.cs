/*
 * Scrolls a UI list forward on its own while canScroll is true, wrapping from the end back to the
 * start. Each frame the position grows by frame time times speedModifier. Reset stops the
 * scrolling and puts the list back at 0.
 */
using UnityEngine;

[AddComponentMenu("Utils/UI/AutoScroll")]
public class AutoScroll : MonoBehaviour
{
    #region Variables

    public UIScrollList list;

    public float speedModifier = 0.05f;

    private float mPosition = 0;
    private bool startScroll = false;

    #endregion

    #region Properties

    public float position
    {
        get
        {
            return mPosition;
        }
    }

    public bool canScroll
    {
        set
        {
            startScroll = value;
        }

        get
        {
            return startScroll;
        }
    }

    #endregion

    #region Methods

    private void Update()
    {
        if (startScroll)
        {
            // The list gets the position before it is advanced, so it shows the previous frame's
            // value.
            list.ScrollPosition = mPosition;
            // At the default 0.05, one pass from 0 to 1 takes about 20 seconds.
            mPosition += Time.smoothDeltaTime * speedModifier;

            if (mPosition >= 1)
            {
                mPosition = 0;
            }
        }
    }

    public void Reset()
    {
        mPosition = 0;
        list.ScrollPosition = 0;
        startScroll = false;
    }

    #endregion

}
