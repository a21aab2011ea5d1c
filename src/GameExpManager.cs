/*
 * Keeps one running exp total and derives the level from it, one level per 100 points: 125 exp
 * gives level 2.
 */
using UnityEngine;

public class GameExpManager : MonoBehaviour {

	public static GameExpManager instance;

	public const int expPerLevel = 100;

	public int currentLevel = 1;
	public int currentExp;

	void Awake(){
		instance = this;
	}

	public void AddExp(int exp){
		currentExp += exp;
		currentLevel = 1 + currentExp / expPerLevel;
	}
}
