// Stand-in for UnityEngine.UI: Image (fillAmount clamped to 0..1), Text, Button.onClick, Toggle (isOn raises
// onValueChanged; a ToggleGroup switches the others off), CanvasScaler, Mask, and what Hole/HoleImage override.
// Nothing is drawn.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds UI state only. fillAmount is clamped, and turning a Toggle on switches off the other
    /// toggles of its group found under the same root. The mask helpers only walk the transform
    /// parents.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;

        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
        public virtual void SetNativeSize() { }

        /// <summary>
        /// Does nothing here; Unity fades the graphic's alpha over the duration.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        protected bool m_ShouldRecalculateStencil = true;
        protected Material m_MaskMaterial;
        protected int m_StencilValue;
        public bool maskable = true;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        float m_FillAmount = 1f;

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }

        /// <summary>Blank placeholder sprites have no size, so the node keeps its own.</summary>
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite ?? sprite;
            if (s != null && s.rect.width > 0) rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }

        public Rect GetPixelAdjustedRect() => rectTransform.rect;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleGroup group;
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && group != null) group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in toggle.transform.root.GetComponentsInChildren<Toggle>(true).Where(t => t.group == this && t != toggle))
                t.isOn = false;
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
        public Vector2 referenceResolution = new Vector2(800, 600);
    }

    public class Mask : UIBehaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => true;
    }

    public static class MaskUtilities
    {
        public static Transform FindRootSortOverrideCanvas(Transform start)
        {
            Transform found = null;
            for (Transform t = start; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() != null) found = t;
            return found;
        }

        public static int GetStencilDepth(Transform transform, Transform stopAfter)
        {
            int depth = 0;
            for (Transform t = transform.parent; t != null && t != stopAfter; t = t.parent)
                if (t.GetComponent<Mask>() != null) depth++;
            return depth;
        }
    }

    public static class StencilMaterial
    {
        /// <summary>
        /// Returns the base material unchanged, and Remove does nothing, where Unity hands out a
        /// shared stencil material and later releases it.
        /// </summary>
        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction, ColorWriteMask colorWriteMask, int readMask, int writeMask) => baseMat;
        public static void Remove(Material customMat) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum StencilOp { Keep, Zero, Replace, IncrementSaturate, DecrementSaturate, Invert, IncrementWrap, DecrementWrap }
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
    public enum ColorWriteMask { Alpha = 1, Blue = 2, Green = 4, Red = 8, All = 15 }
}
