/*
 * On start, sets this object's position and texture from arrays indexed by the selected world.
 */
using UnityEngine;

public class Skin : MonoBehaviour {

	public Texture2D[] _list;
	public Vector3[] _fixedPosition;

	// Use this for initialization
	void Start () {		

		// Worlds count from 1, so world 3 reads element 2; each non-empty array needs an entry for
		// every world.
		int index = (GameManager.getPtr().getSelectedWorld()-1); 		
		
		// An unset or empty array keeps the position or texture the object already has.
		if(_fixedPosition != null && _fixedPosition.Length > 0)
			transform.position = _fixedPosition[index];

		if(_list != null && _list.Length > 0)
			renderer.material.mainTexture = _list[index];
	}	
}
