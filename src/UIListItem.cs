using UnityEngine;

/// <summary>
/// One row of a UIList.
/// </summary>
public abstract class UIListItem : MonoBehaviour
{
    // Refreshes the row from the current save data.
    public abstract void ResetData();
}
