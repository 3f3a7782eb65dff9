public static class CommonFuncs
{
    /// <summary>
    /// The same angle in (-180, 180].
    /// </summary>
    public static float ReviseAngle(float angle)
    {
        angle = ReviseAngle0To360(angle);
        return angle > 180f ? angle - 360f : angle;
    }

    /// <summary>
    /// The same angle in [0, 360).
    /// </summary>
    public static float ReviseAngle0To360(float angle)
    {
        angle %= 360f;
        return angle < 0f ? (angle + 360f) % 360f : angle;
    }

    /// <summary>
    /// The angle moved by whole turns to within 180 degrees of the target, so a lerp between them
    /// takes the short way round.
    /// </summary>
    public static float ReviseAngleByTargetAngle(float angle, float targetAngle)
    {
        return targetAngle + ReviseAngle(angle - targetAngle);
    }
}
