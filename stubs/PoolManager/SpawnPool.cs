// Stand-in for PathologicalGames_FH.SpawnPool: the scene's pool object; it spawns copies of its prefabs by name and keeps despawned ones for reuse.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames_FH
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public List<Transform> prefabs = new List<Transform>();

        class Item
        {
            public Transform prefab, inst;
            public bool spawned;
            public int serial;
        }

        [NonSerialized] readonly List<Item> items = new List<Item>();

        public Transform Spawn(string prefabName)
        {
            Transform prefab = prefabs.Find(p => p != null && p.name == prefabName);
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
                return null;
            }
            Item it = items.Find(i => !i.spawned && i.prefab == prefab && i.inst != null);
            if (it == null)
            {
                it = new Item { prefab = prefab, inst = Instantiate(prefab, transform) };
                items.Add(it);
            }
            it.spawned = true;
            it.serial++;
            // No OnSpawned or OnDespawned message is sent to the instance here, unlike
            // PoolManager's pool.
            it.inst.gameObject.SetActive(true);
            return it.inst;
        }

        public void Despawn(Transform instance)
        {
            Item it = items.Find(i => i.inst == (object)instance);
            if (it == null || !it.spawned) return;
            it.spawned = false;
            it.serial++;
            if (instance != null) instance.gameObject.SetActive(false);
        }

        public void Despawn(Transform instance, float seconds)
        {
            Item it = items.Find(i => i.inst == (object)instance);
            if (it != null && it.spawned) StartCoroutine(DespawnLater(it, it.serial, seconds));
        }

        IEnumerator DespawnLater(Item it, int serial, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (it.serial == serial) Despawn(it.inst);
        }

        public void DespawnAll()
        {
            foreach (Item it in items.ToArray())
                if (it.spawned) Despawn(it.inst);
        }
    }
}
