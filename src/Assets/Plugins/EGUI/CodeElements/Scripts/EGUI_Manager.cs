/*
 * Sets up the orthographic GUI camera and audio source used by GUI elements. It also holds the
 * animation and element-skin lists that elements look up by type or by index. It runs in edit mode
 * as well as play mode, so the setup in OnEnable also applies in the editor. When an animations
 * preset text asset is assigned, it is parsed on each enable and replaces the animations list.
 */
using UnityEngine;
[System.Serializable]
[ExecuteInEditMode()]
[AddComponentMenu("EGUI/_Manager_")]
public class EGUI_Manager : MonoBehaviour
{
    // GUI camera
    public Camera guiCamera;

    // Audio source. Created automatically
    public AudioSource audioSource;

    // Align camera orthographic size to match 100 pixels per unit
    public bool makePixelPerfect;

    // GUI skins
    public TextAsset guiSkin;

    public TextAsset animationsPreset;

    // List of EGUI_Animations
    public EGUI_Animation[] animations;

    // List of EGUI_ElementSkin
    public EGUI_ElementSkin[] elementSkins;

    public bool saveAnimations;

    public bool saveGuiSkin;

    // Called while GUI element enabling or scene loading
    public virtual void OnEnable()
    {
        // Set camera to GUI
        if (!guiCamera)
        {
            // An existing Camera on this object is reused; otherwise one is added.
            if (GetComponent<Camera>())
            {
                guiCamera = GetComponent<Camera>();
            }
            else
            {
                gameObject.AddComponent<Camera>();
                guiCamera = GetComponent<Camera>();
            }
        }
        guiCamera.orthographic = true;
        // A camera other than the main one clears only depth, so the GUI draws over what other
        // cameras rendered; as the main camera it clears to a solid color.
        if (guiCamera != Camera.main)
        {
            guiCamera.clearFlags = CameraClearFlags.Depth;
        }
        else
        {
            guiCamera.clearFlags = CameraClearFlags.SolidColor;
        }
        // The camera renders only the layer this object is on.
        guiCamera.cullingMask = 1 << gameObject.layer;
        if (makePixelPerfect)
        {
            // Orthographic size is half the view height in units at 100 pixels per unit, so a
            // 720-pixel-high screen gives 3.6.
            guiCamera.orthographicSize = Screen.height / 100.0f / 2.0f;
        }
        // Create audio component
        if (!audioSource)
        {
            if (GetComponent<AudioSource>())
            {
                audioSource = GetComponent<AudioSource>();
            }
            else
            {
                gameObject.AddComponent<AudioSource>();
                audioSource = GetComponent<AudioSource>();
            }
        }
        // Clips play only when an element's appearance assigns and starts one.
        audioSource.playOnAwake = false;
        // Load animations from preset
        if (animationsPreset)
        {
            // The parsed preset overwrites any animations set in the inspector.
            AnimationContainerXML preset = AnimationContainerXML.LoadFromText(animationsPreset.text);
            animations = preset.Animations.ConvertAll(preset.AnimationXML_to_EGUIAnimation).ToArray();
        }
    }

    public virtual void LateUpdate()
    {
    }

    // Returns EGUI_ElementSkin by it's type
    public virtual EGUI_ElementSkin GetElementSkinByType(ElementType elementType)
    {
        // Returns the first skin of the given type, or null if none matches.
        foreach (EGUI_ElementSkin skin in elementSkins)
        {
            if (skin.type == elementType)
            {
                return skin;
            }
        }
        return null;
    }

    // Sets EGUI_ElementSkin by it's type
    public virtual void SetElementSkinByType(ElementType elementType, EGUI_ElementSkin eguiSkin)
    {
        // Replaces only the first skin of that type; if none matches, nothing changes.
        for (var i = 0; i < elementSkins.Length; i++)
        {
            if (elementSkins[i].type == elementType)
            {
                elementSkins[i] = eguiSkin;
                break;
            }
        }
    }

    // Returns EGUI_ElementSkin by it's id
    public virtual EGUI_ElementSkin GetElementSkinByID(int id)
    {
        // An id at or beyond the list length logs a warning and returns null instead of throwing.
        if (elementSkins.Length > id)
        {
            return elementSkins[id];
        }
        else
        {
            Debug.LogWarning("You are tried to get access to EGUI_ElementSkin with wrong ID. Please check skins list in " + gameObject.name);
            return null;
        }
    }

    // Sets EGUI_ElementSkin by it's id
    public virtual void SetElementSkinByID(int id, EGUI_ElementSkin eguiSkin)
    {
        if (elementSkins.Length > id)
        {
            elementSkins[id] = eguiSkin;
        }
        else
        {
            Debug.LogWarning("You are tried to get access to EGUI_ElementSkin with wrong ID. Please check skins list in " + gameObject.name);
        }
    }

    // Returns EGUI_Animation by it's type
    public virtual EGUI_Animation GetAnimationByType(AnimationType animationType)
    {
        // Returns the first animation of the given type, or null if none matches.
        foreach (EGUI_Animation animation in animations)
        {
            if (animation.type == animationType)
            {
                return animation;
            }
        }
        return null;
    }

    // Sets EGUI_Animation by it's type
    public virtual void SetAnimationByType(AnimationType animationType, EGUI_Animation animation)
    {
        // Replaces only the first animation of that type; if none matches, nothing changes.
        for (var i = 0; i < animations.Length; i++)
        {
            if (animations[i].type == animationType)
            {
                animations[i] = animation;
                break;
            }
        }
    }

    // Returns EGUI_Animation by it's id
    public virtual EGUI_Animation GetAnimationByID(int id)
    {
        if (animations.Length > id)
        {
            return animations[id];
        }
        else
        {
            Debug.LogWarning("You are tried to get acces to Animation with wrong ID. Please check EGUI_Animator animations in " + gameObject.name);
            return null;
        }
    }

    // Sets EGUI_Animation by it's id
    public virtual void SetAnimationByID(int id, EGUI_Animation animation)
    {
        if (animations.Length > id)
        {
            animations[id] = animation;
        }
        else
        {
            Debug.LogWarning("You are tried to get acces to Animation with wrong ID. Please check EGUI_Animator animations in " + gameObject.name);
        }
    }

    public virtual void Main()
    {
    }
}
