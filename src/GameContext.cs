using UnityEngine;

public enum EArmPosition
{
    Top,
    Bottom
}

public enum EChopStickStatus
{
    IDLE,
    IN_PICK_BACK,
    IN_PICK,
    IN_COMBINE
}

/// <summary>
/// State of the round that the chopsticks, the foods and the camera share.
/// </summary>
public static class GameContext
{
    public static bool InGame = false;
    public static EChopStickStatus ChopStickStatus = EChopStickStatus.IDLE;
    public static EArmPosition ArmPosition = EArmPosition.Bottom;
    public static ChopSticksController ChopSticksController;
    public static GameObject ArmContainer;
    /// <summary>
    /// Set each frame by PreJudgeGetFood while a floating food lies on the sticks' line.
    /// </summary>
    public static bool IsToGetFood = false;
    public static GameObject ToGetFoodTarget;
    public static bool CanPickUpComplete = true;
}
