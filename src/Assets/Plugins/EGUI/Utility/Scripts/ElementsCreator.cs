/*
 * Spawns prefabs as children of a parent object, chosen by caption or by array index. Prepare,
 * called from Awake, falls back to this object as the parent. Every creation path ends in
 * CreateElement.
 */
using UnityEngine;

[AddComponentMenu("EGUI/Utility/Elements Creator")]
public class ElementsCreator : MonoBehaviour
{
public GameObject parentObject;
public Vector3 positionOffset = Vector3.zero;
public ElementPrefab[] elementsPrefabs;

public virtual
void Awake ()
{
	Prepare ();
}

public virtual
void Prepare ()
{
	if (!parentObject) parentObject = gameObject;
	if (!parentObject) Debug.LogWarning ("Thereis no parentObject for ElementsCreator in " + gameObject.name + 
		" object. Is it expected ?");
}

public virtual
void CreateElementByName (string name)
{
	// Each entry whose caption matches creates its own instance, so duplicate captions spawn
	// several elements and no match spawns none.
	foreach (var element in elementsPrefabs)
		if (element.caption == name) CreateElement (element.prefab);
}

public virtual
void CreateElementByID (int id)
{
	// An id at or beyond the array length is ignored without a message.
	if (id < elementsPrefabs.Length) CreateElement (elementsPrefabs[id].prefab);
}

public virtual
void CreateElement (GameObject prefab)
{
	if (!prefab)
	{
		Debug.LogError ("Prefab not specified. Please check elementsPrefabs list in " + gameObject.name);
						return;
	}
	
	var instance = Instantiate (prefab, parentObject.transform.position, 
		parentObject.transform.rotation) as GameObject;
		// The parent is set before localPosition, so positionOffset is measured in the parent's
		// space. The new instance also takes the parent's layer.
		instance.transform.parent = parentObject.transform;	
		instance.transform.localPosition = Vector3.zero + positionOffset;
		instance.layer = parentObject.gameObject.layer;	
		
}

public virtual
void Main ()
{

}
}
