/*
 * Base model with a text property, a number property and a Unity Vector3 property.
 */
using UnityEngine;

namespace Assets.RenleRa.JsonDotNetUnity.TestCases.TestModels
{
	public class SampleBase
	{
		public string TextValue { get; set; }
		public int NumberValue { get; set; }
		public Vector3 VectorValue { get; set; }
	}
}
