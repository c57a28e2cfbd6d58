/*
 * Lists the two control schemes, numbered from one instead of zero.
 */
using UnityEngine;

public enum ControlMode
{
    simple = 1,
    touch = 2,
}
