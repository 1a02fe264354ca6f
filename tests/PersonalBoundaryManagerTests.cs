/*
 * Tests that place avatars on the x axis around an origin avatar at zero, and check which enter
 * and exit events the manager reports, through a listener that records each call. Each test moves
 * avatars frame by frame with TickAt and compares the recorded sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Meldator.PersonalBoundary.Tests
{
    public class Avatar : MonoBehaviour
    {
    }

    /// <summary>
    /// Records each call as an ("enter" or "exit", avatar) pair, so tests compare order as well as
    /// content.
    /// </summary>
    public class RecordingListener : IPersonalBoundaryListener<Avatar>
    {
        public readonly List<(string, Avatar)> calls = new List<(string, Avatar)>();

        public void EnterPersonalBoundary(Avatar avatarThatEnteredBoundary)
        {
            calls.Add(("enter", avatarThatEnteredBoundary));
        }

        public void ExitPersonalBoundary(Avatar objectThatExitedBoundary)
        {
            calls.Add(("exit", objectThatExitedBoundary));
        }
    }

    public class PersonalBoundaryManagerTests
    {
        // defaults: range 1, flickerMargin 0.02, so hidden below 0.98 and shown beyond 1.02
        private readonly PersonalBoundrySettings settings = new PersonalBoundrySettings();
        private readonly Avatar me = new Avatar();
        private readonly RecordingListener listener = new RecordingListener();
        private readonly PersonalBoundaryManager manager;

        public PersonalBoundaryManagerTests()
        {
            this.manager = new PersonalBoundaryManager(settings, me.transform);
        }

        /// <summary>
        /// Starting at x = 3 puts the avatar outside the boundary before it is added, so adding it
        /// should cause no event.
        /// </summary>
        private PersonalBoundaryAwareGameObject<Avatar> Register(Avatar avatar)
        {
            avatar.transform.position = new Vector3(3, 0, 0);
            PersonalBoundaryAwareGameObject<Avatar> item = new PersonalBoundaryAwareGameObject<Avatar>(avatar, listener);
            manager.AddItemEffectedByPersonalBoundaries(item);
            return item;
        }

        private void TickAt(Avatar avatar, float x)
        {
            avatar.transform.position = new Vector3(x, 0, 0);
            manager.Tick();
        }

        [Fact]
        public void ItemEntersInsideAndExitsBeyondWithoutFlickerButNeverTheOrigin()
        {
            // The origin avatar stays at distance 0 from itself, yet the asserts below list only
            // other, so no event is expected for it.
            manager.AddItemEffectedByPersonalBoundaries(new PersonalBoundaryAwareGameObject<Avatar>(me, listener));
            Avatar other = new Avatar();
            Register(other);

            manager.Tick();
            Assert.Empty(listener.calls);
            // 0.5 is below 0.98, so other enters; the extra Tick at the same spot checks that no
            // second enter follows.
            TickAt(other, 0.5f);
            manager.Tick();
            // 1.0 lies between the two thresholds, so there is still no exit.
            TickAt(other, 1.0f);
            Assert.Equal(new[] { ("enter", other) }, listener.calls);
            // 1.5 is beyond 1.02 and exits; returning to 1.0 does not re-enter, since 1.0 is above
            // 0.98.
            TickAt(other, 1.5f);
            TickAt(other, 1.0f);
            Assert.Equal(new[] { ("enter", other), ("exit", other) }, listener.calls);
        }

        [Fact]
        public void DisablingLetsEveryHiddenItemExitOnce()
        {
            Avatar first = new Avatar();
            Avatar second = new Avatar();
            Register(first);
            Register(second);
            TickAt(first, 0.1f);
            TickAt(second, 0.2f);
            listener.calls.Clear();

            // Both items were inside; the two ticks must yield exactly one exit each, in either
            // order, since Contains ignores order.
            settings.enabled = false;
            manager.Tick();
            manager.Tick();
            Assert.Equal(2, listener.calls.Count);
            Assert.Contains(("exit", first), listener.calls);
            Assert.Contains(("exit", second), listener.calls);
        }

        [Fact]
        public void RemovedOrClearedItemsExitAndAreNoLongerTicked()
        {
            Avatar first = new Avatar();
            Avatar second = new Avatar();
            PersonalBoundaryAwareGameObject<Avatar> firstItem = Register(first);
            PersonalBoundaryAwareGameObject<Avatar> secondItem = Register(second);
            // Assert.Equal on sequences expects items back in the order they were added.
            Assert.Equal(new IPersonalBoundaryAware[] { firstItem, secondItem }, manager.GetItemsEffectedByPersonalBoundaries());
            TickAt(first, 0.1f);

            // The expected calls place first's exit before second's enter, and first gets no later
            // events although it stays at 0.1.
            manager.RemoveItemEffectedByPersonalBoundaries(firstItem);
            Assert.Equal(new IPersonalBoundaryAware[] { secondItem }, manager.GetItemsEffectedByPersonalBoundaries());
            TickAt(second, 0.1f);

            // Clearing should make second exit; the Tick after it must add no calls.
            manager.ClearItemsEffectedByPersonalBoundaries();
            manager.Tick();
            Assert.Equal(new[] { ("enter", first), ("exit", first), ("enter", second), ("exit", second) }, listener.calls);
            Assert.Empty(manager.GetItemsEffectedByPersonalBoundaries());
        }
    }
}
