// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): the state that the game's
// scripts set and read; nothing is drawn. Buttons are pressed by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() { listeners.Clear(); }

        // A copied prefab's listeners on objects inside it are pointed at the copies.
        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Delegate d in listeners)
                copy.listeners.Add(d.Target is Object o && map.ContainsKey(o) ? Delegate.CreateDelegate(d.GetType(), map[o], d.Method) : d);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = new Color(0.78f, 0.78f, 0.78f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
        Image targetImage;
        public Image image { get { return targetImage ?? GetComponent<Image>(); } set { targetImage = value; } }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        string currentText = string.Empty;
        public Graphic placeholder;
        public Text textComponent;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        /// <summary>Setting a new text fires the change event, as typing does.</summary>
        public string text
        {
            get { return currentText; }
            set
            {
                if (currentText == value) return;
                currentText = value ?? string.Empty;
                onValueChanged.Invoke(currentText);
            }
        }
    }
}
