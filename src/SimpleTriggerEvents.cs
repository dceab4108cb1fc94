/*
 * Forwards trigger enter, stay and exit callbacks to UnityEvents set in the inspector. It does so
 * only for colliders whose object has an FPSPlayer component or the Player tag.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class SimpleTriggerEvents : MonoBehaviour
{
    [Header("Trigger Enter Event")]
    public UnityEvent triggerEnterEvent;

    [Header ("Trigger Stay Event")]
    public UnityEvent triggerStayEvent;

    [Header ("Trigger Exit Event")]
    public UnityEvent triggerExitEvent;

    void OnTriggerEnter (Collider col)
    {
        if (col.transform.gameObject.GetComponent<FPSPlayer>() != null || col.transform.tag.Equals("Player"))
        {
            triggerEnterEvent.Invoke();
        }
    }

    /// <summary>
    /// Called on every physics step while the player remains inside the trigger, so the stay event
    /// repeats.
    /// </summary>
    void OnTriggerStay (Collider col)
    {
        if (col.transform.gameObject.GetComponent<FPSPlayer>() != null || col.transform.tag.Equals("Player"))
        {
            triggerStayEvent.Invoke();
        }
    }

    void OnTriggerExit (Collider col)
    {
        if (col.transform.gameObject.GetComponent<FPSPlayer>() != null || col.transform.tag.Equals("Player"))
        {
            triggerExitEvent.Invoke();
        }
    }

}
