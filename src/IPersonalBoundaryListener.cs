/*
 * Receives enter and exit notifications carrying the specific MonoBehaviour that crossed the
 * boundary.
 */
using UnityEngine;

namespace Meldator.PersonalBoundary
{
    public interface IPersonalBoundaryListener<T> where T : MonoBehaviour
    {
        void EnterPersonalBoundary(T avatarThatEnteredBoundary);

        void ExitPersonalBoundary(T objectThatExitedBoundary);
    }
}
