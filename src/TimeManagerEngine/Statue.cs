/*
 * Shows a broken statue sprite on init. Restore swaps in the intact sprite, rebuilds the collider
 * to match its shape, turns on the signal object and marks the statue restored.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Statue : BaseBuilding
	{
		[HideInInspector]public bool isRestore;
		public GameObject signal;
		
		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "statue_broken");
			
			spriteObject.ForceCreateCollider();
		}
		
		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "statue");
			
			spriteObject.ForceCreateCollider();
			
			signal.SetActive(true);
			
			isRestore = true;
		}
	}
}
