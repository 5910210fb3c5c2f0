/*
 * Event delegate that passes a single untyped object to each handler.
 */
using UnityEngine;

public delegate void MyEventHandler (object obj);
