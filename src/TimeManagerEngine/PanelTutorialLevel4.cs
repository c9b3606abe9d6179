/*
 * On each enable, moves this panel xOffset to the left of the TimerPanel's x, keeping its own y
 * and z: a timer at 1000 puts it at 400.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class PanelTutorialLevel4 : MonoBehaviour 
	{

		public float xOffset = 600;
		
		public  PanelTutorialLevel4()
		{
			
		}

		void OnEnable()
		{
			Vector3 newPos = gameObject.transform.position;
			newPos.x = wqLocalSingletonBehaviour<TimerPanel>.I.gameObject.transform.position.x - xOffset;
			gameObject.transform.position = newPos;
		}
	}
}
