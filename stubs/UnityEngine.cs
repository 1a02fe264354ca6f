// Stand-in for the Unity engine: only the UnityEngine members that src/ calls, and what a caller needs to place things.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public class Transform
    {
        public Vector3 position { get; set; }
    }

    public class MonoBehaviour
    {
        /// <summary>
        /// New gives its own Transform here; Unity requires AddComponent.
        /// </summary>
        public Transform transform { get; } = new Transform();
    }
}
