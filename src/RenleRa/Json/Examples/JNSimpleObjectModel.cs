/*
 * Plain model with settable int, float, string, list and enum properties, which the JSON and BSON
 * samples serialize and read back.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace RenleRa.Json.Examples
{
	public class JNSimpleObjectModel
	{
		public int IntValue { get; set; }
		public float FloatValue { get; set; }
		public string StringValue { get; set; }
		public List<int> IntList { get; set; }
		public JNObjectType ObjectType { get; set; }
	}
}
