using UnityEngine;

// 0 is the Center scene (Surrounded), 1 the Bottom scene (Last Stand): the index of the high score and games played keys.
public enum GameMode {Surrounded, LastStand};
