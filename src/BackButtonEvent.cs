/*
 * Forwards a back-button click to whatever listeners are wired into BackEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackButtonEvent : MonoBehaviour {

    public UnityEvent BackEvent;


    public void BackButtonClicked()
    {
        if (BackEvent != null)
            BackEvent.Invoke();
    }

}
