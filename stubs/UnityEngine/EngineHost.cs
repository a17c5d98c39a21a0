// Stand-in for the Unity engine's player loop (the engine itself is not here): the host (the
// example and the tests) runs frames, hands in a touch or the back key for one frame and sends the
// application's pause and quit. Reset starts a fresh run on a fresh device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Clicks and the device's services' answers (billing), delivered at the start of the next frame.
        internal static Queue<Action> ms_NextFrame = new Queue<Action>();

        public static void RunFrame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            for (int i = ms_NextFrame.Count; i > 0; --i)
            {
                ms_NextFrame.Dequeue()();
            }
            foreach (Behaviour behaviour in Behaviours())
            {
                if (behaviour.m_Running && !behaviour.m_Started)
                {
                    behaviour.m_Started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (Behaviour behaviour in Behaviours())
            {
                if (behaviour.m_Running && behaviour.m_Started)
                {
                    behaviour.Send("Update");
                }
            }
            Input.ms_Touch = null;
            Input.ms_Back = false;
        }

        public static void Touch(float x, float y)
        {
            Input.ms_Touch = new Touch { position = new Vector2(x, y), phase = TouchPhase.Began };
        }

        // The event system: a touch on the button's screen point, which clicks it early in the next frame.
        public static void Click(UI.Button button, Camera camera)
        {
            Vector3 l_Point = camera.WorldToScreenPoint(button.transform.position);
            Touch(l_Point.x, l_Point.y);
            ms_NextFrame.Enqueue(button.onClick.Invoke);
        }

        public static void PressBack()
        {
            Input.ms_Back = true;
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (Behaviour behaviour in Behaviours())
            {
                behaviour.Send("OnApplicationPause", paused);
            }
        }

        public static void SendApplicationQuit()
        {
            foreach (Behaviour behaviour in Behaviours())
            {
                behaviour.Send("OnApplicationQuit");
            }
        }

        public static void Reset()
        {
            foreach (GameObject obj in GameObject.ms_All)
            {
                obj.m_Destroyed = true;
                obj.m_Components.ForEach(c => c.m_Destroyed = true);
            }
            GameObject.ms_All.Clear();
            ms_NextFrame.Clear();
            Time.frameCount = 0;
            Time.time = 0.0f;
            Input.ms_Touch = null;
            Input.ms_Back = false;
            PlayerPrefs.ms_Values.Clear();
            Application.platform = RuntimePlatform.Android;
            Soomla.Store.StoreInventory.ms_Balances.Clear();
            Soomla.Store.SoomlaStore.ms_Paid.Clear();
            Soomla.Store.SoomlaStore.BillingAnswersPaid = false;
            ElneRex.FatApp.ms_Instance = new ElneRex.FatApp();
            ElneRex.FFSocial.cNativeSocial.Agent = new ElneRex.FFSocial.cNativeSocial();
        }

        static List<Behaviour> Behaviours()
        {
            return GameObject.ms_All.ToArray().SelectMany(g => g.m_Components.OfType<Behaviour>()).ToList();
        }
    }
}
