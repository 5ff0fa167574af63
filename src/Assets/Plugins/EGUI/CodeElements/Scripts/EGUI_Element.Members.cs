using System;
using UnityEngine;
public partial class EGUI_Element
{
    // Prepares element on first enabling: manager, sprite renderer, manager's skin, collider and parent bounds
    public virtual void Prepare(EGUI_Manager manager)
    {
        // A null manager falls back to the first EGUI_Manager found in the scene.
        ManagerEGUI = manager ? manager : (EGUI_Manager)UnityEngine.Object.FindObjectOfType(typeof(EGUI_Manager));
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Take the look and animations of manager's skin for this element's type
        EGUI_ElementSkin managerSkin = ManagerEGUI.GetElementSkinByType(elementSkin.type);
        // When the manager has a skin for this type, a copy of it replaces the element's skin. The
        // element's own animations are kept only when customAnimations is true.
        if (managerSkin != null)
        {
            EGUI_ElementSkin ownSkin = elementSkin;
            elementSkin = new EGUI_ElementSkin(managerSkin);
            elementSkin.SetAnimations(customAnimations ? ownSkin : managerSkin);
        }
        // This must run after the swap so it prepares the copy actually used.
        elementSkin.Prepare(ManagerEGUI, transform, spriteRenderer);
        BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
        if (keepAspect)
        {
            // Needs a sprite on the renderer.
            boxCollider.size = spriteRenderer.sprite.bounds.size;
        }
        // Read after any resize. Dragging subtracts it.
        colliderOffset = boxCollider.offset;
        // Parent bounds in parent's local units, centred on it
        Renderer parentRenderer = transform.parent ? transform.parent.GetComponent<Renderer>() : null;
        if (parentRenderer)
        {
            float parentWidth = parentRenderer.bounds.size.x / transform.parent.lossyScale.x;
            float parentHeight = parentRenderer.bounds.size.y / transform.parent.lossyScale.y;
            // Centred on the parent's origin, e.g. width 4 gives x from -2 to 2. Without a parent
            // renderer the bounds keep their previous value.
            parentBounds = new Rect(-parentWidth / 2, -parentHeight / 2, parentWidth, parentHeight);
        }
        // Captured before OnEnable aligns the element, so ResetPosition returns to the unaligned
        // spot until a drag changes it.
        initialPosition = transform.localPosition;
    }

    // Called once before the first Update
    public virtual void Start()
    {
    }

    // Called every fixed frame
    public virtual void FixedUpdate()
    {
    }

    // Called after all Updates
    public virtual void LateUpdate()
    {
    }

    // Sets label's text, font and font size
    public virtual void InitLabel(string newText, Font newFont, float newFontSize)
    {
    }

    // Sets label's text
    public virtual void SetText(string newText)
    {
    }

    // Returns label's text
    public virtual string GetText()
    {
        return null;
    }

    // Chooses popup list's element by id
    public virtual void ChooseElement(int id)
    {
    }

    // Shows or hides popup list's elements
    public virtual void SetElementsVisibility(bool visible)
    {
    }

    // Performs element's action
    public virtual void PerformAction()
    {
    }

    // Sets progress value
    public virtual void SetCurrentValue(float newValue)
    {
    }

    // Returns progress value
    public virtual float GetCurrentValue()
    {
        return 0;
    }

    // Updates progress appearance
    public virtual void UpdateProgress()
    {
    }
}
