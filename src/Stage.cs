/*
 * Holds a stage Index that any code can read but only Stage itself can set.
 */
using System;
using UnityEngine;

public class Stage
{
    #region Properties

    public int Index { get; private set; }

    #endregion
}
