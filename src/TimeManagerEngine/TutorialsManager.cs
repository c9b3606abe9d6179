using System;

namespace TimeManagerEngine
{
    public class TutorialsManager : wqLocalSingletonBehaviour<TutorialsManager>
    {
        public bool HasImplementationForLevel(int level)
        {
            throw new NotImplementedException("issue #7: whether a tutorial exists for the level");
        }
    }
}
