// Stand-in for the Unity engine (UnityEngine.Camera): a perspective camera with real projection math; Render draws nothing.
using System;

namespace UnityEngine
{
    /// <summary>Perspective camera looking along its transform's forward; screen pixels from the bottom-left.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera tagged "MainCamera" on an active scene object, else null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        public void Render() { }

        // Half extents of the view at depth 1.
        private float HalfHeight => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        /// <summary>Viewport point (0..1 from the bottom-left); z is the depth along the camera's forward.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight * l.z;
            return new Vector3(0.5f + 0.5f * l.x / (h * aspect), 0.5f + 0.5f * l.y / h, l.z);
        }

        /// <summary>Screen pixel point (origin bottom-left); z is the depth along the camera's forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        // Camera-space direction (z = 1) through a screen pixel.
        private Vector3 LocalDirection(Vector3 s)
        {
            float h = HalfHeight;
            return new Vector3((2f * s.x / pixelWidth - 1f) * h * aspect, (2f * s.y / pixelHeight - 1f) * h, 1f);
        }

        /// <summary>World point at the given pixel whose depth along the camera's forward is s.z.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            transform.position + transform.rotation * (LocalDirection(s) * s.z);

        /// <summary>Ray from the camera position through the pixel.</summary>
        public Ray ScreenPointToRay(Vector3 s) =>
            new Ray(transform.position, transform.rotation * LocalDirection(s));
    }
}
