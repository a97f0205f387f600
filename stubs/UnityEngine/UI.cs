// Stand-in for the Unity engine (not the real engine): the UI components, events, scene loading
// and drag interfaces that the game's scripts use. Nothing is drawn; host/ shows the hierarchy as text.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // A listener whose object has been destroyed is skipped, as the engine does.
        protected static bool IsAlive(Delegate call)
        {
            return !(call.Target is Object target) || target;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }

        public void Invoke()
        {
            foreach (var call in calls.ToArray())
            {
                if (IsAlive(call))
                {
                    call();
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray())
            {
                if (IsAlive(call))
                {
                    call(arg0);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            World.LoadScene(sceneName);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // A screen point is the world point here.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // Unity casts a ray through the camera and returns false when it misses the
            // rectangle's plane; this stub ignores the rectangle and camera and always returns
            // true.
            worldPoint = screenPoint;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;
        private Material m_Material;

        public Color color
        {
            get { return m_Color; }
            set { SetDirty(ref m_Color, value); }
        }

        // A change of what is drawn marks the vertices dirty.
        protected void SetDirty<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                SetVerticesDirty();
            }
        }

        public virtual Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        /// <summary>
        /// Unity marks the graphic for a mesh rebuild here; this stub does nothing.
        /// </summary>
        public virtual void SetVerticesDirty()
        {
        }
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = string.Empty;
        [SerializeField]
        private int m_FontSize = 14;
        private Font m_Font;
        public TextAnchor alignment;
        public float lineSpacing = 1f;
        public bool resizeTextForBestFit;

        public virtual string text
        {
            get { return m_Text; }
            set { SetDirty(ref m_Text, value); }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { SetDirty(ref m_FontSize, value); }
        }

        public Font font
        {
            get { return m_Font; }
            set { SetDirty(ref m_Font, value); }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        /// <summary>
        /// Unity clamps fillAmount to the range 0 to 1; as a plain field here it keeps any value.
        /// </summary>
        public float fillAmount = 1f;
    }

    public class Outline : UIBehaviour
    {
        /// <summary>
        /// Unity's default effect colour is half-transparent black; this field starts as fully
        /// transparent black.
        /// </summary>
        public Color effectColor;
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        protected enum SelectionState
        {
            Normal, Highlighted, Pressed, Selected, Disabled
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable != value)
                {
                    m_Interactable = value;
                    DoStateTransition(value ? SelectionState.Normal : SelectionState.Disabled, false);
                }
            }
        }

        /// <summary>
        /// Unity applies the selectable's colour, sprite or animation transition for the new state
        /// here; this stub changes nothing.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        private string m_Text = string.Empty;
        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text != value)
                {
                    m_Text = value;
                    m_OnValueChanged.Invoke(value);
                }
            }
        }
    }

    public class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }
}
