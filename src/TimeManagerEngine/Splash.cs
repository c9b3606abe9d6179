/*
 * Plain data: a splash's picture name, its time and a clickable flag held as an int, plus a list
 * wrapper.
 */
using System.Collections.Generic;

namespace TimeManagerEngine {
    public class Splash
    {
        public string pic { get; set; }
        public int time { get; set; }
        public int clickable { get; set; }
    }

    public class SplashesList
    {
        public List<Splash> splashes { get; set; }
    }
}
