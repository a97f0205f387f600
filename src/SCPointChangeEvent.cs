/*
 * A serializable UnityEvent with one int argument, so the Inspector can show it.
 */
using UnityEngine.Events;

[System.Serializable]
public class SCPointChangeEvent : UnityEvent<int>
{
}
