/*
 * Unity component that registers itself as Moba.Manager on Awake and owns the save tracker plus
 * lists of login, error and upgrade listeners. Other code queues actions with AddCallback, and
 * Update runs them every frame through ProcessCallbacks. Awake must run before any member is used,
 * since it creates the queue and the lists.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

using Mobage;

using GALBENO;

public class MobageManager : MonoBehaviour
{
    private List<Action> queueCallBacks;
    private MobageSaveControl saveControl;

    private List<Action> loginListeners;
    private List<Action<Mobage.Error>> errorListeners;
    private List<Action<Action>> upgradeListeners;

    public MobageSaveControl SaveControl
    {
        get { return saveControl; }
        set { saveControl = value; }
    }

    public List<Action> LoginListeners
    {
        get { return loginListeners; }
        set { loginListeners = value; }
    }

    public List<Action<Mobage.Error>> ErrorListeners
    {
        get { return errorListeners; }
        set { errorListeners = value; }
    }

    public List<Action<Action>> UpgradeListeners
    {
        get { return upgradeListeners; }
        set { upgradeListeners = value; }
    }

    void Awake()
    {
        saveControl = new MobageSaveControl();

        Moba.Manager = this;
        queueCallBacks = new List<Action>();

        Moba.HasLoginRequest = false;
        loginListeners = new List<Action>();
        errorListeners = new List<Action<Mobage.Error>>();
        upgradeListeners = new List<Action<Action>>();
    }

	// Update is called once per frame
	void Update()
	{
		ProcessCallbacks();
	}

    public void AddCallback(Action process)
    {
        queueCallBacks.Add(process);
    }

    public void NotifyChange()
    {
        SaveControl.NotifyChange();
    }

    public void ProcessCallbacks()
    {
        // Runs actions first in, first out. Actions queued while the loop runs execute in the same
        // pass because Count is checked each time.
        while (queueCallBacks.Count > 0)
        {
            try
            {
                queueCallBacks[0]();
            }
            catch (Exception e)
            {
                // The exception is logged and the loop moves on, so one failing action does not
                // block the rest. Removing it after the try keeps it from being retried.
                Debug.Log(e + " \n\n\n\n " + e.StackTrace);
            }
            queueCallBacks.RemoveAt(0);
        }
    }

    public void LoginEvent()
    {
        foreach (Action a in loginListeners)
        {
            // Null entries in the list are skipped rather than throwing.
            if (a != null)
            {
                a();
            }
        }
    }

    public void MobageErrorEvent(Mobage.Error error)
    {
        foreach (Action<Mobage.Error> a in errorListeners)
        {
            if (a != null)
            {
                a(error);
            }
        }
    }

    public void UpgradeAccountFlow(Action success)
    {
        foreach (Action<Action> a in upgradeListeners)
        {
            if (a != null)
            {
                a(success);
            }
        }
    }
}
