using System;

namespace TimeManagerEngine
{
    public class Gremlin : BaseMoveableObject
    {
        public EnemyManager.EnemyInfo info;

        public void PrepareForFireman()
        {
            throw new NotImplementedException("issue #6: stop and wait for the fireman that comes for the gremlin");
        }

        public void FiremanReached(Fireman fireman)
        {
            throw new NotImplementedException("issue #6: the fireman has reached the gremlin");
        }

        public void RunToSpawnPoint()
        {
            throw new NotImplementedException("issue #6: run back to the spawn point and leave the map");
        }
    }
}
