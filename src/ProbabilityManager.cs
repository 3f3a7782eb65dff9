public class ProbabilityConfigItem
{
    public float probability;
    /// <summary>
    /// "yield" is a contextual keyword, so it is a legal field name here.
    /// </summary>
    public System.Object yield;
}

public class ProbabilityFormatedItem
{
    public float from;
    public float to;
    public int index;
}
