using UnityEngine;

namespace TimeManagerEngine
{
    // A magic tree: restored, it lets a seed fly to the tasks panel.
    public class MagicTree : BaseMapObject
    {
        public bool isRestore;

        public void Restore()
        {
            isRestore = true;
            spriteObject.SetSprite(objectsAtlas, "magictree_restored");
            TasksPanel tasks = FindObjectOfType<TasksPanel>();
            EffectSeed seed = EffectManager.I.CreateEffect(EffectType.kEffect_Seed, transform.position, null, false) as EffectSeed;
            seed.Play(transform.position, tasks != null ? tasks.transform.position : transform.position + Vector3.up * 300, Mathf.Max(1, additionalInfo_2));
        }
    }
}
