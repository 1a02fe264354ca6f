/*
 * Adapts any MonoBehaviour to IPersonalBoundaryAware, so the manager can track its position and
 * pass enter and exit events to a typed listener with that MonoBehaviour as the argument.
 */
using UnityEngine;

namespace Meldator.PersonalBoundary
{
    public class PersonalBoundaryAwareGameObject<T> : IPersonalBoundaryAware where T : MonoBehaviour
    {
        private readonly T monoBehaviour;
        private readonly IPersonalBoundaryListener<T> personalBoundaryListener;

        /// <summary>
        /// Neither argument is checked; a null listener only throws once a boundary event is
        /// raised.
        /// </summary>
        public PersonalBoundaryAwareGameObject(T monoBehaviour, IPersonalBoundaryListener<T> personalBoundaryListener)
        {
            this.monoBehaviour = monoBehaviour;
            this.personalBoundaryListener = personalBoundaryListener;
        }

        public Transform GetTransform()
        {
            // The manager reads this on every Tick, so distances follow the component's current
            // position.
            return monoBehaviour.transform;
        }

        public void EnterPersonalBoundary()
        {
            personalBoundaryListener.EnterPersonalBoundary(monoBehaviour);
        }

        public void ExitPersonalBoundary()
        {
            personalBoundaryListener.ExitPersonalBoundary(monoBehaviour);
        }
    }
}
