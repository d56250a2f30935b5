// Stand-in for Unity's UI: events, the EventSystems handlers and UI components holding their state
// (Button.onClick, Text.text, Toggle.isOn/onValueChanged, InputField, Slider, Image). Nothing is drawn;
// a Graphic builds its vertices through OnPopulateMesh and the mesh effects when marked dirty.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);

    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => calls.Add(a);
        public void RemoveListener(UnityAction a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void RemoveListener(UnityAction<T0> a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 v) { foreach (var c in calls.ToList()) c(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        protected virtual void OnValidate() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// This stub ignores the event system argument. Unity's BaseEventData keeps it for
        /// currentInputModule and selectedObject.
        /// </summary>
        public BaseEventData(EventSystem es) { }
    }


    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem es) : base(es) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }

    public enum EventTriggerType { PointerDown, PointerUp, PointerClick, Drag, BeginDrag, EndDrag }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();
        void Run(EventTriggerType t, BaseEventData e) { foreach (var en in triggers.ToList()) if (en.eventID == t) en.callback.Invoke(e); }
        public void OnPointerClick(PointerEventData e) => Run(EventTriggerType.PointerClick, e);
        public void OnPointerDown(PointerEventData e) => Run(EventTriggerType.PointerDown, e);
        public void OnPointerUp(PointerEventData e) => Run(EventTriggerType.PointerUp, e);
        public void OnBeginDrag(PointerEventData e) => Run(EventTriggerType.BeginDrag, e);
        public void OnDrag(PointerEventData e) => Run(EventTriggerType.Drag, e);
        public void OnEndDrag(PointerEventData e) => Run(EventTriggerType.EndDrag, e);
    }

    /// <summary>Delivers a pointer event to the handlers on an object, as the event system would after a raycast.</summary>
    public static class ExecuteEvents
    {
        public static bool Execute<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToList();
            foreach (var h in handlers)
            {
                try { call(h, data); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }
    public class CanvasRenderer : Component { }

    public interface ICanvasRaycastFilter { }

    public static class RectTransformUtility
    {
        /// <summary>Screen point to the rect's local point, taking the rect's world position as its screen position (overlay canvas).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // This stub always returns true. Unity returns false when the camera ray misses the
            // rect's plane.
            Vector3 p = cam != null ? cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z)) : (Vector3)screenPoint;
            localPoint = rect.InverseTransformPoint(p);
            return true;
        }
    }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        /// <summary>The sprite's rect in its texture's UV space.</summary>
        public static Vector4 GetOuterUV(Sprite s)
        {
            var t = s.texture; float w = t != null ? t.width : 1, h = t != null ? t.height : 1;
            var r = s.textureRect;
            return new Vector4(r.x / w, r.y / h, r.xMax / w, r.yMax / h);
        }
    }
}

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }

    public class VertexHelper : IDisposable
    {
        internal readonly List<UIVertex> verts = new List<UIVertex>();
        internal readonly List<int> indices = new List<int>();
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddVert(Vector3 p, Color32 c, Vector2 uv) => verts.Add(new UIVertex { position = p, color = c, uv0 = uv });
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        public void Dispose() { }
    }

    public interface IMeshModifier { void ModifyMesh(VertexHelper vh); }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        Graphic graphic_;
        protected Graphic graphic => graphic_ ??= GetComponent<Graphic>();
        public abstract void ModifyMesh(VertexHelper vh);
        protected override void OnEnable() { graphic?.SetVerticesDirty(); }
        protected override void OnDisable() { graphic?.SetVerticesDirty(); }
    }

    public class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        protected bool useLegacyMeshGeneration { get; set; } = true;
        public virtual Color color { get => m_Color; set { m_Color = value; SetVerticesDirty(); } }
        public RectTransform rectTransform => transform as RectTransform ?? (RectTransform)gameObject.AddComponent<RectTransform>();
        /// <summary>The vertices of the last rebuild.</summary>
        public VertexHelper mesh { get; } = new VertexHelper();
        /// <summary>
        /// This stub rebuilds the mesh and runs the enabled modifiers immediately on every call.
        /// Unity skips inactive graphics and only queues the rebuild for the next canvas update.
        /// </summary>
        public virtual void SetVerticesDirty()
        {
            if (gameObject == null) return;
            OnPopulateMesh(mesh);
            foreach (var m in GetComponents<IMeshModifier>())
                if (!(m is Behaviour b) || b.isActiveAndEnabled) m.ModifyMesh(mesh);
        }
        public virtual void SetNativeSize() { }
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var r = rectTransform.rect;
            vh.AddVert(new Vector3(r.xMin, r.yMin), color, new Vector2(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), color, new Vector2(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), color, new Vector2(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), color, new Vector2(1, 0));
            vh.AddTriangle(0, 1, 2); vh.AddTriangle(2, 3, 0);
        }
    }

    public class MaskableGraphic : Graphic { }

    /// <summary>
    /// This Image keeps Graphic's plain quad and its empty SetNativeSize. Its sprite and fill
    /// amount never shape the mesh or the rect size, unlike Unity's Image.
    /// </summary>
    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Sprite m_OverrideSprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set { m_Sprite = value; SetVerticesDirty(); } }
        /// <summary>
        /// Setting overrideSprite or fillAmount only stores the value here. Unity's setters also
        /// mark the vertices dirty.
        /// </summary>
        public Sprite overrideSprite { get => m_OverrideSprite ?? m_Sprite; set => m_OverrideSprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        /// <summary>
        /// Null becomes "" as in Unity, but this setter does not mark the mesh dirty.
        /// </summary>
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition { None }
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Graphic targetGraphic { get; set; }
        public Transition transition { get; set; }
        public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
        public virtual void OnPointerDown(PointerEventData e) { }
        public virtual void OnPointerUp(PointerEventData e) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;
        /// <summary>
        /// Any pointer click fires onClick here. Unity's Button also requires the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData e) { if (IsActive() && interactable) m_OnClick.Invoke(); }
    }

    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        internal void Register(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
        internal void Unregister(Toggle t) => toggles.Remove(t);
        /// <summary>
        /// This stub does not check membership. Unity's NotifyToggleOn throws for a toggle that is
        /// not in the group.
        /// </summary>
        public void NotifyToggleOn(Toggle on) { foreach (var t in toggles.ToList()) if (t != on) t.isOn = false; }
        public IEnumerable<Toggle> ActiveToggles() => toggles.Where(t => t.isOn);
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool keep = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var t in toggles.ToList()) if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            allowSwitchOff = keep;
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public enum ToggleTransition { None }
        public ToggleTransition toggleTransition { get; set; }
        readonly ToggleEvent m_OnValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public Graphic graphic;
        public ToggleEvent onValueChanged => m_OnValueChanged;
        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group?.Unregister(this); m_Group = value; if (value != null) { value.Register(this); if (m_IsOn) value.NotifyToggleOn(this); } }
        }
        /// <summary>
        /// Unity's Toggle also leaves its group in OnDisable. With no OnDisable here, a disabled
        /// toggle stays registered.
        /// </summary>
        protected override void OnEnable() { m_Group?.Register(this); }
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool v) => Set(v, false);
        void Set(bool v, bool notify)
        {
            if (m_IsOn == v) return;
            if (!v && m_Group != null && !m_Group.allowSwitchOff && m_Group.ActiveToggles().All(t => t == this) && IsActive()) return;
            m_IsOn = v;
            if (v && m_Group != null) m_Group.NotifyToggleOn(this);
            // This stub enables or disables the graphic. Unity fades its alpha and leaves it
            // enabled.
            if (graphic != null) graphic.enabled = v;
            if (notify) m_OnValueChanged.Invoke(v);
        }
        public virtual void OnPointerClick(PointerEventData e) { if (IsActive() && interactable) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value, m_MinValue, m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        public float value
        {
            get => m_Value;
            // Clamping and rounding match Unity, but this stub has no onValueChanged event and
            // moves no handle.
            set { float v = Mathf.Clamp(value, m_MinValue, m_MaxValue); m_Value = m_WholeNumbers ? Mathf.Round(v) : v; }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        readonly OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        readonly SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        public Text textComponent;
        public OnChangeEvent onValueChanged => m_OnValueChanged;
        public bool isFocused { get; private set; }
        public bool readOnly { get; set; }
        public string text
        {
            get => m_Text;
            set
            {
                string v = value ?? "";
                if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
                if (m_Text == v) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = v;
                m_OnValueChanged.Invoke(v);
            }
        }
        /// <summary>What typing and then leaving the field does.</summary>
        public void Type(string v) { if (!interactable || readOnly) return; isFocused = true; text = v; isFocused = false; m_OnEndEdit.Invoke(m_Text); }
    }

    public class ScrollRect : UIBehaviour
    {
        public bool horizontal = true, vertical = true;
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
    }
}
