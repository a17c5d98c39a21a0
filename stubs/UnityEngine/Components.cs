// Stand-in for the Unity engine's built-in components (the engine itself is not here). Plain: a
// camera maps world units one to one onto screen pixels around its position; sound is a print;
// an animator plays a triggered transition for one frame and then sends its clip's end event.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(position.x - eye.x + Screen.width / 2.0f, position.y - eye.y + Screen.height / 2.0f, position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1.0f;
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 eye = cam.transform.position, centre = rect.position;
            Vector2 local = new Vector2(screenPoint.x - Screen.width / 2.0f + eye.x - centre.x, screenPoint.y - Screen.height / 2.0f + eye.y - centre.y);
            return rect.rect.Contains(local);
        }
    }

    public class Animator : Behaviour
    {
        // The event at the end of each trigger's clip, as the scene's animations name them.
        public Dictionary<string, string> m_ClipEndEvents = new Dictionary<string, string>();

        string m_Trigger;
        int m_TriggerFrame;

        public void SetTrigger(string trigger)
        {
            m_Trigger = trigger;
            m_TriggerFrame = Time.frameCount;
        }

        void Update()
        {
            string l_Event;
            if (m_Trigger != null && Time.frameCount > m_TriggerFrame && m_ClipEndEvents.TryGetValue(m_Trigger, out l_Event))
            {
                m_Trigger = null;
                gameObject.SendMessage(l_Event);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1.0f;
        bool m_Playing, m_Paused;

        public bool isPlaying { get { return m_Playing && !m_Paused; } }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            Console.WriteLine("[AudioSource] " + gameObject.name + " plays " + (clip ? clip.name : "nothing") + " at pitch " + pitch);
        }

        public void Stop() { m_Playing = false; }
        public void Pause() { m_Paused = true; }
        public void UnPause() { m_Paused = false; }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        Material m_Material;

        // Each renderer gets its own material on first use.
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
        }
    }
}
