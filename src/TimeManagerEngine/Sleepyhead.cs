/*
 * Places a sleeping dragon on its path point in the walkers' layer and turns its model toward
 * spawnPoint. On death it swaps the idle model for the flying one and plays the sleepDead clip,
 * and its removal is always delayed by 10 seconds.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Sleepyhead : BaseMapObject
    {
        public Animator animator;
        public Transform modelPivot;
        public Renderer renderer_pathBlocker;
        public GameObject IdleDragon;
        public GameObject FlyDragon;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            transform.position = objectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
            transform.localEulerAngles = new Vector3(-30.0f, 0, 0);

            // The pivot's z is matched to spawnPoint before subtracting, so only x and y decide
            // the facing. The angle is signed the same way as in BaseMoveableObject.
            var modelPos = modelPivot.localPosition;
            var spawnPos = spawnPoint;
            modelPos.z = spawnPoint.z;
            spawnPos -= modelPos;
            spawnPos.Normalize();

            var angle = Mathf.Acos(Vector3.Dot(spawnPos, Vector3.up)) * Mathf.Rad2Deg;
            if (spawnPos.x < 0) angle *= -1;

            modelPivot.localEulerAngles = new Vector3(0, angle, 0);
        }

        public void PlayDeathAnim()
        {
            GetComponent<Collider>().enabled = false;
            uiItem.enabled = false;
            IdleDragon.SetActive(false);
            FlyDragon.SetActive(true);
            animator.Play("sleepDead");
        }

        public override bool DeInit(bool destroy, float destroyDelay)
        {
            // Any delay passed in is replaced, which leaves the flying animation time to play
            // before removal.
            destroyDelay = 10;
            return base.DeInit(destroy, destroyDelay);
        }
    }
}
