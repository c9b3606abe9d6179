/*
 * Serializes a sample object to a JSON string with JsonConvert, parses that string back into a new
 * instance, and logs how many items its restored int list holds, which is 4 for this data.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace RenleRa.Json.Examples
{
	public class JNSimpleObjectSample
	{
		public JNSimpleObjectSample()
		{}

		/// <summary>
		/// Run the attached JNSimpleObjectSample
		/// </summary>
		public void Sample()
		{
			JNSimpleObjectModel simpleObject = new JNSimpleObjectModel
			{
				IntValue = 5,
				FloatValue = 4.98f,
				StringValue = "Simple Object",
				IntList = new List<int> { 4, 7, 25, 34 },
				ObjectType = JNObjectType.BaseClass,
			};

			string data = JsonConvert.SerializeObject(simpleObject);		
			JNSimpleObjectModel parsedObject = JsonConvert.DeserializeObject<JNSimpleObjectModel>(data);

			Debug.Log(parsedObject.IntList.Count);
		}
	}
}
