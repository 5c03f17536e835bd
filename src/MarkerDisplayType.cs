/*
 * A marker display choice: NONE is 0 and ALL is 1.
 */
using UnityEngine;

public enum MarkerDisplayType
{
    NONE,
    ALL
}
