// Stand-in for Unity's Animator and RuntimeAnimatorController. A controller lists states, each with a
// length and events (time, method name); playing a state sends its events to the object's behaviours
// at their times, and a state that gives a scale leaves the object at that scale when it ends. A
// controller's default state plays when the object becomes active.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal class State
        {
            public float length;
            public Vector3? scale;
            public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        }

        internal string m_Default;
        internal Dictionary<string, State> m_States = new Dictionary<string, State>();

        internal RuntimeAnimatorController(JsonObject json)
        {
            m_Default = (string)json["default"];
            foreach (JsonNode node in json["states"].AsArray())
            {
                State state = new State { length = (float)node["length"] };
                JsonArray scale = node["scale"] as JsonArray;
                if (scale != null)
                {
                    state.scale = new Vector3((float)scale[0], (float)scale[1], (float)scale[2]);
                }
                if (node["events"] != null)
                {
                    foreach (JsonNode e in node["events"].AsArray())
                    {
                        state.events.Add(new KeyValuePair<float, string>((float)e["time"], (string)e["function"]));
                    }
                }
                m_States[(string)node["name"]] = state;
            }
        }
    }

    public class Animator : Behaviour
    {
        private static List<Animator> s_Playing = new List<Animator>();

        public RuntimeAnimatorController runtimeAnimatorController;

        [NonSerialized]
        private RuntimeAnimatorController.State m_State;
        [NonSerialized]
        internal string m_StateName;
        [NonSerialized]
        private float m_Time;
        [NonSerialized]
        private int m_NextEvent;

        // An unknown state does nothing.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            RuntimeAnimatorController.State state;
            if (runtimeAnimatorController == null || !runtimeAnimatorController.m_States.TryGetValue(stateName, out state))
            {
                return;
            }
            m_State = state;
            m_StateName = stateName;
            m_Time = normalizedTime * state.length;
            m_NextEvent = state.events.FindAll(e => e.Key < m_Time).Count;
            if (!s_Playing.Contains(this))
            {
                s_Playing.Add(this);
            }
        }

        public void Stop()
        {
            m_State = null;
            m_StateName = null;
            s_Playing.Remove(this);
        }

        // Becoming active starts the animator afresh, in its default state where it names one.
        internal void PlayDefault()
        {
            Stop();
            if (runtimeAnimatorController != null && runtimeAnimatorController.m_Default != null)
            {
                Play(runtimeAnimatorController.m_Default, -1, 0);
            }
        }

        internal static void Step()
        {
            foreach (Animator a in s_Playing.ToArray())
            {
                a.m_Time += Time.deltaTime;
                while (a.m_State != null && a.m_NextEvent < a.m_State.events.Count && a.m_State.events[a.m_NextEvent].Key <= a.m_Time)
                {
                    if (a == null || !a.isActiveAndEnabled)
                    {
                        a.m_State = null;
                        break;
                    }
                    string function = a.m_State.events[a.m_NextEvent++].Value;
                    foreach (Component c in a.gameObject.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour)
                        {
                            PlayerLoop.Send(c, function);
                        }
                    }
                }
                if (a.m_State == null || a.m_NextEvent >= a.m_State.events.Count && (a.m_State.scale == null || a.m_Time >= a.m_State.length))
                {
                    // The last state played stays the animator's state; only its events and scale are done.
                    if (a != null && a.isActiveAndEnabled && a.m_State != null && a.m_State.scale != null)
                    {
                        a.transform.localScale = a.m_State.scale.Value;
                    }
                    s_Playing.Remove(a);
                }
            }
        }
    }
}
