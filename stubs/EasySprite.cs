// Stand-in for the shader components of a 2D sprite-effects art asset (EasySprite_HSV, EasySprite_Jelly,
// EasySprite_Additive), written for this project from the calls in src/: they keep the fields the scripts set.
using UnityEngine;

public class EasySprite_HSV : MonoBehaviour
{
	public float _HueShift, _Saturation = 1, _ValueBrightness = 1;
}

public class EasySprite_Jelly : MonoBehaviour { }

public class EasySprite_Additive : MonoBehaviour
{
	public float _Alpha = 1;
}
