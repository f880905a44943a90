// Stand-in for the Unity engine (UnityEngine.Rect, UnityEngine.Ray): a 2D rectangle and a 3D ray.
using System;

namespace UnityEngine
{
    /// <summary>Rectangle given by x, y (minimum corner), width and height.</summary>
    [Serializable]
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    /// <summary>Half-line from origin along a normalized direction.</summary>
    public struct Ray
    {
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin;

        public Vector3 direction
        {
            get { return _direction; }
        }
    }
}
