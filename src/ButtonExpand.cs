/*
 * A Graphic that draws nothing: it clears the mesh its base class builds, so it has a rect but no
 * visible vertices.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonExpand : Graphic {

//--------------------------------------
// public function
//--------------------------------------
	protected override void OnPopulateMesh(VertexHelper vh){
		base.OnPopulateMesh(vh);
		vh.Clear();
	}
}
