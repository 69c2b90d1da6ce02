// Stand-in for PathologicalGames_FH.PoolManager: the scene's spawn pools, looked up by pool name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames_FH
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        public SpawnPool this[string poolName]
        {
            get
            {
                foreach (SpawnPool p in Object.FindObjectsOfType<SpawnPool>())
                    if (p.poolName == poolName) return p;
                throw new KeyNotFoundException("No SpawnPool named " + poolName);
            }
        }
    }
}
