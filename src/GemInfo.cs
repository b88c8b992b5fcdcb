using UnityEngine;

/// <summary>
/// Pairs a gem type with its value.
/// </summary>
public struct GemInfo{  
	public int type; 
	public int value;
	public GemInfo(int type,int value)
	{
		this.type=type;
		this.value=value;
	}
}
