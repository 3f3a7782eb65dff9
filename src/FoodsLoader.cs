using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class FoodsLoader : ElneDor<FoodsLoader>
{
    private FoodData m_foodData;
    private List<string> foodKeyList;
    private int loadSuccessCount = 0;

    // 類似 "0001.17"的名稱中，只取出食物的編號 "1"
    public string pattern = @"(\d+)";

    private Dictionary<int, GameObject> foodsCache = new Dictionary<int, GameObject>();

    void Start()
    {
        m_foodData = ElneDor<GameDataManager>.Instance.foodData;
    }

    /// <summary>
    /// Used when nothing is selected, and again when no selected prefab loads.
    /// </summary>
    static List<string> DefaultFoodKeyList = new List<string>()
    {
        "001",
        "002",
        "003",    
    };

    /// <summary>
    /// 取出遊戲中要出現的食物然後加到生成的列表裡
    /// </summary>
    public void Load()
    {
        loadSuccessCount = 0;
        foodKeyList = m_foodData.selectFoods;
        if (foodKeyList == null || foodKeyList.Count == 0)
        {
            foodKeyList = DefaultFoodKeyList;
        }

        // Cleared before the coroutine adds prefabs, so foods from an earlier load do not remain.
        ElneDor<FoodGenerator>.Instance.ClearGenerateFoods();
        StartCoroutine(DoLoad());
    }

    IEnumerator DoLoad()
    {
        foreach (string originName in foodKeyList)
        {
            // Only the first run of digits counts. A key without digits makes vMatchs[0] throw.
            MatchCollection vMatchs = Regex.Matches(originName, pattern);
            int foodNumber = int.Parse(vMatchs[0].Value);

            GameObject prefab = LoadPrefab(foodNumber);
            if (prefab != null)
            {
                loadSuccessCount++;
                ElneDor<FoodGenerator>.Instance.AddGeneratFood(prefab);
            }
            // Loads one prefab per frame.
            yield return null;
        }

        // Nothing loaded: reload the whole default list.
        if (loadSuccessCount == 0)
        {
            foodKeyList = DefaultFoodKeyList;
            StartCoroutine(DoLoad());
        }
    }

    GameObject LoadPrefab(int foodNumber)
    {
        if(foodsCache.ContainsKey(foodNumber)){
			return foodsCache[foodNumber];
		}
		
        // Folder is the number divided by ten: 12 gives "Food/1/012", 7 gives "Food/0/007", 123
        // gives "Food/12/123".
        string path = "Food/" + (foodNumber / 10).ToString() + "/" + string.Format("{0:D3}", foodNumber);

        GameObject prefab = Resources.Load(path) as GameObject;
		
        return prefab;
    }

}
