// Stand-in for the Unity engine: the camera, 2D hit tests, and the components and assets that
// src/ uses. Nothing is drawn or played here: what a player would see or hear is printed as a line.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The fixed screen, in pixels; the camera is orthographic.
        private const float Width = 1280, Height = 720;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Height;
            var centre = transform.position;
            return new Vector3(centre.x + (position.x - Width / 2) * unit, centre.y + (position.y - Height / 2) * unit, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Height;
            var centre = transform.position;
            return new Vector3((position.x - centre.x) / unit + Width / 2, (position.y - centre.y) / unit + Height / 2, position.z - centre.z);
        }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 point)
        {
            var centre = transform.position;
            return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The point test that src/ makes (no direction, no distance): the first active collider
        /// that contains the origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            return new RaycastHit2D { collider = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(b => b.enabled && b.Contains(origin)) };
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger)
        {
            Console.WriteLine(name + " animates: " + trigger);
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public enum CursorMode
    {
        ForceSoftware
    }

    public static class Cursor
    {
        private static Texture2D current;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            if (texture != current)
            {
                current = texture;
                Console.WriteLine("cursor: " + (texture == null ? "arrow" : texture.name));
            }
        }
    }

    // Blank placeholders: no picture, sound or drawing here.
    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
    }
}
