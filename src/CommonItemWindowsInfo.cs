/*
 * MoveBack and MoveForward have empty bodies, so calling either has no effect.
 */
using UnityEngine;

public class CommonItemWindowsInfo
{
    public void MoveBack()
    {
    }

    /// <summary>フリック関数</summary>
    public void MoveForward()
    {
    }
}
