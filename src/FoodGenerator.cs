using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps one food at each spawn point, each a random prefab of the list that FoodsLoader fills.
/// </summary>
public class FoodGenerator : ElneDor<FoodGenerator>
{
    [SerializeField]
    private Transform[] m_SpawnPoints = new Transform[0];

    private List<GameObject> m_GenerateFoods = new List<GameObject>();
    private GameObject[] m_Foods;

    void Awake()
    {
        m_Foods = new GameObject[m_SpawnPoints.Length];
    }

    void Update()
    {
        if (m_GenerateFoods.Count == 0)
        {
            return;
        }

        for (int i = 0; i < m_Foods.Length; i++)
        {
            if (m_Foods[i] == null)
            {
                GameObject prefab = m_GenerateFoods[Random.Range(0, m_GenerateFoods.Count)];
                m_Foods[i] = Instantiate(prefab, m_SpawnPoints[i].position, Quaternion.identity) as GameObject;
                // One point a frame, so the first foods are drawn from the list as it loads.
                break;
            }
        }
    }

    public void AddGeneratFood(GameObject prefab)
    {
        m_GenerateFoods.Add(prefab);
    }

    public void ClearGenerateFoods()
    {
        m_GenerateFoods.Clear();
    }

    /// <summary>
    /// The eaten food goes; a new one takes its spawn point on the next frame.
    /// </summary>
    public void DestroyOneAndProduceOne(GameObject food)
    {
        m_Foods[System.Array.IndexOf(m_Foods, food)] = null;
        Destroy(food);
    }
}
