/*
 * Describes a transition by duration or by speed, with an optional running coroutine.
 */
using System;
using UnityEngine;

public class TransitionConfig
{
    public TransitionConfig(TimeSpan time, Coroutine currentCoroutine = null)
    {
        CurrentTransition = currentCoroutine; 
        Time = time;
    }

    public TransitionConfig(float speed, Coroutine currentCoroutine = null)
    {
        CurrentTransition = currentCoroutine; 
        Speed = speed;
    }

    /// <summary>
    /// Null unless the speed constructor is used, in which case Time stays zero.
    /// </summary>
    public float? Speed { get; private set; }
    public TimeSpan Time { get; private set; }
    public Coroutine CurrentTransition { get; private set; }
}
