/*
 * Model holding a string, a float, a Guid and a Vector3 property.
 */
using UnityEngine;

public class SampleObject
{
	public string StringProperty { get; set; }
	public float FloatProperty { get; set; }
	public System.Guid GuidProperty { get; set; }
	public Vector3 VectorProperty { get; set; }
}
