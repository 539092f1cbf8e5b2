/*
 * Moves a highlight over a grid of buttons using arrow keys, analogue stick and d-pad. Each frame,
 * Update caches the chosen player's stick and d-pad values in fields and places the highlight on
 * the current cell. Then CheckVertical and CheckHorizontal start a DelayButtonChange coroutine
 * once an axis passes ±0.9. Arrow keys and the coroutine both change the cell through UpdateRow
 * and UpdateColumn, which clamp it to the grid. The shared startedButton flag stops a new stick
 * step from starting while one is pending. Vertical and Horizontal modes use only the first row.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Utils/UI/MenuNavigation")]
public class MenuNavigation : MonoBehaviour
{
    #region Classes

    /// <summary>
    /// One row of the grid; columns holds the button transforms in index order, and rows may differ
    /// in length.
    /// </summary>
    [System.Serializable]
    public class NavigationRow
    {
        public Transform[] columns;
    }

    #endregion

    #region Enums

    /// <summary>
    /// Vertical and Horizontal both move along row 0 with one pair of arrows and one axis; Both
    /// moves over the full grid.
    /// </summary>
    public enum NavDirection
    {
        Vertical,
        Horizontal,
        Both
    }

    /// <summary>
    /// All reads the combined controls; Player1 to Player4 read that single player's controls.
    /// </summary>
    public enum PlayerInput
    {
        All,
        Player1,
        Player2,
        Player3,
        Player4
    }

    #endregion

    #region Variables

    public PlayerInput pInput;
    public NavDirection direction;
    public Transform buttonHighlight;

    public bool removeLastButton = false;

    /// <summary>
    /// When false, Update returns at once, so neither the highlight nor the indices change.
    /// </summary>
    private bool m_canUse = true;
    public NavigationRow[] rows;

    /// <summary>
    /// True while a stick step is pending; the Check methods return without starting another
    /// coroutine while it is set.
    /// </summary>
    private bool startedButton = false;
    /// <summary>
    /// Refreshed by Update every frame for its mode and read by the Check methods and
    /// DelayButtonChange.
    /// </summary>
    private float LS_X, LS_Y;
    private float DP_X, DP_Y;

    /// <summary>
    /// Current cell; UpdateRow and UpdateColumn keep both within the grid, and Reset only sets them
    /// to 0.
    /// </summary>
    private int mRowIndex = 0;
    private int mColumnIndex = 0;

    #endregion

    #region Properties

    public bool canUse
    {
        set
        {
            m_canUse = value;
        }

        get
        {
            return m_canUse;
        }
    }
    
    /// <summary>
    /// Same value as ColumnIndex.
    /// </summary>
    public int buttonPosition
    {
        get
        {
            return mColumnIndex;
        }
    }

    public int ColumnIndex
    {
        get
        {
            return mColumnIndex;
        }
    }

    public int RowIndex
    {
        get
        {
            return mRowIndex;
        }
    }

    /// <summary>
    /// Only correct when every row is as wide as the first.
    /// </summary>
    public int TableIndex
    {
        get
        {
            // Row times the width of the first row, plus the column: row 1, column 1 of a two-wide
            // table gives 3.
            return RowIndex * rows[0].columns.Length + ColumnIndex;
        }
    }

    #endregion

    #region MonoBehaviour Methods

    /// <summary>
    /// Places the highlight on the first button before any input; rows[0] must have at least one
    /// column.
    /// </summary>
    private void Start()
    {
        MoveHightlight(buttonHighlight, rows[0].columns[0]);
    }

    private void Update()
    {
        if (!canUse) return;

        switch (direction)
        {
            case NavDirection.Vertical:
                LS_Y = Get_LS_Y();
                DP_Y = Get_DP_Y();

                // The highlight is placed before input is handled, so a change made this frame
                // shows on the next frame.
                MoveHightlight(buttonHighlight, rows[0].columns[mColumnIndex]);
                CheckVertical();

                // Up lowers the column index, the same way a stick pushed up does.
                if (Input.GetKeyDown(KeyCode.UpArrow)) UpdateColumn(true);

                if (Input.GetKeyDown(KeyCode.DownArrow)) UpdateColumn(false);
                break;

            case NavDirection.Horizontal:
                LS_X = Get_LS_X();
                DP_X = Get_DP_X();

                // Left lowers the column index, right raises it.
                MoveHightlight(buttonHighlight, rows[0].columns[mColumnIndex]);
                CheckHorizontal();

                if (Input.GetKeyDown(KeyCode.LeftArrow)) UpdateColumn(true);

                if (Input.GetKeyDown(KeyCode.RightArrow)) UpdateColumn(false);
                break;

            case NavDirection.Both:
                LS_X = Get_LS_X();
                LS_Y = Get_LS_Y();

                DP_X = Get_DP_X();
                DP_Y = Get_DP_Y();

                // Only this mode uses mRowIndex to choose the row.
                MoveHightlight(buttonHighlight, rows[mRowIndex].columns[mColumnIndex]);

                CheckVertical();
                CheckHorizontal();

                // Up lowers the row index and left lowers the column index, matching the stick
                // directions in DelayButtonChange.
                if (Input.GetKeyDown(KeyCode.UpArrow)) UpdateRow(true);

                if (Input.GetKeyDown(KeyCode.DownArrow)) UpdateRow(false);

                if (Input.GetKeyDown(KeyCode.LeftArrow)) UpdateColumn(true);

                if (Input.GetKeyDown(KeyCode.RightArrow)) UpdateColumn(false);
                break;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Positive X starts a step with true, negative X with false.
    /// </summary>
    private void CheckHorizontal()
    {
        // Either source past 0.9 counts: for example, a stick at 0.95 with the d-pad at 0 triggers
        // a step.
        if (LS_X >= 0.9f || DP_X >= 0.9f)
        {
            // Returning here skips the negative test as well while a step is pending.
            if (startedButton) return;

            StartCoroutine(DelayButtonChange(true));
        }

        if (LS_X <= -0.9f || DP_X <= -0.9f)
        {
            if (startedButton) return;

            StartCoroutine(DelayButtonChange(false));
        }
    }

    /// <summary>
    /// Positive Y starts a step with true. In Both mode this runs before CheckHorizontal, so a
    /// diagonal push starts its coroutine here.
    /// </summary>
    private void CheckVertical()
    {
        if (LS_Y >= 0.9f || DP_Y >= 0.9f)
        {
            if (startedButton) return;

            StartCoroutine(DelayButtonChange(true));
        }

        if (LS_Y <= -0.9f || DP_Y <= -0.9f)
        {
            if (startedButton) return;

            StartCoroutine(DelayButtonChange(false));
        }        
    }

    /// <summary>
    /// Puts the highlight at the button's x and y, with z 0.01 lower so it sits apart in depth from
    /// the button.
    /// </summary>
    public void MoveHightlight(Transform highlight, Transform button)
    {
        highlight.position = new Vector3 (button.position.x, button.position.y, button.position.z - 0.01f);
    }

    /// <summary>
    /// Moves once, then waits 0.1 s while the input is held and clears startedButton, so a held
    /// input steps again from the next coroutine. In Both mode each step only follows a held input.
    /// </summary>
    public IEnumerator DelayButtonChange(bool decrease)
    {
        // Set before anything else, so Check calls on later frames return early until the flag is
        // cleared.
        startedButton = true;

        switch (direction)
        {
            // decrease is true for a push up, and up lowers the column index.
            case NavDirection.Vertical:
                UpdateColumn(decrease);
                // The first part of a coroutine runs inside StartCoroutine, so this test sees the
                // same cached values that started it.
                if (decrease ? (LS_Y >= 0.9f || DP_Y >= 0.9f) : (LS_Y <= -0.9f || DP_Y <= -0.9f))
                {
                    yield return new WaitForSeconds(0.1f);
                    startedButton = false;
                }
                break;

            // The column moves opposite to decrease: a positive X passes true and raises the
            // column, like the right arrow.
            case NavDirection.Horizontal:
                UpdateColumn(!decrease);
                if (decrease ? (LS_X >= 0.9f || DP_X >= 0.9f) : (LS_X <= -0.9f || DP_X <= -0.9f))
                {
                    yield return new WaitForSeconds(0.1f);
                    startedButton = false;
                }
                break;

            // X and Y are handled one after the other, waiting 0.1 s after each. For example,
            // up-right started by CheckVertical calls UpdateColumn(false) and then, if up is still
            // held, UpdateRow(true).
            case NavDirection.Both:
                if (decrease)
                {
                    if (LS_X >= 0.9f || DP_X >= 0.9f)
                    {
                        UpdateColumn(!decrease);
                        yield return new WaitForSeconds(0.1f);
                        startedButton = false;
                    }
                    // After the first wait, the fields hold newer values, because Update refreshes
                    // them every frame.
                    if (LS_Y >= 0.9f || DP_Y >= 0.9f)
                    {
                        UpdateRow(decrease);
                        yield return new WaitForSeconds(0.1f);
                        startedButton = false;
                    }
                }
                else
                {
                    if (LS_X <= -0.9f || DP_X <= -0.9f)
                    {
                        UpdateColumn(!decrease);
                        yield return new WaitForSeconds(0.1f);
                        startedButton = false;
                    }
                    if (LS_Y <= -0.9f || DP_Y <= -0.9f)
                    {
                        UpdateRow(decrease);
                        yield return new WaitForSeconds(0.1f);
                        startedButton = false;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Steps the row by one and clamps it to 0..rows.Length-1; decrease moves toward row 0. For
    /// example, with 3 rows at index 2, an increase gives 3, which is clamped back to 2.
    /// </summary>
    private void UpdateRow(bool decrease)
    {
        if (decrease)
        {
            mRowIndex--;
           
            if (mRowIndex <= 0)
            {
                mRowIndex = 0;
            }
        }
        else
        {
            mRowIndex++;

            if (mRowIndex >= RowMax())
            {
                mRowIndex = RowMax();
            }
        }

        // The column index may be past the end of the new row.
        if (mColumnIndex >= ColumnMax(rows[mRowIndex]))
        {
            // For example, moving from a 4-wide row at column 3 to a 2-wide row drops the column
            // to 1.
            mColumnIndex = ColumnMax(rows[mRowIndex]);
        }
    }

    /// <summary>
    /// Steps the column by one within the current row; decrease moves toward column 0, and the
    /// index clamps at both ends.
    /// </summary>
    private void UpdateColumn(bool decrease)
    {
        if (decrease)
        {
            mColumnIndex--;

            if (mColumnIndex <= 0)
            {
                mColumnIndex = 0;
            }
        }
        else
        {
            mColumnIndex++;

            // Uses the current row's length; UpdateRow re-clamps it after a row change.
            if (mColumnIndex >= ColumnMax(rows[mRowIndex]))
            {
                mColumnIndex = ColumnMax(rows[mRowIndex]);
            }
        }
    }

    /// <summary>
    /// Returns the column to 0 but keeps the row.
    /// </summary>
    public void Reset()
    {
        Reset(false);
    }

    /// <summary>
    /// resetBoth also returns the row to 0. The highlight follows on the next Update while canUse
    /// is true.
    /// </summary>
    public void Reset(bool resetBoth)
    {
        mColumnIndex = 0;
        if (resetBoth) 
            mRowIndex = 0;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Last valid column index of a row; a row with no columns gives -1.
    /// </summary>
    private int ColumnMax(NavigationRow row)
    {
        return (row.columns.Length - 1);
    }

    /// <summary>
    /// Last valid row index; an empty rows array gives -1.
    /// </summary>
    private int RowMax()
    {
        return (rows.Length - 1);
    }

    /// <summary>
    /// Reads left-stick X from the source chosen by pInput.
    /// </summary>
    private float Get_LS_X()
    {
        float value = 0;

        switch (pInput)
        {
            case PlayerInput.All:
                value = ControlsBase.InstanceBase.LS_X();
                break;

            case PlayerInput.Player1:
                value = ControlsBase.InstanceBase.player1.LS_X();
                break;

            case PlayerInput.Player2:
                value = ControlsBase.InstanceBase.player2.LS_X();
                break;

            case PlayerInput.Player3:
                value = ControlsBase.InstanceBase.player3.LS_X();
                break;

            case PlayerInput.Player4:
                value = ControlsBase.InstanceBase.player4.LS_X();
                break;
        }

        return value;
    }

    /// <summary>
    /// Same source choice as Get_LS_X, for left-stick Y.
    /// </summary>
    private float Get_LS_Y()
    {
        float value = 0;

        switch (pInput)
        {
            case PlayerInput.All:
                value = ControlsBase.InstanceBase.LS_Y();
                break;

            case PlayerInput.Player1:
                value = ControlsBase.InstanceBase.player1.LS_Y();
                break;

            case PlayerInput.Player2:
                value = ControlsBase.InstanceBase.player2.LS_Y();
                break;

            case PlayerInput.Player3:
                value = ControlsBase.InstanceBase.player3.LS_Y();
                break;

            case PlayerInput.Player4:
                value = ControlsBase.InstanceBase.player4.LS_Y();
                break;
        }

        return value;
    }

    /// <summary>
    /// Same source choice as Get_LS_X, for d-pad X.
    /// </summary>
    private float Get_DP_X()
    {
        float value = 0;

        switch (pInput)
        {
            case PlayerInput.All:
                value = ControlsBase.InstanceBase.DP_X();
                break;

            case PlayerInput.Player1:
                value = ControlsBase.InstanceBase.player1.DP_X();
                break;

            case PlayerInput.Player2:
                value = ControlsBase.InstanceBase.player2.DP_X();
                break;

            case PlayerInput.Player3:
                value = ControlsBase.InstanceBase.player3.DP_X();
                break;

            case PlayerInput.Player4:
                value = ControlsBase.InstanceBase.player4.DP_X();
                break;
        }

        return value;
    }

    /// <summary>
    /// Same source choice as Get_LS_X, for d-pad Y.
    /// </summary>
    private float Get_DP_Y()
    {
        float value = 0;

        switch (pInput)
        {
            case PlayerInput.All:
                value = ControlsBase.InstanceBase.DP_Y();
                break;

            case PlayerInput.Player1:
                value = ControlsBase.InstanceBase.player1.DP_Y();
                break;

            case PlayerInput.Player2:
                value = ControlsBase.InstanceBase.player2.DP_Y();
                break;

            case PlayerInput.Player3:
                value = ControlsBase.InstanceBase.player3.DP_Y();
                break;

            case PlayerInput.Player4:
                value = ControlsBase.InstanceBase.player4.DP_Y();
                break;
        }

        return value;
    }

    #endregion
}
