using UnityEngine;

/// <summary>
/// What a food prefab is: its key, which is also the localization key of its name, its level and
/// its picture.
/// </summary>
public class FoodInfo : MonoBehaviour
{
    public string key;
    public int level = 1;
    public Sprite source;
}
