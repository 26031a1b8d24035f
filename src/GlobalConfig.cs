/*
 * Shared static settings: the ninja type list, the chosen spawn type, and z depths for ninjas and
 * effects.
 */
using UnityEngine;

public static class GlobalConfig {
	public enum NINJA_TYPES {Basic, Katana, Tessen, Manriki, Bomber, Fukiya, Shuriken, Elite, Enemy, Thief};
	public static NINJA_TYPES GC_Spawn_Type;
	
	public static float GC_Ninja_PosZ = 4f;
	public static float GC_Effects_PosZ = 3.9f;
	
	public static string GameVersion = "1.0a";
}
