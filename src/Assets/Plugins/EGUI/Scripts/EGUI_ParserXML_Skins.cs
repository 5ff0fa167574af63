/*
 * A MonoBehaviour whose only method, Main, has an empty body.
 */
using System;

using UnityEngine;

[Serializable]
public class EGUI_ParserXML_Skins : MonoBehaviour {
	public virtual void Main ()
	{
	}
}
