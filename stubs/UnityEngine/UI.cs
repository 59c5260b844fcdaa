// Stand-in for the Unity engine, not Unity's code: UnityEvent and the UI's Button, Slider, Text
// and Image. Nothing is drawn; the host reads their state.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        /// <summary>An exception from a listener is logged and the rest still run.</summary>
        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
            {
                try
                {
                    listener();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    /// <summary>value is held between 0 and maxValue.</summary>
    public class Slider : MonoBehaviour
    {
        float max = 1;
        float current;

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, 0, max); }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
