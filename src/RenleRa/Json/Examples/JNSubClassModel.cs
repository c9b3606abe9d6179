/*
 * Extends the simple model with one extra string property.
 */
using UnityEngine;

namespace RenleRa.Json.Examples
{
	public class JNSubClassModel : JNSimpleObjectModel
	{
		public string SubClassStringValue { get; set; }
	}
}
