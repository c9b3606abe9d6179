/*
 * Pairs the resources an action costs with the resources it gives.
 */
using UnityEngine;

namespace TimeManagerEngine
{
public class ConfigData
	{
		public ODActionResourcesData costs;
		public ODActionResourcesData gives;
	}
}
