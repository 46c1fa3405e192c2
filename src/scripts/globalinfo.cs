/*
 * Keeps shared game state, such as level, score, input axes, health and pause or audio flags, in
 * static fields that any script can read or write.
 */
using UnityEngine;

namespace GlobalInfo
{
	public enum GameLevel{
		FirstStage, SecondStage, ThirdStage, ForthStage, FifthStage, SixthStage
	}

	public static class MainGameInfo{
		public static float axisValue = 0f;
		public static float vaxisValue = 0f;
		/// <summary>
		/// Has no initializer, so it starts at FirstStage, the enum's zero value.
		/// </summary>
		public static GameLevel currentLevel;
		public static int score; 
		public static float realTime;
		public static bool camFlag;
		public static int maxLevelIndex;
		public static bool isFiredRocket = false;
		public static int health = 200;
		public static int maxGTGAmmo = 500;
		public static int maxGTAAmmo = 20;
		public static bool pauseFlag = false;
		public static bool firstStateFlag = false;
		public static bool soundFlag = true;
		public static bool musicFlag = true;
	}
}
