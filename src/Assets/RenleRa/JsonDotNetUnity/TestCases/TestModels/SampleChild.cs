/*
 * Adds a list of SimpleClassObject and an int-keyed dictionary of SimpleClassObject to the base
 * model's properties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.RenleRa.JsonDotNetUnity.TestCases.TestModels
{
	public class SampleChild : SampleBase
	{
		public List<SimpleClassObject> ObjectList { get; set; }
		public Dictionary<int, SimpleClassObject> ObjectDictionary { get; set; }
	}
}
