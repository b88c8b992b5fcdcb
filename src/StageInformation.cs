/*
 * Keeps one save's stage progress: the current and selected stage, plus a medal value and a high
 * score per stage. These four values are serialized through ISerializable under fixed keys. Static
 * tables indexed by stage, nine entries each, hold star thresholds for unlocking, stamina times,
 * and values named for stone, coal and gold. AllStar totals the medal values of the first nine
 * stages, and UnlockedStage turns that total into the highest stage to show, capped by
 * SaveData.finishedLevels.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]

public class StageInformation : ISerializable {
	public static readonly int[] unlockStageMin = { 0, 3, 6, 10, 14, 19, 24, 29, 34 };
	public static readonly int[] stageStaminaTime = {500, 500, 500, 500, 500, 500, 500, 500, 500};
 
	public static readonly int[] stoneProbability = { 0, 0, 2, 4, 5, 2, 0, 0, 0 };
	public static readonly int[] coalProbability = { 0, 0, 0, 0, 0, 0, 1, 1, 1 };
	public static readonly int[] goldProbability = { 0, 0, 0, 0, 0, 0, 0, 0, 1 };
	public static readonly int[] stonePlace = { 1, 2, 2, 3, 3, 3, 3, 3, 3 };
	public  int currentStage = 0;
	public  int selectedStage = 0;
	int[] stageStar = null;
	public float[] stageHighScore = null;
	public const int NO_MEDAL = 1;
	/// <summary>
	/// Shares the value 1 with NO_MEDAL, so a stored 1 reads as either.
	/// </summary>
	public const int TUTORIAL_DONE = 1;
	public const int BRONZE = 2;
	public const int SILVER = 3;
	public const int GOLD = 4;
	public const int CHALLENGE_DONE = 5;
	public StageInformation (bool god) {
		currentStage = 0;
		selectedStage = 0;
		int stars =(god)?CHALLENGE_DONE:0;
		// Ten entries, one more than the static tables; god mode starts every entry at
		// CHALLENGE_DONE (5), otherwise 0.
		stageStar = new int[] { stars, stars, stars, stars, stars, stars, stars, stars, stars, stars };
		stageHighScore = new float[10];
	}
 
	public StageInformation (SerializationInfo info, StreamingContext ctxt) {
		//Get the values from info and assign them to the appropriate properties
		currentStage = (int)info.GetValue("currentStage", typeof(int));
		selectedStage = (int)info.GetValue("selectedStage", typeof(int));
		stageStar = (int[])info.GetValue("stageStar", typeof(int[]));
		stageHighScore = (float[])info.GetValue("stageHighScore", typeof(float[]));
	}

	public int AllStar {
		get {
			int total = 0;
			int n = 1;
			foreach (int value in stageStar) {
				// n runs from 1, so the tenth entry is skipped. Example: all entries at 5 give 45.
				if (n < 10) total += value;
				n++;
			}
			return total;
		}
	}
	
	public int MaxStageLevel {
		get {
			return (1 + currentStage) * 4; 
		}
	}

	public int UnlockedStage { get {
			int levelToShow = 9;				
			int allStar = AllStar;
			// Finds the first threshold above the total and shows the stage before it. Example: 12
			// stars meets 10 but not 14 at i = 4, giving 3; 34 or more leaves 9.
			for (int i = 1; i < 9; i++) {
				if (allStar < unlockStageMin [i]) {
					levelToShow = i - 1;
					break;
				}
			}
			return Mathf.Min(levelToShow, SaveData.finishedLevels - 1);
		}
	}
	
	public int GetStageUnlockStar(int level) {
		return unlockStageMin [level];		
	}
	
	public int GetStageStar(int i) {
		return stageStar [i];
	}
	
	public  int CurrentStageStar { get {
			return stageStar [currentStage];
		}
		set {
			stageStar [currentStage] = value;
		}
	}

	public void AddOneStar(int n) {
		stageStar [n]++;
	}
	
	public  float CurrentStageHighScore { get {
			return stageHighScore [currentStage];
		}
		set {
			stageHighScore [currentStage] = value;
		}
	}
	
	/// <summary>
	/// Adds every high score and 100 per medal point across all ten entries, unlike AllStar.
	/// </summary>
	public float GetTotalScore() {
		float total = 0;
		foreach(float value in stageHighScore) {
			total += value;
		}
		foreach(int value in stageStar) {
			total += value * 100;
		}
		return total;
	}
	
	
	/// <summary>
	/// These keys must match the strings read in the deserialization constructor.
	/// </summary>
	public void GetObjectData (SerializationInfo info, StreamingContext ctxt) {
		//Add values of all properties to the SerializationInfo object. 
		info.AddValue("currentStage", currentStage);
		info.AddValue("selectedStage", selectedStage);
		info.AddValue("stageStar", stageStar);
		info.AddValue("stageHighScore", stageHighScore);
	}
}
