/*
 * Subscription follows the component's enabled state: OnEnable registers the stored callback and
 * OnDisable unregisters it, again on every toggle.
 */
using UnityEngine;

namespace Sydelio.Common
{
    public class EvenBusDisableSubscriber  : EventBusSubscriberBase
    {
        void OnEnable()
        {
            subscribeCaller?.Invoke(true);
        }

        void OnDisable()
        {
            subscribeCaller?.Invoke(false);
        }   

        // A disabled subscriber waits for its next enable.
        protected override bool SubscribesAtOnce { get { return enabled && gameObject.activeInHierarchy; } }
    }
}
