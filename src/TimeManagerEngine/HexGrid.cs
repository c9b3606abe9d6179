using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class HexGrid : wqLocalSingletonBehaviour<HexGrid>
    {
        public void LoadData(List<LDGridCell> cells)
        {
            throw new NotImplementedException("issue #5: build the level's grid from its cells");
        }

        public void RemoveGrid()
        {
            throw new NotImplementedException("issue #5: remove the level's grid");
        }
    }
}
