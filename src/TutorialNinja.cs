using UnityEngine;

// The tutorial's ninja: Arrow shows a message instead of its health.
public class TutorialNinja : Ninja {
}
