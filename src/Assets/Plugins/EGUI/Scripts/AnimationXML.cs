/*
 * Maps animation data between EGUI_Animation objects and an XML form built for XmlSerializer.
 * AnimationContainerXML holds a list of AnimationXML entries and writes or reads the whole list as
 * one document, either from a file path or from a string. Both read paths share the same reader
 * settings. Each AnimationXML carries the type as an int, the four animate flags and an array of
 * keys whose Color and Vector2 values are split into plain float fields. The two converter methods
 * copy field by field in opposite directions, so the fields they cover survive a round trip
 * unchanged.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Colors and vectors are split into one float per component, so each component is written as its
/// own element. The converters rebuild Color from R, G, B and A, and Vector2 from X and Y.
/// </summary>
[Serializable]
public class AnimationKeyXML
{
	public float animationTime;
	public float color_R;
	public float color_G;
	public float color_B;
	public float color_A;
	public float position_X;
	public float position_Y;
	public float rotation;
	public float scale_X;
	public float scale_Y;
}

[Serializable]
public class AnimationXML
{
	/// <summary>
	/// Written as an attribute named type on each AnimationXML element. It holds the AnimationType
	/// value as an integer, converted by the casts in the two converters.
	/// </summary>
	[XmlAttribute("type")]
	public int type;
	public bool looped;
	public bool animatePosition;
	public bool animateRotation;
	public bool animateScale;
	public bool animateColor;
	
	public AnimationKeyXML[] animationKeys;
}

[Serializable]
[XmlRootAttribute("AnimationsCollectionXML")]
public class AnimationContainerXML
{
	/// <summary>
	/// The list is written inside an AnimationsXML element, one AnimationXML element per entry,
	/// under the AnimationsCollectionXML root.
	/// </summary>
	[XmlArray("AnimationsXML")]
	[XmlArrayItem("AnimationXML")]
	public List<AnimationXML> Animations;
	
	public virtual void Save ( string path )
	{
		var serializer = new XmlSerializer (typeof (AnimationContainerXML));
		// FileMode.Create replaces an existing file at path or creates a new one.
		var stream = new FileStream (path, FileMode.Create);
		serializer.Serialize (stream, this);
		stream.Close ();
	}
	
	public static AnimationContainerXML Load ( string path )
	{
		var serializer = new XmlSerializer (typeof (AnimationContainerXML));
		// FileMode.Open throws if no file exists at path.
		var stream = new FileStream (path, FileMode.Open);
		AnimationContainerXML container = serializer.Deserialize (XmlReader.Create (stream, CreateReaderSettings ())) as AnimationContainerXML;
		stream.Close ();
		return container;
	}
	
	public static AnimationContainerXML LoadFromText ( string text )
	{
		var serializer = new XmlSerializer (typeof (AnimationContainerXML));
		return serializer.Deserialize (XmlReader.Create (new StringReader (text), CreateReaderSettings ())) as AnimationContainerXML;
	}
	
	/// <summary>
	/// With XmlResolver set to null, the reader does not fetch external resources, such as DTDs or
	/// entities, that the XML refers to. Load and LoadFromText both use these settings.
	/// </summary>
	private static XmlReaderSettings CreateReaderSettings ()
	{
		XmlReaderSettings settings = new XmlReaderSettings ();
		settings.XmlResolver = null;
		return settings;
	}
	
	public virtual EGUI_Animation AnimationXML_to_EGUIAnimation ( AnimationXML animationXML )
	{
		EGUI_Animation animationEGUI = new EGUI_Animation ();
		
		// The int is cast straight to AnimationType with no range check, so a number with no named
		// member is kept as it is.
		animationEGUI.type = (AnimationType)animationXML.type;
		animationEGUI.looped = animationXML.looped;
		animationEGUI.animatePosition = animationXML.animatePosition;
		animationEGUI.animateRotation = animationXML.animateRotation;
		animationEGUI.animateScale = animationXML.animateScale;
		animationEGUI.animateColor = animationXML.animateColor;
		
		// The key array gets the same length as the source. animationKeys must not be null, and an
		// empty array gives an animation with no keys.
		animationEGUI.animationKeys = new AnimationKey [animationXML.animationKeys.Length];
		for(int i = 0; i < animationXML.animationKeys.Length; i++)
		{
			animationEGUI.animationKeys[i] = new AnimationKey ();
			
			animationEGUI.animationKeys[i].animationTime = animationXML.animationKeys[i].animationTime;
					
			// Example: color_R 1, color_G 0.5, color_B 0 and color_A 1 become Color(1, 0.5, 0, 1).
			animationEGUI.animationKeys[i].color = new Color (animationXML.animationKeys[i].color_R, animationXML.animationKeys[i].color_G, animationXML.animationKeys[i].color_B, animationXML.animationKeys[i].color_A);
					
			animationEGUI.animationKeys[i].position = new Vector2 (animationXML.animationKeys[i].position_X, animationXML.animationKeys[i].position_Y);
					
			animationEGUI.animationKeys[i].rotation = animationXML.animationKeys[i].rotation;
					
			animationEGUI.animationKeys[i].scale = new Vector2 (animationXML.animationKeys[i].scale_X, animationXML.animationKeys[i].scale_Y);
		}
		
		return animationEGUI;
	}
	
	public virtual AnimationXML EGUIAnimation_to_AnimationXML ( EGUI_Animation animationEGUI )
	{
		AnimationXML animationXML = new AnimationXML ();
		
		animationXML.type = (int)animationEGUI.type;
		animationXML.looped = animationEGUI.looped;
		animationXML.animatePosition = animationEGUI.animatePosition;
		animationXML.animateRotation = animationEGUI.animateRotation;
		animationXML.animateScale = animationEGUI.animateScale;
		animationXML.animateColor = animationEGUI.animateColor;
		
		// This mirrors the loop above: each Color is split into its r, g, b and a, and each
		// Vector2 into x and y, so converting back yields the same key values.
		animationXML.animationKeys = new AnimationKeyXML [animationEGUI.animationKeys.Length];
		for(int i = 0; i < animationEGUI.animationKeys.Length; i++)
		{
			animationXML.animationKeys[i] = new AnimationKeyXML ();
			
			animationXML.animationKeys[i].animationTime = animationEGUI.animationKeys[i].animationTime;
					
			animationXML.animationKeys[i].color_R = animationEGUI.animationKeys[i].color.r;
			animationXML.animationKeys[i].color_G = animationEGUI.animationKeys[i].color.g;
			animationXML.animationKeys[i].color_B = animationEGUI.animationKeys[i].color.b;
			animationXML.animationKeys[i].color_A = animationEGUI.animationKeys[i].color.a;
					
			animationXML.animationKeys[i].position_X = animationEGUI.animationKeys[i].position.x;
			animationXML.animationKeys[i].position_Y = animationEGUI.animationKeys[i].position.y;
					
			animationXML.animationKeys[i].rotation = animationEGUI.animationKeys[i].rotation;
					
			animationXML.animationKeys[i].scale_X = animationEGUI.animationKeys[i].scale.x;
			animationXML.animationKeys[i].scale_Y = animationEGUI.animationKeys[i].scale.y;
		}
		
		return animationXML;
	}
}
