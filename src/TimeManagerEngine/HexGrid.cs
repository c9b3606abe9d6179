/*
 * Builds and removes the visible grid. LoadData puts one instance of cellPrefab for each cell
 * under this object, at the cell's x and y and at the grid's own z. It keeps every instance in
 * cells so that RemoveGrid can destroy them all.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    // The level's ground grid: one cell object for each cell of the level data.
    public class HexGrid : wqLocalSingletonBehaviour<HexGrid>
    {
        public GameObject cellPrefab;

        private List<GameObject> cells = new List<GameObject>();

        public void LoadData(List<LDGridCell> gridCells)
        {
            foreach (LDGridCell cell in gridCells)
            {
                // A second LoadData without RemoveGrid in between adds another full set, and cells
                // then holds both sets.
                GameObject go = Instantiate(cellPrefab, new Vector3(cell.x, cell.y, transform.position.z), Quaternion.identity);
                go.transform.parent = transform;
                cells.Add(go);
            }
        }

        public void RemoveGrid()
        {
            foreach (GameObject cell in cells)
            {
                Destroy(cell);
            }
            cells.Clear();
        }
    }
}
