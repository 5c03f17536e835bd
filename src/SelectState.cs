/// <summary>
/// Selection states: steady SELECTED or DESELECTED, MOUSE_DOWN, and NEW_ variants combined with
/// Control and Shift.
/// </summary>
public enum SelectState
{
    SELECTED,
    DESELECTED,
    MOUSE_DOWN,
    NEW_SELECTED,
    NEW_DESELECTED,
    NEW_SELECTED_CONTROL,
    NEW_SELECTED_SHIFT,
    NEW_SELECTED_CONTROL_SHIFT,
    NEW_DESELECTED_CONTROL,
    NEW_DESELECTED_SHIFT,
    NEW_DESELECTED_CONTROL_SHIFT
}
