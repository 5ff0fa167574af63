/*
 * Pairs a caption string with a prefab GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class ElementPrefab {
	public string caption;
	
	public GameObject prefab;
}
