/*
 * Plain property classes meant to be filled from JSON. ODActionResourcesData holds the list under
 * the actions_resources key, and each ODActionResources entry's property names match the keys in
 * the sample line.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class ODActionResources
    {
                //{"name": "go_home", "type": 0, "food": 0, "wood": 0, "stone": 0, "gem": 0, "worker": 0, "fireman": 0, "wizard": 0, "humorist": 0, "time": 90}
        public string name { get; set; }
        public int type { get; set; }
        public int food { get; set; }
        public int wood { get; set; }
        public int stone { get; set; }
        public int gem { get; set; }
        public int worker { get; set; }
        public int fireman { get; set; }
        public int wizard { get; set; }
        public int humorist { get; set; }
        public int time { get; set; }

    }

    public class ODActionResourcesData
    {
        public List<ODActionResources> actions_resources { get; set; }
    }
}
