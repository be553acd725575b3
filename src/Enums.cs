/*
 * Named states for day stages, bear activity and interactable objects.
 */
using UnityEngine;

public enum Stage {
    MorningPlan,
    Morning,
    EveningPlan,
    Evening
}

public enum BearState {
    Away,
    Idle,
    Moving,
    Interacting
}

public enum InteractableState {
    On,
    Off,
    Switched
}
