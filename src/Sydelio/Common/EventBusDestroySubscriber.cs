/*
 * Subscription lasts until OnDestroy unregisters it; Awake registers only if a callback is already
 * stored.
 */
using UnityEngine;

namespace Sydelio.Common
{
    public class EventBusDestroySubscriber : EventBusSubscriberBase
    {
        void Awake()
        {
            subscribeCaller?.Invoke(true);
        }

        void OnDestroy()
        {
            subscribeCaller?.Invoke(false);
        }   
    }
}
