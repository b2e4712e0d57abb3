/// <summary>
/// Progress of a tutorial slot, from locked through in progress and ready to reward to rewarded.
/// </summary>
public enum TutorialSlotState {
    Lock,
    Progressing,
    ReadyToReward,
    Rewarded,
}
