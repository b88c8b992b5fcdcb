/*
 * Clips a sprite's rendered rectangle against up to four edges by driving a clip shader. Start
 * gives the renderer a new material using that shader, then every frame, in the editor too, ClipIt
 * turns the edge coordinates into fractions of the renderer's bounds via ClipBounds and writes
 * them to the material.
 */
using UnityEngine;

[AddComponentMenu("Easy Sprites 2D/Clipping")]
[ExecuteInEditMode]
public class CorpEffect : MonoBehaviour
{
	[Range(0,1)]
	public float _Alpha = 1.0f;
	public bool borderTop = true, borderBottom = true, borderRight = true, borderLeft = true;
	public float top = 1, right = 1, bottom, left;
	private Material tempMaterial ;
	/// <summary>
	/// Edges are positions in the parent's local space, or world space without a parent, converted
	/// to 0–1 fractions of the bounds; a disabled edge keeps 1 for top and right or 0 for left and
	/// bottom.
	/// </summary>
	private Vector4 ClipBounds {
		get {
			var clipUniform = new Vector4(1, 1, 0, 0);
			if (borderTop||borderBottom||borderRight||borderLeft) {
				var _boundsMin = transform.parent!=null ? transform.parent.InverseTransformPoint(GetComponent<Renderer>().bounds.min): GetComponent<Renderer>().bounds.min;
				var _boundsMax = transform.parent!=null ? transform.parent.InverseTransformPoint(GetComponent<Renderer>().bounds.max): GetComponent<Renderer>().bounds.max;
				var allHeight = _boundsMax.y - _boundsMin.y;
				var allWidth = _boundsMax.x - _boundsMin.x;
				// This equals (top - min.y) / height, so bounds y from 0 to 4 with top 3 gives
				// 0.75; a zero height yields infinity or NaN.
				clipUniform.x = borderTop ? 1 - (_boundsMax.y - top) / allHeight: 1;
				clipUniform.y = borderRight ? 1 - (_boundsMax.x - right) / allWidth: 1;
				clipUniform.z = borderLeft ? (left - _boundsMin.x) / allWidth: 0;
				clipUniform.w = borderBottom ? (bottom - _boundsMin.y) / allHeight: 0;
			}
			return clipUniform;
		}
	}
	void Start()
	{
		tempMaterial = new Material(Shader.Find("EasySprite2D/Clip_EasyS2D"));
		GetComponent<Renderer>().sharedMaterial = tempMaterial ;
		ClipIt();
	}
	
	void Update()
	{
		ClipIt();
	}
	void OnDestroy(){
		// Only outside play mode is the shader switched back to the default sprite shader.
		if(!Application.isPlaying && Application.isEditor)
			GetComponent<Renderer>().sharedMaterial.shader = Shader.Find("Sprites/Default");
	}
	
	void ClipIt()
	{
		var uniform = this.ClipBounds;
		var topUniform = uniform.x;
		var rightUniform = uniform.y;
		// The vector stores left in z and bottom in w.
		var bottomUniform = uniform.w;
		var leftUniform = uniform.z;
		// The shader receives the complement, so _Alpha 1 sends 0.
		GetComponent<Renderer>().sharedMaterial.SetFloat("_Alpha", 1 - _Alpha);
		GetComponent<Renderer>().sharedMaterial.SetFloat("_Left", leftUniform);
		GetComponent<Renderer>().sharedMaterial.SetFloat("_Top", topUniform);
		GetComponent<Renderer>().sharedMaterial.SetFloat("_Right", rightUniform);
		GetComponent<Renderer>().sharedMaterial.SetFloat("_Bottom", bottomUniform);
	}
}
