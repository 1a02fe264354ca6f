/*
 * On/off switch, radius and hysteresis fraction read by the manager.
 */
namespace Meldator.PersonalBoundary
{
    public class PersonalBoundrySettings
    {
        public bool enabled = true;

        public float range = 1;
        public float flickerMargin = 0.02f;
    }
}
