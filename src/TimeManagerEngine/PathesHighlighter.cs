/*
 * Places one instance of markPrefab at each point of each given path, parented to this object. The
 * marks are kept in a list so that the next call can destroy them first. Each call therefore
 * replaces the previous marks rather than adding to them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    // Marks the points of the given paths; null clears the marks.
    public class PathesHighlighter : wqLocalSingletonBehaviour<PathesHighlighter>
    {
        public GameObject markPrefab;

        private List<GameObject> marks = new List<GameObject>();

        public void HighlightPathes(List<PathInfo> pathes)
        {
            // Old marks are destroyed even when the new list is null or empty.
            foreach (GameObject mark in marks)
            {
                Destroy(mark);
            }
            marks.Clear();
            if (pathes == null)
            {
                return;
            }
            foreach (PathInfo path in pathes)
            {
                foreach (PathPoint point in path)
                {
                    GameObject mark = Instantiate(markPrefab, point.PointPosition, Quaternion.identity);
                    mark.transform.parent = transform;
                    marks.Add(mark);
                }
            }
        }
    }
}
