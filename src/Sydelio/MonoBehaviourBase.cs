/*
 * Base component that hides transform behind a cached reference, filled in Awake or on the first
 * read of the property.
 */
using UnityEngine;

namespace Sydelio
{
    public abstract class MonoBehaviourBase : MonoBehaviour
    {
        protected Transform CachedTransform;
        
        /// <summary>
        /// Being new rather than override, it applies only when called through this type or a
        /// subclass.
        /// </summary>
        public new Transform transform
        {
            get
            {
                if (CachedTransform == null)
                {
                    CachedTransform = base.transform;
                }
                return CachedTransform;
            }
        } 
        
        protected virtual void Awake()
        {
            if (CachedTransform == null)
            {
                CachedTransform = base.transform;
            }
        }
    }
}
