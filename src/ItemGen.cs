using System.Collections.Generic;
using DestroyIt;
using UnityEngine;

/// <summary>
/// Keeps coins, traffic and boosts from the pool on the road ahead of the player, one every
/// Spacing, each of a random kind in a random lane; items left behind go back to the pool.
/// </summary>
public class ItemGen : MonoBehaviour
{
    public GameObject[] Items;
    public float Spacing = 15.0f;
    public float[] Lanes = { -3.0f, 0.0f, 3.0f };
    public float Ahead = 120.0f;

    private List<GameObject> spawned = new List<GameObject>();
    private float nextItem;

    public void GPL_Update()
    {
        float playerZ = PlayerZ();
        // Picked up items are already back in the pool
        for (int i = spawned.Count - 1; i >= 0; i--)
        {
            if (!spawned[i].activeSelf || spawned[i].transform.position.z < playerZ - Spacing)
            {
                spawned[i].SetActive(false);
                spawned.RemoveAt(i);
            }
        }
        while (nextItem < playerZ + Ahead)
        {
            GameObject item = Items[Random.Range(0, Items.Length)];
            Vector3 position = new Vector3(Lanes[Random.Range(0, Lanes.Length)], 0, nextItem);
            spawned.Add(ObjectPool.Instance.Spawn(item, position, Quaternion.identity));
            nextItem += Spacing;
        }
    }

    // Reached through the "ResetAll" broadcast
    void ResetAll()
    {
        foreach (GameObject item in spawned)
        {
            item.SetActive(false);
        }
        spawned.Clear();
        nextItem = PlayerZ() + Spacing;
    }

    private float PlayerZ()
    {
        return GameObject.FindGameObjectWithTag("Player").transform.position.z;
    }
}
