// The prefabs of a level (prefabs are assets in Unity, kept out of the scene): one for each map
// object type and enemy, the units of each house kind, the effects EffectManager lists, the hex
// grid's cell, the path mark and the environment object. Art is blank: each sprite is named for its type.
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Builds every prefab a level uses under one holder object. It fills Objects, the list
    /// ObjectsManager gets, plus the cell, path mark and environment object that GameScene hands to
    /// the other managers.
    /// </summary>
    public class GamePrefabs
    {
        /// <summary>
        /// Each MapObject call adds one entry. The Gremlin and the Chest are added by hand in
        /// Special because they are built by Moveable.
        /// </summary>
        public readonly List<ObjectsManager.ObjectPrefab> Objects = new List<ObjectsManager.ObjectPrefab>();
        public readonly GameObject Cell;
        public readonly GameObject PathMark;
        public readonly GameObject EnvObject;
        private readonly Transform root;

        public Transform Root { get { return root; } }
        /// <summary>
        /// Holds unit prefabs by resource kind. It must be filled before any House is made, because
        /// House reads it with the indexer, which throws KeyNotFoundException for a missing kind.
        /// </summary>
        private readonly Dictionary<ResourceType, GameObject> units = new Dictionary<ResourceType, GameObject>();

        public GamePrefabs(GameObject holder)
        {
            // Build.Prefab is applied to the holder before any child is created under it.
            Build.Prefab(holder);
            root = holder.transform;
            Cell = Build.Sprite("HexCell", root, "hex_cell").gameObject;
            PathMark = Build.Sprite("PathMark", root, "path_mark").gameObject;
            BaseEnvObject env = Build.Go("EnvObject", root).AddComponent<BaseEnvObject>();
            env.objectsEnvAtlas = Build.Atlas("environment");
            // The environment prefab starts on the "tree_1" sprite from the "environment" atlas.
            env.spriteEnvObject = tk2dBaseSprite.AddComponent<tk2dSprite>(env.gameObject, env.objectsEnvAtlas, "tree_1");
            EnvObject = env.gameObject;

            // The units come first because the House calls below look them up. The Wizard uses the
            // plain Unit component, and the Fireman gets its own builder.
            units[ResourceType.Res_Worker] = Unit<Worker>("Worker");
            units[ResourceType.Res_Wizard] = Unit<Unit>("Wizard");
            units[ResourceType.Res_Humorist] = Unit<Humorist>("Humorist");
            units[ResourceType.Res_Fireman] = FiremanUnit();

            MapObject<BuildingArea>(ObjectType.Obj_BuildingPlace);
            // Each level step picks the type by enum arithmetic. For level 2, Obj_House01 + 1 is
            // the next enum value, so the three levels of each building must be consecutive in
            // ObjectType. The loop makes 24 prefabs: 4 houses and 4 production buildings per
            // level.
            for (int level = 1; level <= 3; level++)
            {
                House(ObjectType.Obj_House01 + level - 1, ResourceType.Res_Worker);
                House(ObjectType.Obj_FiremanHouse01 + level - 1, ResourceType.Res_Fireman);
                House(ObjectType.Obj_WizardHouse01 + level - 1, ResourceType.Res_Wizard);
                House(ObjectType.Obj_HumoristHouse01 + level - 1, ResourceType.Res_Humorist);
                Production<ProductionBuilding>(ObjectType.Obj_Mill01 + level - 1, ResourceType.Res_Food);
                Production<ProductionBuilding>(ObjectType.Obj_Sawmill01 + level - 1, ResourceType.Res_Wood);
                Production<ProductionBuilding>(ObjectType.Obj_Quarry01 + level - 1, ResourceType.Res_Stone);
                Production<ProductionBuilding>(ObjectType.Obj_Mine01 + level - 1, ResourceType.Res_Gem);
            }
            // The loops below walk ObjectType ranges by enum order, with both ends included.
            // Farm01 to Farm04 become Farms, and every value from Obst_Waterlily to Obst_Fern01
            // becomes an Obstacle.
            for (ObjectType farm = ObjectType.Obj_Farm01; farm <= ObjectType.Obj_Farm04; farm++)
            {
                Production<Farm>(farm, ResourceType.Res_Food);
            }
            for (ObjectType obstacle = ObjectType.Obst_Waterlily; obstacle <= ObjectType.Obst_Fern01; obstacle++)
            {
                MapObject<Obstacle>(obstacle);
            }
            // These are ObjectType values, not ResourceType values. The map's resource piles get
            // the Obstacle component as well.
            for (ObjectType resource = ObjectType.Res_Food; resource <= ObjectType.Res_Gem; resource++)
            {
                MapObject<Obstacle>(resource);
            }
            Special();
        }

        // The goal objects, the troll, the sleepy dragon and the enemies.
        private void Special()
        {
            MapObject<DeadTree>(ObjectType.Obj_DeadTree);
            MapObject<GardenTree>(ObjectType.Obj_GardenTree);
            MapObject<MagicTree>(ObjectType.Obj_MagicTree);
            MapObject<Beehives>(ObjectType.Obj_Behives);
            MapObject<FishNet>(ObjectType.Obj_FishNet);
            MapObject<Castle>(ObjectType.Obj_Castle);
            MapObject<Altar>(ObjectType.Obj_Altar);
            MapObject<Portal>(ObjectType.Obj_Portal);
            MapObject<Cableway>(ObjectType.Obj_Cableway);
            MapObject<Wharf>(ObjectType.Obj_Wharf);
            Tower tower = MapObject<Tower>(ObjectType.Obj_Tower);
            // The tower's signal is set by member name through Build.Set, while the statue's
            // signal is assigned directly. Both sit at (0, 80).
            Build.Set(tower, "signal", Build.Sprite("Signal", tower.transform, "signal_fire", 0, 80, false).gameObject);
            Statue statue = MapObject<Statue>(ObjectType.Obj_Statue);
            statue.signal = Build.Sprite("Signal", statue.transform, "statue_glow", 0, 80, false).gameObject;
            Stoneheadge stones = MapObject<Stoneheadge>(ObjectType.Obj_Stoneheadge);
            stones.sparkleParticles = Build.Particles("Sparkles", stones.transform, 1f);

            WaterColumn well = MapObject<WaterColumn>(ObjectType.Obj_WaterColumn);
            well.bucket = Build.Sprite("Bucket", well.transform, "well_bucket", 20, -20, false).gameObject;
            // The well gets four work points in a row at y = -40, at x = 40, 70, 100 and 130.
            for (int i = 0; i < 4; i++)
            {
                well.workPoints.Add(new WorkPoint { visualPoint = Build.Go("WorkPoint" + i, well.transform, 40 + i * 30, -40).transform });
            }

            Troll troll = MapObject<Troll>(ObjectType.Obst_Troll);
            // A MeshRenderer is added to the troll's root object. The sprite animator goes on the
            // child sprite object, with four single-length clips for standing and yawning, left
            // and right.
            troll.gameObject.AddComponent<MeshRenderer>();
            troll.animator = troll.spriteObject.gameObject.AddComponent<tk2dSpriteAnimator>();
            foreach (string clip in new[] { "Troll_stand_left", "Troll_stand_right", "Troll_yawn_left", "Troll_yawn_right" })
            {
                troll.animator.clips.Add(new tk2dSpriteAnimationClip(clip, 1f, false));
            }
            tk2dSprite pirate = Build.Sprite("Pirate", troll.transform, "pirate", 30, 0);
            troll.PiratTransform = pirate.transform;
            // Pirate holds one renderer, the pirate sprite's MeshRenderer.
            troll.Pirate = new Renderer[] { pirate.GetComponent<MeshRenderer>() };
            troll.sourceMat = new Material();
            troll.DisaapearSpeed = 255;
            troll.PirateAnimator = pirate.gameObject.AddComponent<Animator>();
            troll.PirateAnimator.AddState("idle", 1f, true);
            troll.PirateAnimator.AddState("run", 1f, true);
            // At 0.1 into "run", the event calls OnPirateStartMove. PiratAnimationEvents is given
            // TrollScript pointing back at this troll.
            troll.PirateAnimator.AddEvent("run", 0.1f, "OnPirateStartMove");
            troll.PirateAnimator.AddTransition(null, "run", "Run");
            pirate.gameObject.AddComponent<PiratAnimationEvents>().TrollScript = troll;
            troll.Shadow = Build.Sprite("Shadow", troll.transform, "troll_shadow").transform;

            Sleepyhead dragon = MapObject<Sleepyhead>(ObjectType.Obst_Slepyhead);
            // The dragon's sprites and animator hang under a "Pivot" child. The idle sprite is
            // created normally and the flying one with a false flag.
            dragon.spawnPoint = new Vector3(400, 300, 0);
            dragon.modelPivot = Build.Go("Pivot", dragon.transform).transform;
            dragon.IdleDragon = Build.Sprite("IdleDragon", dragon.modelPivot, "dragon_sleep").gameObject;
            dragon.FlyDragon = Build.Sprite("FlyDragon", dragon.modelPivot, "dragon_fly", 0, 0, false).gameObject;
            dragon.animator = dragon.modelPivot.gameObject.AddComponent<Animator>();
            dragon.animator.AddState("sleep", 2f, true);
            dragon.animator.AddState("sleepDead", 3f);

            // The Gremlin is made as a walker, not a map object, so its uiItem is added here and
            // it is registered as kObject_Enemy_Gremlin by hand.
            Gremlin gremlin = Moveable<Gremlin>("Gremlin");
            gremlin.uiItem = Build.Item(gremlin.gameObject, null, null);
            Objects.Add(new ObjectsManager.ObjectPrefab { type = ObjectType.kObject_Enemy_Gremlin, prefab = gremlin.gameObject });

            Chest chest = Moveable<Chest>("Chest");
            // The chest's click item goes on a "Body" child, not on the root.
            chest.uiItem = Build.Item(Build.Go("Body", chest.transform), null, null);
            chest.gameObject.AddComponent<AudioSource>().clip = Build.Clip("chest_loop", 2f);
            chest.animator.AddState("dead", 1f);
            // The "dead" state fires DeadEvent at time 0. ChestAnimationEvents goes on the
            // animator's object, which Moveable made the "Model" child, and gets the chest through
            // its "m_Target" member.
            chest.animator.AddEvent("dead", 0f, "DeadEvent");
            chest.animator.AddTransition(null, "dead", "Dead");
            Build.Set(chest.animator.gameObject.AddComponent<ChestAnimationEvents>(), "m_Target", chest);
            Objects.Add(new ObjectsManager.ObjectPrefab { type = ObjectType.kObject_Enemy_Chest, prefab = chest.gameObject });
        }

        /// <summary>
        /// Maps an ObjectType to its sprite name by dropping everything up to the first underscore
        /// and lowercasing the rest. Obj_House01 becomes "house01" and Obst_Waterlily becomes
        /// "waterlily". A name with no underscore is kept whole, because IndexOf returns -1 and -1
        /// + 1 = 0.
        /// </summary>
        private static string SpriteName(ObjectType type)
        {
            string name = type.ToString();
            return name.Substring(name.IndexOf('_') + 1).ToLowerInvariant();
        }

        /// <summary>
        /// Makes and registers one map object. The object is named after the enum value, the sprite
        /// sits on a "Sprite" child from the "objects" atlas, and the click item is on the root.
        /// </summary>
        public T MapObject<T>(ObjectType type) where T : BaseMapObject
        {
            GameObject go = Build.Go(type.ToString(), root);
            T obj = go.AddComponent<T>();
            obj.objectsAtlas = Build.Atlas("objects");
            obj.spriteObject = tk2dBaseSprite.AddComponent<tk2dSprite>(Build.Go("Sprite", go.transform), obj.objectsAtlas, SpriteName(type));
            obj.uiItem = Build.Item(go, null, null);
            Objects.Add(new ObjectsManager.ObjectPrefab { type = type, prefab = go });
            return obj;
        }

        /// <summary>
        /// Adds UpgradeableBuilding to the same object and passes an upgrade icon at (40, 60) by
        /// member name.
        /// </summary>
        private void Upgradeable(BaseBuilding building)
        {
            UpgradeableBuilding upgradeable = building.gameObject.AddComponent<UpgradeableBuilding>();
            Build.Set(upgradeable, "upgradeableIcon", Build.Sprite("UpgradeIcon", building.transform, "building_upgrade", 40, 60));
        }

        private void House(ObjectType type, ResourceType workerType)
        {
            House house = MapObject<House>(type);
            house.workerType = workerType;
            // The prefab comes from the units dictionary filled in the constructor, so all levels
            // of one house kind share the same unit prefab.
            house.unitPrefab = units[workerType];
            Upgradeable(house);
        }

        /// <summary>
        /// Production buildings spawn at (60, -40) and play one "work" animation as their single
        /// work cycle part.
        /// </summary>
        private T Production<T>(ObjectType type, ResourceType product) where T : ProductionBuilding
        {
            T building = MapObject<T>(type);
            building.product_type = product;
            building.spawnPoint = new Vector3(60, -40, 0);
            WorkAnimation work = Build.Go("WorkAnimation", building.transform).AddComponent<WorkAnimation>();
            work.cycleParts = new[] { Build.Anim(work.gameObject, "work", 1f) };
            building.workAnim = work;
            // Farms skip both humorist icons and the upgrade component, so only the other
            // production buildings are upgradeable. The two icons share the spot (-40, 60).
            if (!(building is Farm))
            {
                building.m_HumoristIcon = Build.Sprite("HumoristIcon", building.transform, "humorist_icon", -40, 60, false).gameObject;
                building.m_ActiveHumoristIcon = Build.Sprite("ActiveHumoristIcon", building.transform, "humorist_active", -40, 60, false).gameObject;
                Upgradeable(building);
            }
            return building;
        }

        // A walker: its model with an animator (idle, Run) and its shadow.
        private T Moveable<T>(string name) where T : BaseMoveableObject
        {
            // The model sprite name comes from the walker's name, so "Gremlin" uses "unit_gremlin"
            // from the "units" atlas. The Animator goes on the model child, not on the root.
            GameObject go = Build.Go(name, root);
            T obj = go.AddComponent<T>();
            GameObject model = Build.Go("Model", go.transform);
            tk2dBaseSprite.AddComponent<tk2dSprite>(model, Build.Atlas("units"), "unit_" + name.ToLowerInvariant());
            obj.modelTransfrom = model.transform;
            obj.modelShadow = Build.Sprite("Shadow", go.transform, "unit_shadow").gameObject;
            obj.animator = model.AddComponent<Animator>();
            obj.animator.AddState("idle", 1f, true);
            // "Run" is 0.6 long against 1 for "idle". Both loop.
            obj.animator.AddState("Run", 0.6f, true);
            return obj;
        }

        private GameObject Unit<T>(string name) where T : Unit
        {
            T unit = Moveable<T>(name);
            // Units add a looping "work" state on top of Moveable's idle and Run.
            unit.animator.AddState("work", 1f, true);
            return unit.gameObject;
        }

        private GameObject FiremanUnit()
        {
            GameObject go = Unit<Fireman>("Fireman");
            Fireman fireman = go.GetComponent<Fireman>();
            // The fireman's props are children of the model, so they follow it.
            Transform model = fireman.modelTransfrom;
            fireman.bucket = Build.Sprite("Bucket", model, "bucket").gameObject;
            fireman.bucket_idle = Build.Sprite("BucketIdle", model, "bucket_idle").gameObject;
            fireman.pipe = Build.Sprite("Pipe", model, "pipe").gameObject;
            fireman.BackaAxe = Build.Sprite("BackAxe", model, "axe_back").gameObject;
            // The hand axe is created with a false flag, unlike the back axe.
            fireman.HandAxe = Build.Sprite("HandAxe", model, "axe_hand", 0, 0, false).gameObject;
            model.gameObject.AddComponent<FiremanAnimationEvents>().target = fireman;
            Animator animator = fireman.animator;
            // "runVedro" has the same 0.6 length as Run. "hit" fires BuildEfect halfway, at 0.5.
            animator.AddState("runVedro", 0.6f, true);
            animator.AddState("hit", 1f, true);
            animator.AddEvent("hit", 0.5f, "BuildEfect");
            // "honk" is 2 long, does not loop and names "idle" as its next state. Its three events
            // fire at 0.01, at 1 and at 2, the clip's end.
            animator.AddState("honk", 2f, false, "idle");
            animator.AddEvent("honk", 0.01f, "HonkStart");
            animator.AddEvent("honk", 1f, "HonkOnEnemyDone");
            animator.AddEvent("honk", 2f, "HonkFinished");
            return go;
        }

        // EffectManager's sixteen effects, in its order.
        public void Effects(EffectManager manager)
        {
            // Fills the EffectManager fields one by one. Most use Default, the two resource
            // effects use ResourceEffect, and the rest get their own setup.
            manager.effectFinishLevel = Effect<EffectFinishLevel>("EffectFinishLevel", e => e.particleSystems = new[] { Build.Particles("Firework", e.transform, 2f) });
            manager.effectBuildingEnd = Default("EffectBuildingEnd");
            manager.effectBuildingLevelUp = Effect<EffectBuildingLevelUp>("EffectBuildingLevelUp", e => e.particleSys = Build.Particles("Sparks", e.transform, 1f));
            manager.effectBuildingLoop = Default("EffectBuildingLoop");
            manager.effectStoneDestruction = Default("EffectStoneDestruction");
            manager.effectWoodDestruction = Default("EffectWoodDestruction");
            manager.effectWorkSpark = Default("EffectWorkSpark");
            manager.effectFallDownResource = ResourceEffect("EffectFallDownResource");
            manager.effectFlyUpResurces = ResourceEffect("EffectFlyUpResources");
            // The resource group effect gets only its component. Its setup does nothing.
            manager.effectResourceGroup = Effect<EffectResourcesGroup>("EffectResourceGroup", e => { });
            manager.effectFarmGrow = Default("EffectFarmGrow");
            manager.effectItemFly = Effect<EffectItemFly>("EffectItemFly", e =>
            {
                e.starParticles = Build.Particles("Stars", e.transform, 1f);
                // The flying item is an Obstacle component on an "Item" child, with the "item"
                // sprite from the "objects" atlas.
                e.obstacle = Build.Go("Item", e.transform).AddComponent<Obstacle>();
                e.obstacle.spriteObject = tk2dBaseSprite.AddComponent<tk2dSprite>(e.obstacle.gameObject, Build.Atlas("objects"), "item");
            });
            manager.effectSeed = Effect<EffectSeed>("EffectSeed", e =>
            {
                e.seedAtlas = Build.Atlas("objects");
                e.seedSprite = tk2dBaseSprite.AddComponent<tk2dSprite>(Build.Go("Seed", e.transform), e.seedAtlas, "seed_magic_tree_1");
                e.starParticles = Build.Particles("Stars", e.transform, 1f);
            });
            manager.effectCommonMagic = Default("EffectCommonMagic");
            manager.effectBoostAvailable = Default("EffectBoostAvailable");
            manager.effectButterflies = Default("EffectButterflies");
        }

        /// <summary>
        /// Creates the effect object under the holder, adds T and runs setup on that component
        /// before returning the GameObject.
        /// </summary>
        private GameObject Effect<T>(string name, System.Action<T> setup) where T : EffectBase
        {
            GameObject go = Build.Go(name, root);
            setup(go.AddComponent<T>());
            return go;
        }

        private GameObject Default(string name)
        {
            return Effect<EffectDefault>(name, e =>
            {
                e.particleSystems = new[] { Build.Particles("Particles", e.transform, 1f) };
                // Default effects have one particle system and an empty animations array, not a
                // null one.
                e.animations = new Animation[0];
            });
        }

        private GameObject ResourceEffect(string name)
        {
            return Effect<EffectResource>(name, e =>
            {
                // Resource effects have no particles and one "move" animation, which is also set
                // as its default clip. They show an icon and a value text 30 units to its right.
                e.particleSystems = new ParticleSystem[0];
                Animation anim = Build.Anim(e.gameObject, "move", 1f);
                anim.clip = anim.GetClip("move");
                e.animations = new[] { anim };
                e.icon = GameScene.Icon("Icon", e.transform, 0, 0);
                e.value = Build.Text("Value", e.transform, "", 30, 0);
            });
        }
    }
}
