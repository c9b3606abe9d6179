/*
 * Creates effect prefabs by EffectType, tracks each created EffectBase, and destroys any whose
 * IsPlaying is false. Start fills prefabsList from the inspector fields. CreateEffect instantiates
 * the prefab at list index (int)type and registers it. Update sweeps the list every frame.
 * CanFinishLevel reports whether every live effect permits finishing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectManager : wqLocalSingletonBehaviour<EffectManager>
    {
        public GameObject effectFinishLevel;

        public GameObject effectBuildingEnd;
        public GameObject effectBuildingLevelUp;
        public GameObject effectBuildingLoop;

        public GameObject effectStoneDestruction;
        public GameObject effectWoodDestruction;

        public GameObject effectWorkSpark;

        public GameObject effectFallDownResource;
        public GameObject effectFlyUpResurces;
        public GameObject effectResourceGroup;

        public GameObject effectFarmGrow;

        public GameObject effectItemFly;

        public GameObject effectSeed;

        public GameObject effectCommonMagic;

        public GameObject effectBoostAvailable;

        public GameObject effectButterflies;


        /// <summary>
        /// Scratch fields reused by every CreateEffect call; only the returned value is meaningful
        /// to callers.
        /// </summary>
        private GameObject effectObj;
        private EffectBase effect;
        private List<GameObject> prefabsList = new List<GameObject>();
        private List<EffectBase> effectsList = new List<EffectBase>();


        /// <summary>
        /// Shared loop counter for Update and CanFinishLevel; it holds no state between calls.
        /// </summary>
        private int i;



        /// <summary>
        /// The order here must match EffectType's numeric values, because CreateEffect uses
        /// (int)type as the list index. An unassigned field still takes its slot, so the later
        /// indexes do not shift.
        /// </summary>
        private void Start()
        {
            prefabsList.Add(effectFinishLevel);

            prefabsList.Add(effectBuildingEnd);
            prefabsList.Add(effectBuildingLevelUp);
            prefabsList.Add(effectBuildingLoop);

            prefabsList.Add(effectStoneDestruction);
            prefabsList.Add(effectWoodDestruction);

            prefabsList.Add(effectWorkSpark);

            prefabsList.Add(effectFallDownResource);
            prefabsList.Add(effectFlyUpResurces);
            prefabsList.Add(effectResourceGroup);

            prefabsList.Add(effectFarmGrow);

            prefabsList.Add(effectItemFly);

            prefabsList.Add(effectSeed);
            prefabsList.Add(effectCommonMagic);
            prefabsList.Add(effectBoostAvailable);
            prefabsList.Add(effectButterflies);
        }

        /// <summary>
        /// The index only advances when nothing is removed, so the element that slides into slot i
        /// after RemoveAt is still checked. An effect created with isAutoPlay false has IsPlaying
        /// false and is destroyed here unless Play is called before this Update runs.
        /// </summary>
        private void Update()
        {
            for (i = 0; i < effectsList.Count;)
            {
                if (!effectsList[i].IsPlaying)
                {
                    Destroy(effectsList[i].gameObject);
                    effectsList.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// The prefab's root must carry an EffectBase component, since it is dereferenced without a
        /// null check.
        /// </summary>
        public EffectBase CreateEffect(EffectType type, bool isAutoPlay = true)
        {
            effectObj = Instantiate(prefabsList[(int)type]);
            effect = effectObj.GetComponent<EffectBase>();

            effectsList.Add(effect);
            if (isAutoPlay)
            {
                effect.Play();
            }

            return effect;
        }

        /// <summary>
        /// A null parent leaves the effect at the scene root. A non-null parent is assigned through
        /// Transform.parent, which keeps the current world position.
        /// </summary>
        public EffectBase CreateEffect(EffectType type, Transform parent, bool isAutoPlay = true)
        {
            effectObj = Instantiate(prefabsList[(int)type]);
            effect = effectObj.GetComponent<EffectBase>();

            if (parent != null)
            {
                effect.transform.parent = parent;
            }

            effectsList.Add(effect);
            if (isAutoPlay)
            {
                effect.Play();
            }

            return effect;
        }

        /// <summary>
        /// Spawns the effect at worldPos with no rotation; otherwise it behaves like the parent
        /// overload.
        /// </summary>
        public EffectBase CreateEffect(EffectType type, Vector3 worldPos, Transform parent = null, bool isAutoPlay = true)
        {
            effectObj = Instantiate(prefabsList[(int)type], worldPos, Quaternion.identity);
            effect = effectObj.GetComponent<EffectBase>();

            if (parent != null)
            {
                effect.transform.parent = parent;
            }

            effectsList.Add(effect);
            if (isAutoPlay)
            {
                effect.Play();
            }

            return effect;
        }



        /// <summary>
        /// Returns true for an empty list. Otherwise it returns false at the first effect whose
        /// IsCanFinishLevel is false.
        /// </summary>
        public bool CanFinishLevel()
        {
            for (i = 0; i < effectsList.Count; i++)
                if (!effectsList[i].IsCanFinishLevel)
                {
                    return false;
                }

            return true;
        }
    }
}
