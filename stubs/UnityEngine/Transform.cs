// Stand-in for Unity's engine: positions and rotations, with a child following its parent.
namespace UnityEngine
{
    /** Translations are in world space, the only space the game moves in. */
    public enum Space
    {
        World
    }

    public sealed class Transform : Component
    {
        private Transform _parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /** Setting the parent keeps the world position and rotation. */
        public Transform parent
        {
            get { return _parent; }
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                _parent = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            // Unlike Unity, position ignores scale: there is no scale here, so a parent's scale
            // never stretches a child's offset.
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += translation;
        }

        /** Turns by Euler angles in degrees, in local space. */
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /** Turns about z, then x, then y. */
        public static Quaternion Euler(float x, float y, float z)
        {
            return about(0, 1, 0, y) * about(1, 0, 0, x) * about(0, 0, 1, z);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = 2f * cross(u, v);
            return v + q.w * t + cross(u, t);
        }

        private static Quaternion about(float ax, float ay, float az, float degrees)
        {
            float half = degrees * Mathf.Deg2Rad * 0.5f, s = (float)System.Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)System.Math.Cos(half));
        }

        private static Vector3 cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
}
