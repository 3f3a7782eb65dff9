/*
 * Sets the child img_count's sprite to the entry in the serialized list whose count matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinController : MonoBehaviour
{
    [SerializeField]
    List<CoinCountSprite> coinCountSprites;

    public void SetCount(int count)
    {
        SpriteRenderer render = transform.Find("img_count").GetComponent<SpriteRenderer>();
        render.sprite = GetSpriteByCount(count);
    }

    public Sprite GetSpriteByCount(int count)
    {
        // Returns the first matching entry. With no match it logs an error and returns null, which
        // leaves the renderer with no sprite.
        foreach (var cSprite in coinCountSprites)
        {
            if (cSprite.count == count)
            {
                return cSprite.sprite;
            }
        }
        Debug.LogError("null pic found");
        return null;
    }
}
