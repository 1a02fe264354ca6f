/*
 * Hides and reveals registered items by their distance from an origin transform, calling
 * EnterPersonalBoundary when an item comes close and ExitPersonalBoundary when it moves away
 * again. Tick must be called repeatedly to re-evaluate; between calls, itemsInBoundary remembers
 * which items have been entered, so every enter is later paired with one exit. Removing an item,
 * clearing the registrations or disabling the settings raises exit for any item still inside.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Meldator.PersonalBoundary
{
    public class PersonalBoundaryManager
    {
        private readonly PersonalBoundrySettings personalBoundarySettings;
        private readonly Transform personalBoundaryOrigin;

        /// <summary>
        /// Items whose most recent event was an enter.
        /// </summary>
        private readonly HashSet<IPersonalBoundaryAware> itemsInBoundary = new HashSet<IPersonalBoundaryAware>();
        /// <summary>
        /// Items checked on every Tick; being a list, an item added twice is checked twice per
        /// Tick.
        /// </summary>
        private readonly List<IPersonalBoundaryAware> itemsEffectedByPersonalBoundaries = new List<IPersonalBoundaryAware>();

        public PersonalBoundaryManager(PersonalBoundrySettings personalBoundarySettings, Transform personalBoundaryOrigin)
        {
            this.personalBoundarySettings = personalBoundarySettings;
            this.personalBoundaryOrigin = personalBoundaryOrigin;
        }

        public void Tick()
        {
            if (personalBoundarySettings.enabled)
            {
                // removes flicker
                var hideDistance = personalBoundarySettings.range * (1.0f - personalBoundarySettings.flickerMargin);
                var showDistance = personalBoundarySettings.range * (1.0f + personalBoundarySettings.flickerMargin);

                // Squared thresholds let the loop compare sqrMagnitude without a square root. With
                // range 1 and margin 0.02, an item hides below 0.98 and shows above 1.02; between
                // the two it keeps its state.
                var hideDistanceSquared = hideDistance * hideDistance;
                var showDistanceSquared = showDistance * showDistance;

                Vector3 personalBoundaryOriginPosition = personalBoundaryOrigin.position;

                for (int i = 0; i < itemsEffectedByPersonalBoundaries.Count; i++)
                {
                    IPersonalBoundaryAware item = itemsEffectedByPersonalBoundaries[i];
                    float distanceSquared = (personalBoundaryOriginPosition - item.GetTransform().position).sqrMagnitude;
                    var shouldHide = distanceSquared < hideDistanceSquared;
                    var shouldShow = distanceSquared > showDistanceSquared;

                    // Skips the origin's own transform so the owner never hides itself.
                    if (personalBoundaryOrigin != item.GetTransform())
                    {
                        if (!ItemIsHidden(item) && shouldHide) HideItem(item);
                        if (ItemIsHidden(item) && shouldShow) ShowItem(item);
                    }
                }
            }
            else
            {
                // remove hidden objects when the boundary is disabled
                foreach (IPersonalBoundaryAware item in itemsInBoundary)
                {
                    // Every hidden item is exited before the set is emptied, so re-enabling starts
                    // with all items shown.
                    item.ExitPersonalBoundary();
                }

                itemsInBoundary.Clear();
            }
        }

        private bool ItemIsHidden(IPersonalBoundaryAware item)
        {
            return itemsInBoundary.Contains(item);
        }

        private void HideItem(IPersonalBoundaryAware item)
        {
            itemsInBoundary.Add(item);
            item.EnterPersonalBoundary();
        }

        private void ShowItem(IPersonalBoundaryAware item)
        {
            itemsInBoundary.Remove(item);
            item.ExitPersonalBoundary();
        }

        public void AddItemEffectedByPersonalBoundaries(IPersonalBoundaryAware item)
        {
            itemsEffectedByPersonalBoundaries.Add(item);
        }

        public void ClearItemsEffectedByPersonalBoundaries()
        {
            // Exits are raised before both collections are cleared, so no listener keeps an
            // unpaired enter.
            foreach (IPersonalBoundaryAware item in itemsInBoundary)
            {
                item.ExitPersonalBoundary();
            }

            itemsInBoundary.Clear();
            itemsEffectedByPersonalBoundaries.Clear();
        }

        public void RemoveItemEffectedByPersonalBoundaries(IPersonalBoundaryAware item)
        {
            // Exits a hidden item first so it doesn't stay in itemsInBoundary after it stops being
            // checked; List.Remove drops only the first occurrence.
            if (ItemIsHidden(item)) ShowItem(item);
            itemsEffectedByPersonalBoundaries.Remove(item);
        }

        public List<IPersonalBoundaryAware> GetItemsEffectedByPersonalBoundaries()
        {
            // Returns the live list, so a caller's changes alter what Tick checks.
            return itemsEffectedByPersonalBoundaries;
        }
    }
}
