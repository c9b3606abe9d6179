using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class PathesHighlighter : wqLocalSingletonBehaviour<PathesHighlighter>
    {
        public void HighlightPathes(List<PathInfo> pathes)
        {
            throw new NotImplementedException("issue #5: highlight the paths, or clear the highlight when pathes is null");
        }
    }
}
