// Stand-in for the Unity engine: the UI controls, the button event and the event system.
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

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Nothing in this stub calls onClick on a pointer click, whereas Unity's Button invokes it
    /// when an interactable button is clicked.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The scene's event system.</summary>
        public static EventSystem current;
        /// <summary>Set by the host while the pointer is on the UI.</summary>
        public bool pointerOnUI;

        public EventSystem()
        {
            current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return pointerOnUI;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return pointerOnUI;
        }
    }
}
