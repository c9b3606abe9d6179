/*
 * A place beside a map object where one unit stands while it works or waits.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    [Serializable]
    public class WorkPoint
    {
        public Transform visualPoint;

        public Unit CurrentWorker { get; set; }

        public bool IsFree
        {
            get { return CurrentWorker == null; }
        }
    }
}
