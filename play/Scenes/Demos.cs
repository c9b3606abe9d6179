// The demo scenes in the tree: Basics and Sequences (DOTween) and JsonSamples, whose one object runs
// the two JSON samples at Start, as their sample scenes would.
using RenleRa.Json.Examples;
using UnityEngine;

namespace Play
{
    public static class DemoScenes
    {
        public static void Basics()
        {
            Globals.Ensure();
            Globals.Camera();
            Basics basics = Build.Go("Basics").AddComponent<Basics>();
            basics.cubeA = Cube("CubeA", new Vector3(-1, 0, 0));
            basics.cubeB = Cube("CubeB", new Vector3(1, 0, 0));
        }

        public static void Sequences()
        {
            Globals.Ensure();
            Globals.Camera();
            Build.Go("Sequences").AddComponent<Sequences>().target = Cube("Target", Vector3.zero);
        }

        public static void JsonSamples()
        {
            Globals.Ensure();
            Globals.Camera();
            Build.Go("JsonSamples").AddComponent<JsonSamplesRunner>();
        }

        private static Transform Cube(string name, Vector3 position)
        {
            GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube.name = name;
            cube.transform.position = position;
            return cube.transform;
        }
    }

    public class JsonSamplesRunner : MonoBehaviour
    {
        private void Start()
        {
            new JNSimpleObjectSample().Sample();
            new JNBsonSample().Sample();
        }
    }
}
