/*
 * Pairs a background-loaded asset with a flag marking load completion.
 */
using System;
using UnityEngine;

public class LoadAsyncRequest
{
    public UnityEngine.Object asset;
    public bool isDone { get; set; }
}
