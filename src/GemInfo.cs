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

	/// <summary>
	/// Gem types the board draws. Plain types are 1-5 (stage 1 uses 1-4); Storm and Ice are
	/// special gems of the board's types 6-12.
	/// </summary>
	public static class Types
	{
		public const int Fire = 1;
		public const int Water = 2;
		public const int Air = 3;
		public const int Lightning = 4;
		public const int Earth = 5;
		public const int Ice = 8;
		public const int Storm = 10;
	}
}
