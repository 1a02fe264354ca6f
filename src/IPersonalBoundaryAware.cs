/*
 * Contract for items a boundary manager can hide and reveal by distance.
 */
using UnityEngine;

namespace Meldator.PersonalBoundary
{
    public interface IPersonalBoundaryAware
    {
        Transform GetTransform();
        void EnterPersonalBoundary();
        void ExitPersonalBoundary();
    }
}
