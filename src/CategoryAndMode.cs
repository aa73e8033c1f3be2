/*
 * Integer codes for game categories and modes, plus helpers that cast the GAMECATEGORY and
 * GAMEMODE enums to int.
 */
using UnityEngine;

public static class CategoryAndMode {

	public const int MEMORYBOX = 1, FRUITDROP = 2,TREASUREPOT = 3;
	public const int EASY = 0, MEDIUM = 2, HARD = 1;

	public static int GetCategory(GAMECATEGORY category){

		return (int) category;

	}

	public static int GetMode(GAMEMODE mode){

		return (int) mode;

	}




}
