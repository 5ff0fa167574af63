using System;
using System.Collections;
using UnityEngine;
[System.Serializable]
[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(BoxCollider2D))]
[AddComponentMenu("EGUI/_BasicElement_")]
public partial class EGUI_Element : MonoBehaviour
{
    // If true, the component's sprite renderer's bounds are used for box collider size
    public bool keepAspect;

    // If locked, component isn't reacting to any user input
    public bool locked;

    // Horizontal aligning
    public HorizontalAlignment horizontalAlignment;

    // Vertical aligning
    public VerticalAlignment verticalAlignment;

    // Calculated alignment values
    public Vector2 alignment;

    // Enable or disable component alignment on start
    public bool alignOnStart = true;

    // Enable/Disable aligment when dragging the element
    public bool alignedDrag;

    // Enable/Disable elements dragging with mouse
    public bool draggable;

    // Enable/Disable draggin outside parent element's bounds (works if draggable is true)
    public bool dragOutside;

    // Current GUI element's skin
    public EGUI_ElementSkin elementSkin;

    // Set to false if you want to start animations from scripts or other components
    public bool customAnimations;

    // Manager
    private EGUI_Manager ManagerEGUI;

    // Sprite renderer attached to current element
    private SpriteRenderer spriteRenderer;

    // Mouse position on mouse down event, or previous mouse position while dragging
    private Vector2 oldCursorPosition;

    // Used for elements animations
    private Vector2 colliderOffset;

    // Current element's parent bounds
    private Rect parentBounds;

    // Current element's appearance animation
    private EGUI_Animation currentAnimation;

    // Element's next appearance must be applied when current animation will finish
    private StateAppearance delayedAppearance;

    // Is current element dragged right now
    private bool dragged;

    // Initial element's position
    private Vector3 initialPosition;

    // Is mouse cursor on element
    private bool focused;

    // Storing states for delayed appearance
    private EGUI_ElementSkin oldElementSkin;

    // Element, that call SetActivation method. Usefull for radio buttons
    [HideInInspector()]
    public GameObject senderObject;

    // Usefull for radio buttons. Don't worry about it. I use it to stop infinite radio button looping
    public bool delayedState;

    // Element alignment
    public virtual void Align()
    {
        // An axis value of -1 leaves that axis untouched. With a parent renderer and width 4,
        // Center gives -2 + 0.5 * 4 = 0.
        alignment = GetAlignment();
        Vector3 alignPosition = default(Vector3);
        if (transform.parent && transform.parent.GetComponent<Renderer>())
        {
            alignPosition.x = parentBounds.xMin + alignment.x * parentBounds.width;
            alignPosition.y = parentBounds.yMin + alignment.y * parentBounds.height;
        }
        else
        {
            // Subtracting the camera position makes the viewport point relative to the camera.
            alignPosition = ManagerEGUI.guiCamera.ViewportToWorldPoint(new Vector3(alignment.x, alignment.y, ManagerEGUI.guiCamera.nearClipPlane));
            alignPosition.x -= ManagerEGUI.guiCamera.transform.position.x;
            alignPosition.y -= ManagerEGUI.guiCamera.transform.position.y;
        }
        // Enable if element is aligning horizontally
        if (alignment.x >= 0)
        {
            transform.localPosition = new Vector3(alignPosition.x, transform.localPosition.y, transform.localPosition.z);
        }
        // Enable if element is aligning vertically
        if (alignment.y >= 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, alignPosition.y, transform.localPosition.z);
        }
    }

    // Method for applying appearance with delay.
    public virtual void ApplyAppearance(StateAppearance newAppearance)
    {
        // Looped animations never finish, so they would block every change if they were not let
        // through here.
        if (currentAnimation == null || (currentAnimation != null && (currentAnimation.IsFinished() || currentAnimation.looped)))
        {
            // If sprite parameter is attached store its value in element's sprite renderer
            if (newAppearance.sprite)
            {
                spriteRenderer.sprite = newAppearance.sprite;
            }
            // If sprite renderer is attached set colour
            if (spriteRenderer)
            {
                spriteRenderer.color = newAppearance.color;
            }
            // Set other element properties if they were set to be valid
            if (elementSkin != null)
            {
                // Set rotation
                float newRotation = elementSkin.GetInitialState().rotation + newAppearance.rotation;
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, newRotation);
                // Set scale if valid
                if (newAppearance.scale != Vector2.zero)
                {
                    float newScaleX = elementSkin.GetInitialState().scale.x * newAppearance.scale.x;
                    transform.localScale = new Vector3(newScaleX, transform.localScale.y, transform.localScale.z);
                    float newScaleY = elementSkin.GetInitialState().scale.y * newAppearance.scale.y;
                    transform.localScale = new Vector3(transform.localScale.x, newScaleY, transform.localScale.z);
                }
                else
                {
                    float initialScaleX = elementSkin.GetInitialState().scale.x;
                    transform.localScale = new Vector3(initialScaleX, transform.localScale.y, transform.localScale.z);
                    float initialScaleY = elementSkin.GetInitialState().scale.y;
                    transform.localScale = new Vector3(transform.localScale.x, initialScaleY, transform.localScale.z);
                }
            }
            // Play Sound if was set
            if (ManagerEGUI.audioSource && newAppearance.sound)
            {
                ManagerEGUI.audioSource.clip = newAppearance.sound;
                ManagerEGUI.audioSource.Play();
            }
            // The returned animation is driven by Update.
            currentAnimation = newAppearance.GetAnimation();
        }
        else
        {
            // Only the latest pending appearance is kept, but each call schedules another invoke.
            delayedAppearance = newAppearance;
            // Invoke uses the method name, so renaming SetDelayedAppearance stops delayed
            // appearances without any error.
            Invoke("SetDelayedAppearance", currentAnimation.GetRemainingTime());
        }
    }

    // Method for current delayed appearance apply
    public virtual void SetDelayedAppearance()
    {
        // Calls alternate: one applies, the next only clears the flag.
        if (!delayedState)
        {
            delayedState = true;
            ApplyAppearance(delayedAppearance);
        }
        else
        {
            delayedState = false;
        }
    }

    // Called while GUI element enabling or scene loading
    public virtual void OnEnable()
    {
        // If GUI_Manager class instance is empty - prepare it
        if (!ManagerEGUI)
        {
            Prepare(null);
            if (!senderObject && transform.parent && transform.parent.GetComponent<EGUI_Element>())
            {
                // Children inherit the parent element's sender.
                senderObject = ((EGUI_Element)transform.parent.gameObject.GetComponent(typeof(EGUI_Element))).senderObject;
            }
            // Align component if alignment is enabled
            if (alignOnStart)
            {
                // Aligns only when at least one axis has an alignment.
                if (horizontalAlignment != HorizontalAlignment.None || verticalAlignment != VerticalAlignment.None)
                {
                    Align();
                }
            }
        }
        else
        {
            ApplyAppearance(elementSkin.awakeState);
        }
    }

    // OnGUI method replacement
    public virtual void Update()
    {
        if (ManagerEGUI)
        {
            if (currentAnimation != null)
            {
                currentAnimation.Play();
            }
            if (locked)
            {
                // Reapplied every frame while locked, so it overrides hover and normal appearances
                // set by mouse events.
                ApplyAppearance(elementSkin.lockedState);
            }
        }
    }

    // Pretty simple method. It is used by EGUI_RadioButton and EGUI_Toggle elements so far. Override it in child class to add new functionality
    public virtual void SetActivation(bool active, GameObject sender)
    {
        senderObject = sender;
        if (active)
        {
            Enable();
        }
        else
        {
            // A coroutine can't be started on an inactive object.
            if (gameObject.activeSelf)
            {
                StartCoroutine(Disable());
            }
        }
    }

    // Apply hide appearance and disable current object
    public virtual IEnumerator Disable()
    {
        ApplyAppearance(elementSkin.hideState);
        // Wait till hideState animation's last frame will be displayed
        yield return new WaitForSeconds(elementSkin.hideState.GetAnimationDurationTillLastFrame());
        gameObject.SetActive(false);
    }

    // You can override method to add extra functionality
    public virtual void Enable()
    {
        gameObject.SetActive(true);
    }

    // Called on component mouse down event
    public virtual void OnMouseDown()
    {
        if (!locked)
        {
            ApplyAppearance(elementSkin.pressedState);
            // Stored so OnMouseDrag ignores a press without movement.
            oldCursorPosition = Input.mousePosition;
        }
    }

    // Called on default button mouse up event
    public virtual void OnMouseUpAsButton()
    {
        if (!locked)
        {
            ApplyAppearance(elementSkin.hoverState);
            // A release that ends a drag is not reported as a click.
            if (dragged)
            {
                OnDragEnd();
            }
            else
            {
                OnClick();
            }
        }
    }

    // Called on component mouse hover event
    public virtual void OnMouseEnter()
    {
        focused = true;
        ApplyAppearance(elementSkin.hoverState);
    }

    // Called on component mouse exit event
    public virtual void OnMouseExit()
    {
        focused = false;
        ApplyAppearance(elementSkin.normalState);
    }

    // Drag element with parent's bounds checking
    public virtual void OnMouseDrag()
    {
        if (!locked && Input.mousePosition != (Vector3)oldCursorPosition && draggable)
        {
            dragged = true;
            Vector3 newPosition = ManagerEGUI.guiCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // Subtracting the collider offset keeps the element in place relative to the cursor.
            // The current z is kept.
            newPosition = new Vector3(newPosition.x - colliderOffset.x, newPosition.y - colliderOffset.y, transform.position.z);
            if (transform.parent && transform.parent.GetComponent<Renderer>())
            {
                // World to parent-local: (world - parent position) / lossy scale. For example,
                // cursor x 6 with a parent at x 2 and scale 2 gives 2.
                newPosition = new Vector3(newPosition.x / transform.parent.lossyScale.x - transform.parent.position.x / transform.parent.lossyScale.x, newPosition.y / transform.parent.lossyScale.y - transform.parent.position.y / transform.parent.lossyScale.y, transform.localPosition.z);
                // The whole move is dropped if the point leaves the parent bounds, unless
                // dragOutside is set.
                if (dragOutside || parentBounds.Contains(newPosition))
                {
                    // With alignedDrag, an aligned axis stays fixed.
                    if (horizontalAlignment == HorizontalAlignment.None || !alignedDrag)
                    {
                        transform.localPosition = new Vector3(newPosition.x, transform.localPosition.y, transform.localPosition.z);
                    }
                    if (verticalAlignment == VerticalAlignment.None || !alignedDrag)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, newPosition.y, transform.localPosition.z);
                    }
                }
            }
            else
            {
                // Without a parent renderer there are no bounds to check.
                transform.position = newPosition;
            }
            // The dropped position becomes the ResetPosition target.
            initialPosition = transform.localPosition;
        }
    }

    // Called on component mouse up event if was dragged
    public virtual void OnDragEnd()
    {
        dragged = false;
    }

    // Returns "dragged" value
    public virtual bool inDrag()
    {
        return dragged;
    }

    // Returns "focused" value
    public virtual bool isFocused()
    {
        return focused;
    }

    // Called on component mouse up event
    public virtual void OnClick()
    {
    }

    // Resets element position to initial
    public virtual void ResetPosition()
    {
        if (transform.localPosition != initialPosition)
        {
            transform.localPosition = initialPosition;
        }
    }

    // Locks element
    public virtual void Lock(bool locking)
    {
        locked = locking;
    }

    // Calculates and returns element's alignment in float
    public virtual Vector2 GetAlignment()
    {
        // -1 marks no alignment on that axis. Other values are viewport or parent fractions with y
        // up, so Top is 1. An unlisted enum value keeps the previous value.
        if (horizontalAlignment == HorizontalAlignment.None)
        {
            alignment.x = -1;
        }
        else if (horizontalAlignment == HorizontalAlignment.Left)
        {
            alignment.x = 0;
        }
        else if (horizontalAlignment == HorizontalAlignment.Center)
        {
            alignment.x = 0.5f;
        }
        else if (horizontalAlignment == HorizontalAlignment.Right)
        {
            alignment.x = 1;
        }
        if (verticalAlignment == VerticalAlignment.None)
        {
            alignment.y = -1;
        }
        else if (verticalAlignment == VerticalAlignment.Top)
        {
            alignment.y = 1;
        }
        else if (verticalAlignment == VerticalAlignment.Middle)
        {
            alignment.y = 0.5f;
        }
        else if (verticalAlignment == VerticalAlignment.Bottom)
        {
            alignment.y = 0;
        }
        return alignment;
    }

    // Returns current element's sprite renderer
    public virtual SpriteRenderer GetSpriteRenderer()
    {
        return spriteRenderer;
    }

    // Returns EGUI_Manager class
    public virtual EGUI_Manager GetGUIManager()
    {
        return ManagerEGUI;
    }

    public virtual void Main()
    {
    }
}
