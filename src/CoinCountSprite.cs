using UnityEngine;

/// <summary>
/// The coin picture shown for a count.
/// </summary>
[System.Serializable]
public class CoinCountSprite
{
    public int count;
    public Sprite sprite;
}
