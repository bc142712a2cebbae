/*
 * Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): texts, images, input
 * fields and buttons. A text, an input field or an image prints one line when it changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>The same listeners, those on copied objects pointing at the copies.</summary>
        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            UnityEvent copy = new UnityEvent();
            foreach (UnityAction call in listeners)
            {
                Object target = call.Target as Object;
                copy.AddListener(target != null && map.ContainsKey(target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map[target], call.Method)
                    : call);
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        string value;

        public string text
        {
            get { return value; }
            set
            {
                if (value != this.value)
                    Engine.Print(name + ": " + value);
                this.value = value;
            }
        }
    }

    public class InputField : Behaviour
    {
        string value = "";

        public string text
        {
            get { return value; }
            // Setting the text raises no change event in this stub, unlike Unity's InputField,
            // which runs onValueChanged.
            set
            {
                if (value != this.value)
                    Engine.Print(name + " typed: " + value);
                this.value = value;
            }
        }
    }

    public class Image : Behaviour
    {
        Sprite value;

        public Sprite sprite
        {
            get { return value; }
            set
            {
                if (value != this.value)
                    Engine.Print(name + " image: " + value);
                this.value = value;
            }
        }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }
}
