/*
 * Serializable UnityEvent types with no argument or one int, usable as inspector fields.
 */
using UnityEngine.Events;

public class Event 
{
    [System.Serializable]
    public class EventWithOutParam : UnityEvent
    {

    }

    [System.Serializable]
    public class EventWithSingleInt : UnityEvent<int>
    {

    }
}
