// Stand-in for PoolManager's SpawnPool (PathologicalGames): spawns clones of prefabs, reusing a
// despawned clone of the same prefab first; Despawn deactivates a clone and keeps it for reuse.
// Clones are not reparented (as with the pool's dontReparent option).
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, Vector3.zero, Quaternion.identity);
        }

        public Transform Spawn(GameObject prefab)
        {
            return Spawn(prefab.transform);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab.transform, pos, rot);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            despawned.RemoveAll(t => t == null);
            var inst = despawned.Find(t => prefabOf[t] == prefab);
            if (inst != null) despawned.Remove(inst);
            else
            {
                inst = Instantiate(prefab.gameObject).transform;
                prefabOf[inst] = prefab;
            }
            inst.position = pos;
            inst.rotation = rot;
            spawned.Add(inst);
            // Unlike PoolManager, which broadcasts an OnSpawned message to the clone, this stub
            // sends no message; setting it active is the only signal.
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance))
            {
                Debug.LogError(name + ": " + instance.name + " is not spawned by this pool");
                return;
            }
            despawned.Add(instance);
            // No OnDespawned message is broadcast here, unlike PoolManager; the clone is only
            // deactivated.
            instance.gameObject.SetActive(false);
        }

        public void DespawnAll()
        {
            foreach (var inst in spawned.ToArray()) Despawn(inst);
        }

        public bool IsSpawned(Transform instance)
        {
            return spawned.Contains(instance);
        }
    }
}
