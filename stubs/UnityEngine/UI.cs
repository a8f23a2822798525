// Stand-in for Unity's UI and TextMeshPro parts and its events (not Unity): the members that src/ calls.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> sluchacze = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            sluchacze.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction sluchacz in sluchacze.ToArray())
            {
                sluchacz();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f);
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// Setting isOn here only stores the value. Unity's Toggle also invokes its onValueChanged
        /// listeners.
        /// </summary>
        public bool isOn { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text { get; set; }
    }

    public class TMP_InputField : UnityEngine.MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}
