/*
 * A serializable UnityEvent with one int argument, so the Inspector can show it.
 */
using UnityEngine.Events;

[System.Serializable]
public class MoneyChangeEvent : UnityEvent<int>
{
}
