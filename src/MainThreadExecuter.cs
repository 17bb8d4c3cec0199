/*
 * Lets any thread hand work to the Unity loop. AddTask enqueues under a lock onto a static queue
 * shared by every instance, and FixedUpdate dequeues at most one task per physics step and runs it
 * there. The three Task classes wrap a plain action, an action with a bound argument, or a
 * function whose result is passed to a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainThreadExecuter : MonoBehaviour
{
    static readonly Queue<IExecutable> _executableTasks = new Queue<IExecutable>();
    static readonly object _syncObject = new object();

    public static void AddTask(IExecutable exe)
    {
        lock (_syncObject)
        {
            _executableTasks.Enqueue(exe);
        }
    }


    private void FixedUpdate()
    {
        IExecutable task = null;
        lock (_syncObject)
        {
            if (_executableTasks.Count > 0)
            {
                task = _executableTasks.Dequeue();
            }
        }

        // Execute runs outside the lock, so other threads can keep adding tasks while it works.
        if (task != null)
        {
            task.Execute();
        }
    }

}

public class Task : IExecutable
{
    readonly Action _action;

    public Task(Action action)
    {
        _action = action;
    }

    public void Execute()
    {
        _action();
    }
}

public class Task<T> : IExecutable
{
    readonly Action<T> _action;
    readonly T _param;

    public Task(Action<T> action, T param)
    {
        _param = param;
        _action = action;
    }

    public void Execute()
    {
        _action(_param);
    }
}

public class Task<T, TResult> : IExecutable
{
    readonly Func<T, TResult> _func;
    readonly Action<TResult> _callback;
    readonly T _param;

    public Task(Func<T, TResult> func, T param, Action<TResult> callback)
    {
        _param = param;
        _func = func;
        _callback = callback;
    }

    public void Execute()
    {
        // The function and its callback run in the same call, inside FixedUpdate.
        var result = _func(_param);
        _callback(result);
    }
}
