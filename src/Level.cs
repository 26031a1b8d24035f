using UnityEngine;

// The season index that SpriteContainer, BandanaColor, TreeLayer and LoadManager read.
public enum Level {Summer, Spring, Fall, Winter};
