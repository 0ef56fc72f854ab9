/*
 * Tracks when save data last changed and when it was last submitted. ShouldSubmit starts false
 * because changedDataTime begins at DateTime.MinValue.
 */
using System;
using UnityEngine;

public class MobageSaveControl
{
    public DateTime changedDataTime;
    public DateTime lastSubmitTime;

    public MobageSaveControl()
    {
        lastSubmitTime = DateTime.Now;
        changedDataTime = DateTime.MinValue;
    }

    public void NotifyChange()
    {
        changedDataTime = DateTime.Now;
    }

    public void SubmitData(DateTime submitTime)
    {
        lastSubmitTime = submitTime;
    }

    public bool ShouldSubmit()
    {
        // Equal times count as pending, so a submit time taken before the latest NotifyChange
        // keeps this true.
        return (changedDataTime >= lastSubmitTime);
    }
}
