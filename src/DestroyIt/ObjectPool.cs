namespace DestroyIt
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Keeps the instances it has made of each prefab; an inactive one is handed out again before
    /// a new one is made.
    /// </summary>
    public class ObjectPool : MonoBehaviour
    {
        public static ObjectPool Instance;

        private Dictionary<GameObject, List<GameObject>> pool = new Dictionary<GameObject, List<GameObject>>();

        void Awake()
        {
            Instance = this;
        }

        public GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            if (!pool.ContainsKey(prefab))
                pool[prefab] = new List<GameObject>();

            GameObject spawned = pool[prefab].Find(pooled => pooled != null && !pooled.activeSelf);
            if (spawned == null)
            {
                spawned = (GameObject)Instantiate(prefab, position, rotation);
                pool[prefab].Add(spawned);
            }
            spawned.transform.position = position;
            spawned.transform.rotation = rotation;
            spawned.SetActive(true);
            return spawned;
        }
    }
}
