/*
 * Model with the same three properties as SampleBase, used as the item type in SampleChild's list
 * and dictionary.
 */
namespace Assets.RenleRa.JsonDotNetUnity.TestCases.TestModels
{
	public class SimpleClassObject
	{
		public string TextValue { get; set; }
		public int NumberValue { get; set; }
		public UnityEngine.Vector3 VectorValue { get; set; }
	}
}
