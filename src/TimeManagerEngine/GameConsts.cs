/*
 * Maps ObjectType, ActionType, TaskType and AchievementType values to game data: fixed action
 * durations, yes/no tests for families of object types, the next upgrade tier of a building, and
 * string keys for object info, task goals and achievement titles and bodies. Every member is
 * static and keeps no state. The family tests are equality checks, but IsResource and
 * GetUpgradeType work on enum member names, so renaming members changes their results. Unmatched
 * input falls back to 0, false, Obj_None or empty strings rather than throwing.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    public static class GameConsts
    {
        /// <summary>
        /// Returns a fixed duration per action type; callers get the same number on every call for
        /// a given action.
        /// </summary>
        public static float GetActionTime(ActionType act)
        {
            switch (act)
            {
                // Build, upgrade and demolish share the value 5, while work and obstacle removal
                // share 3.
                case ActionType.Act_Obj_Build: return 5;
                case ActionType.Act_Obj_Upgrade: return 5;
                case ActionType.Act_Obj_Work: return 3;
                case ActionType.Act_Obj_Demolish: return 5;
                case ActionType.Act_Res_Take: return 0.1f;
                case ActionType.Act_Obst_Remove: return 3;
                case ActionType.Act_Obj_SpeedUpProduction: return 20;
                // Any action without a case, including ones added to ActionType later, gets 0
                // rather than an error.
                default: return 0;
            }
        }

        public static bool IsBuildingPlace(ObjectType objType)
        {
            return objType == ObjectType.Obj_BuildingPlace;
        }

        /// <summary>
        /// Covers only the three Obj_House tiers; fireman, wizard and humorist houses have their
        /// own tests, and GetUpgradeType accepts all four families.
        /// </summary>
        public static bool IsHouse(ObjectType objType)
        {
            return objType == ObjectType.Obj_House01 || objType == ObjectType.Obj_House02 || objType == ObjectType.Obj_House03;
        }

        /// <summary>
        /// Three fireman house tiers; GetUpgradeType steps them by their two-digit suffix.
        /// </summary>
        public static bool IsFiremanHouse(ObjectType objType)
        {
            return objType == ObjectType.Obj_FiremanHouse01 || objType == ObjectType.Obj_FiremanHouse02 || objType == ObjectType.Obj_FiremanHouse03;
        }

        /// <summary>
        /// Three wizard house tiers, stepped the same way by GetUpgradeType.
        /// </summary>
        public static bool IsWizardHouse(ObjectType objType)
        {
            return objType == ObjectType.Obj_WizardHouse01 || objType == ObjectType.Obj_WizardHouse02 || objType == ObjectType.Obj_WizardHouse03;
        }

        /// <summary>
        /// Humorist houses have three tiers like the other house families; GetUpgradeType steps
        /// them from 01 to 02 to 03.
        /// </summary>
        public static bool IsHumoristHouse(ObjectType objType)
        {
            return objType == ObjectType.Obj_HumoristHouse01 || objType == ObjectType.Obj_HumoristHouse02 || objType == ObjectType.Obj_HumoristHouse03;
        }

        /// <summary>
        /// Mill tiers 01 to 03; IsProductionBuilding includes this family, so mills get upgrade
        /// tiers from GetUpgradeType.
        /// </summary>
        public static bool IsMill(ObjectType objType)
        {
            return objType == ObjectType.Obj_Mill01 || objType == ObjectType.Obj_Mill02 || objType == ObjectType.Obj_Mill03;
        }

        /// <summary>
        /// Sawmill tiers 01 to 03, also part of IsProductionBuilding.
        /// </summary>
        public static bool IsSawmill(ObjectType objType)
        {
            return objType == ObjectType.Obj_Sawmill01 || objType == ObjectType.Obj_Sawmill02 || objType == ObjectType.Obj_Sawmill03;
        }

        /// <summary>
        /// Quarry tiers 01 to 03, also part of IsProductionBuilding.
        /// </summary>
        public static bool IsQuarry(ObjectType objType)
        {
            return objType == ObjectType.Obj_Quarry01 || objType == ObjectType.Obj_Quarry02 || objType == ObjectType.Obj_Quarry03;
        }

        /// <summary>
        /// Mine tiers 01 to 03, also part of IsProductionBuilding.
        /// </summary>
        public static bool IsMine(ObjectType objType)
        {
            return objType == ObjectType.Obj_Mine01 || objType == ObjectType.Obj_Mine02 || objType == ObjectType.Obj_Mine03;
        }

        /// <summary>
        /// Farms have four values, one more than the tiered families, and GetUpgradeType maps all
        /// four to Obj_Farm01 instead of stepping by suffix.
        /// </summary>
        public static bool IsFarm(ObjectType objType)
        {
            return objType == ObjectType.Obj_Farm01 || objType == ObjectType.Obj_Farm02 || objType == ObjectType.Obj_Farm03 || objType == ObjectType.Obj_Farm04;
        }

        /// <summary>
        /// True when any of the nine obstacle tests matches; Obst_Bees has its own test that is not
        /// part of this set, so IsObstacle returns false for it.
        /// </summary>
        public static bool IsObstacle(ObjectType objType)
        {
            return IsObst_Bridge(objType) || IsObst_Pit(objType) || IsObst_Stone(objType) || IsObst_Swamp(objType) || IsObst_Wood(objType) || IsObst_Sleepyhead(objType)
                || IsObst_Troll(objType) || IsObst_Waterlily(objType) || IsObst_Fern(objType);
        }

        /// <summary>
        /// Decides by the enum member name, so any member whose name starts with Res_ counts, and
        /// an int cast to ObjectType with no named member prints as digits and returns false.
        /// </summary>
        public static bool IsResource(ObjectType objType)
        {
            return objType.ToString().StartsWith("Res_");
        }

        /// <summary>
        /// The four single-resource tests each match one Res_ member; IsResource uses the name
        /// prefix instead, so it can match members these four do not.
        /// </summary>
        public static bool IsFood(ObjectType objType)
        {
            return objType == ObjectType.Res_Food;
        }

        public static bool IsWood(ObjectType objType)
        {
            return objType == ObjectType.Res_Wood;
        }

        public static bool IsStone(ObjectType objType)
        {
            return objType == ObjectType.Res_Stone;
        }

        public static bool IsGem(ObjectType objType)
        {
            return objType == ObjectType.Res_Gem;
        }

        /// <summary>
        /// Four bridge values, unlike the three-variant obstacle families.
        /// </summary>
        public static bool IsObst_Bridge(ObjectType objType)
        {
            return objType == ObjectType.Obst_Bridge01 || objType == ObjectType.Obst_Bridge02 || objType == ObjectType.Obst_Bridge03 || objType == ObjectType.Obst_Bridge04;
        }

        public static bool IsObst_Fern(ObjectType objType)
        {
            return objType == ObjectType.Obst_Fern01;
        }

        /// <summary>
        /// Compares with the same member as IsWaterlily, so both give the same answer.
        /// </summary>
        public static bool IsObst_Waterlily(ObjectType objType)
        {
            return objType == ObjectType.Obst_Waterlily;
        }

        /// <summary>
        /// Three stone obstacle variants, matching the three resourceobstacle01 keys in
        /// ObjectTypeToInfoName.
        /// </summary>
        public static bool IsObst_Stone(ObjectType objType)
        {
            return objType == ObjectType.Obst_Stone01 || objType == ObjectType.Obst_Stone02 || objType == ObjectType.Obst_Stone03;
        }

        /// <summary>
        /// Three wood obstacle variants, matching the three resourceobstacle02 keys in
        /// ObjectTypeToInfoName.
        /// </summary>
        public static bool IsObst_Wood(ObjectType objType)
        {
            return objType == ObjectType.Obst_Wood01 || objType == ObjectType.Obst_Wood02 || objType == ObjectType.Obst_Wood03;
        }

        /// <summary>
        /// Three swamp variants; IsObstacle includes this test.
        /// </summary>
        public static bool IsObst_Swamp(ObjectType objType)
        {
            return objType == ObjectType.Obst_Swamp01 || objType == ObjectType.Obst_Swamp02 || objType == ObjectType.Obst_Swamp03;
        }

        /// <summary>
        /// Three pit variants; IsObstacle includes this test.
        /// </summary>
        public static bool IsObst_Pit(ObjectType objType)
        {
            return objType == ObjectType.Obst_Pit01 || objType == ObjectType.Obst_Pit02 || objType == ObjectType.Obst_Pit03;
        }

        /// <summary>
        /// The tests from here through IsWaterColumn each compare against a single ObjectType
        /// member.
        /// </summary>
        public static bool IsDeadTree(ObjectType objType)
        {
            return objType == ObjectType.Obj_DeadTree;
        }

        public static bool IsGardenTree(ObjectType objType)
        {
            return objType == ObjectType.Obj_GardenTree;
        }

        public static bool IsStoneheadge(ObjectType objType)
        {
            return objType == ObjectType.Obj_Stoneheadge;
        }

        public static bool IsMagicTree(ObjectType objType)
        {
            return objType == ObjectType.Obj_MagicTree;
        }

        public static bool IsObst_Bees(ObjectType objType)
        {
            return objType == ObjectType.Obst_Bees;
        }

        /// <summary>
        /// Compares with Obj_Behives, the member name as ObjectType spells it.
        /// </summary>
        public static bool IsBeeHives(ObjectType objType)
        {
            return objType == ObjectType.Obj_Behives;
        }

        public static bool IsFishNet(ObjectType objType)
        {
            return objType == ObjectType.Obj_FishNet;
        }

        public static bool IsTower(ObjectType objType)
        {
            return objType == ObjectType.Obj_Tower;
        }

        public static bool IsCastle(ObjectType objType)
        { 
            return objType == ObjectType.Obj_Castle;
        }

        public static bool IsStatue(ObjectType objType)
        {
            return objType == ObjectType.Obj_Statue;
        }

        /// <summary>
        /// Matches the NewBuilding member; ObjectTypeToInfoName returns House for it.
        /// </summary>
        public static bool IsNewHouse(ObjectType objType)
        {
            return objType == ObjectType.NewBuilding;
        }

        public static bool IsWharf(ObjectType objType)
        {
            return objType == ObjectType.Obj_Wharf;
        }

        /// <summary>
        /// Returns the same as IsObst_Waterlily, as both compare with Obst_Waterlily.
        /// </summary>
        public static bool IsWaterlily(ObjectType objType)
        {
            return objType == ObjectType.Obst_Waterlily;
        }

        public static bool IsPortal(ObjectType objType)
        {
            return objType == ObjectType.Obj_Portal;
        }

        public static bool IsCableway(ObjectType objType)
        {
            return objType == ObjectType.Obj_Cableway;
        }

        public static bool IsAltar(ObjectType objType)
        {
            return objType == ObjectType.Obj_Altar;
        }

        public static bool IsWaterColumn(ObjectType objType)
        {
            return objType == ObjectType.Obj_WaterColumn;
        }

        /// <summary>
        /// Groups mills, mines, quarries and sawmills; farms are left out here, and GetUpgradeType
        /// checks farms before it uses this test.
        /// </summary>
        public static bool IsProductionBuilding(ObjectType objType)
        {
            return IsMill(objType) || IsMine(objType) || IsQuarry(objType) || IsSawmill(objType);
        }

        public static bool IsHall(ObjectType objType)
        {
            return objType == ObjectType.Obj_Hall;
        }

        /// <summary>
        /// Matches the gremlin member, the same value EnemyManager.Update checks before it looks up
        /// a Gremlin component.
        /// </summary>
        public static bool IsGremlin(ObjectType objType)
        {
            return objType == ObjectType.kObject_Enemy_Gremlin;
        }

        /// <summary>
        /// Matches the chest member, the same value EnemyManager.Update checks before it looks up a
        /// Chest component.
        /// </summary>
        public static bool IsChest(ObjectType objType)
        {
            return objType == ObjectType.kObject_Enemy_Chest;
        }

        /// <summary>
        /// Compares with Obst_Slepyhead as ObjectType spells it; IsObstacle includes this test.
        /// </summary>
        public static bool IsObst_Sleepyhead(ObjectType objType)
        {
            return objType == ObjectType.Obst_Slepyhead;
        }

        /// <summary>
        /// IsObstacle includes this test as well.
        /// </summary>
        public static bool IsObst_Troll(ObjectType objType)
        {
            return objType == ObjectType.Obst_Troll;
        }

        /// <summary>
        /// Returns the next tier of an upgradable building by rebuilding its enum name with the
        /// two-digit suffix raised by one. Farms of any tier give Obj_Farm01, types outside the
        /// house and production families give Obj_None, and the top tier gives Obj_None because no
        /// member with the next suffix exists.
        /// </summary>
        public static ObjectType GetUpgradeType(ObjectType type)
        {
            if (IsFarm(type))
                return ObjectType.Obj_Farm01;

            if (!IsHouse(type) && !IsFiremanHouse(type) && !IsWizardHouse(type) && !IsProductionBuilding(type) && !IsHumoristHouse(type))
                return ObjectType.Obj_None;

            string typeStr = type.ToString();
            // Splits the name into a two-character suffix and the rest; each family allowed past
            // the check above ends in a two-digit tier, so the name is long enough.
            string postfix = typeStr.Substring(typeStr.Length - 2, 2);
            string nameWithoutPostfix = typeStr.Substring(0, typeStr.Length - 2);
            int level = 0;
            // A suffix that does not parse as a number ends the search with Obj_None.
            if (!int.TryParse(postfix, out level))
            {
                return ObjectType.Obj_None;
            }
            ObjectType upgradeType = ObjectType.Obj_None;
            ++level;
            // Example: Obj_Mill01 gives suffix 01 and base Obj_Mill, level becomes 2 and D2
            // formats it as 02, giving Obj_Mill02; for Obj_Mill03 the built name Obj_Mill04 is not
            // defined, so Obj_None is returned.
            string nextUpgradeTypeStr = nameWithoutPostfix + level.ToString("D2");
            // Checking IsDefined first keeps Enum.Parse from throwing on a name that does not
            // exist; the name match is case-sensitive.
            if (Enum.IsDefined(typeof(ObjectType), nextUpgradeTypeStr))
            {
                upgradeType = (ObjectType)Enum.Parse(typeof(ObjectType), nextUpgradeTypeStr);
            }
            return upgradeType;
        }
        /// <summary>
        /// Returns the stored type number unchanged.
        /// </summary>
        public static int UpdateObjType(int oldObjType)
        {
            return oldObjType;
        }

        /// <summary>
        /// Returns a string key for each listed object type; Obj_BuildingPlace and any type without
        /// a case both get an empty string, so callers cannot tell those two apart by the result.
        /// </summary>
        public static string ObjectTypeToInfoName(ObjectType objType)
        {
            switch (objType)
            {
                case ObjectType.Obj_BuildingPlace: return String.Empty;
                case ObjectType.Obj_Hall: return "game_hnt_market";
                case ObjectType.Obj_House01: return "game_hnt_build01_upgrade01";
                case ObjectType.Obj_House02: return "game_hnt_build01_upgrade02";
                case ObjectType.Obj_House03: return "game_hnt_build01_upgrade03";
                case ObjectType.Obj_WizardHouse01: return "game_hnt_build02_upgrade01";
                case ObjectType.Obj_WizardHouse02: return "game_hnt_build02_upgrade02";
                case ObjectType.Obj_WizardHouse03: return "game_hnt_build02_upgrade03";
                case ObjectType.Obj_FiremanHouse01: return "game_hnt_build03_upgrade01";
                case ObjectType.Obj_FiremanHouse02: return "game_hnt_build03_upgrade02";
                case ObjectType.Obj_FiremanHouse03: return "game_hnt_build03_upgrade03";
                case ObjectType.Obj_HumoristHouse01: return "game_gnt_build09_upgrade01";
                case ObjectType.Obj_HumoristHouse02: return "game_gnt_build09_upgrade02";
                case ObjectType.Obj_HumoristHouse03: return "game_gnt_build09_upgrade03";
                case ObjectType.Obj_Mill01: return "game_hnt_build04_upgrade01";
                case ObjectType.Obj_Mill02: return "game_hnt_build04_upgrade02";
                case ObjectType.Obj_Mill03: return "game_hnt_build04_upgrade03";
                case ObjectType.Obj_Sawmill01: return "game_hnt_build05_upgrade01";
                case ObjectType.Obj_Sawmill02: return "game_hnt_build05_upgrade02";
                case ObjectType.Obj_Sawmill03: return "game_hnt_build05_upgrade03";
                case ObjectType.Obj_Quarry01: return "game_hnt_build06_upgrade01";
                case ObjectType.Obj_Quarry02: return "game_hnt_build06_upgrade02";
                case ObjectType.Obj_Quarry03: return "game_hnt_build06_upgrade03";
                case ObjectType.Obj_Mine01: return "game_hnt_build07_upgrade01";
                case ObjectType.Obj_Mine02: return "game_hnt_build07_upgrade02";
                case ObjectType.Obj_Mine03: return "game_hnt_build07_upgrade03";
                // Farm01 uses a build_area key while Farm02 to Farm04 use build08 version keys, so
                // the farm tiers do not share one key pattern.
                case ObjectType.Obj_Farm01: return "game_hnt_build_area08";
                case ObjectType.Obj_Farm02: return "game_hnt_build08_version01";
                case ObjectType.Obj_Farm03: return "game_hnt_build08_version02";
                case ObjectType.Obj_Farm04: return "game_hnt_build08_version03";
                case ObjectType.Obj_DeadTree: return "game_hnt_goal_object01";
                case ObjectType.Obj_GardenTree: return "game_hnt_goal_object02";
                case ObjectType.Obj_Stoneheadge: return "game_hnt_goal_object03";
                case ObjectType.Obj_WaterColumn: return "game_hnt_goal_object04";
                case ObjectType.Obj_MagicTree: return "game_hnt_goal_object05";
                case ObjectType.Obj_Behives: return "game_hnt_goal_object06";
                case ObjectType.Obj_FishNet: return "game_hnt_goal_object07";
                case ObjectType.Obj_Tower: return "game_hnt_goal_object08";
                case ObjectType.Obj_Wharf: return "game_hnt_goal_object11";
                case ObjectType.Obj_Portal: return "game_hnt_portal";
                case ObjectType.Obj_Altar: return "game_hnt_altar";
                case ObjectType.Obst_Waterlily: return "game_hnt_obstacle07";
                case ObjectType.Obst_Bees: return "game_hnt_obstacle05";
                case ObjectType.Obst_Stone01: return "game_hnt_resourceobstacle01_upgrade01";
                case ObjectType.Obst_Stone02: return "game_hnt_resourceobstacle01_upgrade02";
                case ObjectType.Obst_Stone03: return "game_hnt_resourceobstacle01_upgrade03";
                case ObjectType.Obst_Wood01: return "game_hnt_resourceobstacle02_upgrade01";
                case ObjectType.Obst_Wood02: return "game_hnt_resourceobstacle02_upgrade02";
                case ObjectType.Obst_Wood03: return "game_hnt_resourceobstacle02_upgrade03";
                case ObjectType.Obst_Swamp01: return "game_hnt_obstacle01_upgrade01";
                case ObjectType.Obst_Swamp02: return "game_hnt_obstacle01_upgrade02";
                case ObjectType.Obst_Swamp03: return "game_hnt_obstacle01_upgrade03";
                case ObjectType.Obst_Pit01: return "game_hnt_obstacle02_upgrade01";
                case ObjectType.Obst_Pit02: return "game_hnt_obstacle02_upgrade02";
                case ObjectType.Obst_Pit03: return "game_hnt_obstacle02_upgrade03";
                case ObjectType.Obst_Bridge01: return "game_hnt_obstacle01";
                case ObjectType.Obst_Bridge02: return "game_hnt_obstacle02";
                case ObjectType.Obst_Bridge03: return "game_hnt_obstacle03";
                case ObjectType.Obst_Bridge04: return "game_hnt_obstacle04";
                case ObjectType.Res_Food: return "game_hnt_resources01";
                case ObjectType.Res_Wood: return "game_hnt_resources02";
                case ObjectType.Res_Stone: return "game_hnt_resources03";
                case ObjectType.Res_Gem: return "game_hnt_resources04";
                case ObjectType.Obj_Statue: return "game_hnt_goal_object12";
                case ObjectType.Obj_Cableway: return "game_hnt_monorail";
                case ObjectType.Obst_Troll: return "game_hnt_obstacle08";
                case ObjectType.Obst_Slepyhead: return "game_hnt_obstacle09";
                case ObjectType.Obj_Castle: return "game_hnt_goal_object10";
                // NewBuilding returns the plain string House rather than a key in the game_ form.
                case ObjectType.NewBuilding: return "House";
                default:
                    break;
            }
            return String.Empty;
        }

        /// <summary>
        /// Casts to TaskType and defers to the overload below; a number with no matching case
        /// returns an empty string.
        /// </summary>
        public static string TaskToString(int task)
        {
            return TaskToString((TaskType)task);
        }

        /// <summary>
        /// Maps each listed task to a goal_txt key. The numbers in the keys do not follow the case
        /// order everywhere: restore_castle gives goal58 and remove_troll gives goal59, though they
        /// are listed the other way round.
        /// </summary>
        public static string TaskToString(TaskType task)
        {
            switch (task)
            {
                case TaskType.gather_food:
                    return "goal_txt_goal01";
                case TaskType.gather_wood:
                    return "goal_txt_goal02";
                case TaskType.gather_stone:
                    return "goal_txt_goal03";
                case TaskType.gather_gem:
                    return "goal_txt_goal04";
                case TaskType.build_worker_house01:
                    return "goal_txt_goal05";
                case TaskType.build_worker_house02:
                    return "goal_txt_goal06";
                case TaskType.build_worker_house03:
                    return "goal_txt_goal07";
                case TaskType.build_wizard_house01:
                    return "goal_txt_goal08";
                case TaskType.build_wizard_house02:
                    return "goal_txt_goal09";
                case TaskType.build_wizard_house03:
                    return "goal_txt_goal10";
                case TaskType.build_fireman_house01:
                    return "goal_txt_goal11";
                case TaskType.build_fireman_house02:
                    return "goal_txt_goal12";
                case TaskType.build_fireman_house03:
                    return "goal_txt_goal13";
                case TaskType.build_mill01:
                    return "goal_txt_goal14";
                case TaskType.build_mill02:
                    return "goal_txt_goal15";
                case TaskType.build_mill03:
                    return "goal_txt_goal16";
                case TaskType.build_sawmill01:
                    return "goal_txt_goal17";
                case TaskType.build_sawmill02:
                    return "goal_txt_goal18";
                case TaskType.build_sawmill03:
                    return "goal_txt_goal19";
                case TaskType.build_quarry01:
                    return "goal_txt_goal20";
                case TaskType.build_quarry02:
                    return "goal_txt_goal21";
                case TaskType.build_quarry03:
                    return "goal_txt_goal22";
                case TaskType.build_mine01:
                    return "goal_txt_goal23";
                case TaskType.build_mine02:
                    return "goal_txt_goal24";
                case TaskType.build_mine03:
                    return "goal_txt_goal25";
                case TaskType.remove_stone:
                    return "goal_txt_goal26";
                case TaskType.remove_wood:
                    return "goal_txt_goal27";
                case TaskType.remove_swamp:
                    return "goal_txt_goal28";
                case TaskType.remove_pit:
                    return "goal_txt_goal29";
                case TaskType.build_bridge:
                    return "goal_txt_goal30";
                case TaskType.move_big_stone:
                    return "goal_txt_goal31";
                case TaskType.take_seed:
                    return "goal_txt_goal32";
                case TaskType.restore_beehive:
                    return "goal_txt_goal33";
                case TaskType.enable_portal:
                    return "goal_txt_goal34";
                case TaskType.restore_wharf:
                    return "goal_txt_goal35";
                case TaskType.feed_fire:
                    return "goal_txt_goal36";
                case TaskType.plant_tree:
                    return "goal_txt_goal37";
                case TaskType.plant_tree01:
                    return "goal_txt_goal38";
                case TaskType.plant_tree02:
                    return "goal_txt_goal39";
                case TaskType.plant_tree03:
                    return "goal_txt_goal40";
                case TaskType.plant_tree04:
                    return "goal_txt_goal41";
                case TaskType.plant_tree05:
                    return "goal_txt_goal42";
                case TaskType.plant_tree06:
                    return "goal_txt_goal43";
                case TaskType.plant_tree07:
                    return "goal_txt_goal44";
                case TaskType.restore_tree:
                    return "goal_txt_goal45";
                case TaskType.plant_waterlily:
                    return "goal_txt_goal46";
                case TaskType.build_megalith:
                    return "goal_txt_goal47";
                case TaskType.restore_farm:
                    return "goal_txt_goal48";
                case TaskType.burn_signal_fire:
                    return "goal_txt_goal49";
                case TaskType.restore_net:
                    return "goal_txt_goal51";
                case TaskType.restore_lotus:
                    return "goal_txt_goal52";
                case TaskType.restore_altar:
                    return "goal_txt_goal53"; 
                case TaskType.plant_big_tree:
                    return "goal_txt_goal54";
                case TaskType.restore_well:
                    return "goal_txt_goal55";
                case TaskType.set_table:
                    return "goal_txt_goal56";  
                case TaskType.turn_on_scene:
                    return "goal_txt_goal57";
                
                case TaskType.build_statue:
                    return "goal_txt_goal60";
                case TaskType.build_cableway:
                    return "goal_txt_goal61";
                case TaskType.remove_troll:
                    return "goal_txt_goal59";
                case TaskType.restore_castle:
                    return "goal_txt_goal58";
                case TaskType.build_humorist_house01:
                    return "goal_txt_goal62";
                case TaskType.build_humorist_house02:
                    return "goal_txt_goal63";
                case TaskType.build_humorist_house03:
                    return "goal_txt_goal64";
                case TaskType.kick_dragon:
                    return "goal_txt_goal65";

                case TaskType.build_griffin_nest:
                    return "goal_txt_goal66";

                // Unlisted tasks leave the switch and return an empty string.
                default:
                    break;
            }
            return String.Empty;
        }

        /// <summary>
        /// Casts the stored number to AchievementType and defers to the overload below.
        /// </summary>
        public static void GetTrophieStrings(int type, out string title, out string body)
        {
            GetTrophieStrings((AchievementType) type, out title, out body);
        }
        
        /// <summary>
        /// Fills both out strings with a name key and a description key that share the same number;
        /// for example, Expert40 gives achievements_4_name and achievements_4_description.
        /// </summary>
        public static void GetTrophieStrings(AchievementType type, out string title, out string body)
        {
            // Both outs start empty because C# requires out parameters to be assigned, and the
            // default case leaves them empty for unlisted types.
            title = string.Empty;
            body = string.Empty;

            switch (type)
            {
                case AchievementType.Expert5:
                    title = "achievements_1_name";
                    body = "achievements_1_description";
                    break;
                case AchievementType.Expert10:
                    title = "achievements_2_name";
                    body = "achievements_2_description";
                    break;
                case AchievementType.Expert20:
                    title = "achievements_3_name";
                    body = "achievements_3_description";
                    break;
                case AchievementType.Expert40:
                    title = "achievements_4_name";
                    body = "achievements_4_description";
                    break;
                case AchievementType.Expert60:
                    title = "achievements_5_name";
                    body = "achievements_5_description";
                    break;
                case AchievementType.Expert80:
                    title = "achievements_6_name";
                    body = "achievements_6_description";
                    break;
                case AchievementType.Expert100:
                    title = "achievements_7_name";
                    body = "achievements_7_description";
                    break;
                case AchievementType.Reenactor:
                    title = "achievements_8_name";
                    body = "achievements_8_description";
                    break;
                case AchievementType.Pilgrim:
                    title = "achievements_9_name";
                    body = "achievements_9_description";
                    break;
                case AchievementType.Accelerator:
                    title = "achievements_10_name";
                    body = "achievements_10_description";
                    break;
                case AchievementType.Protector:
                    title = "achievements_11_name";
                    body = "achievements_11_description";
                    break;
                case AchievementType.GriffinsFriend:
                    title = "achievements_12_name";
                    body = "achievements_12_description";
                    break;
                case AchievementType.Suppressor:
                    title = "achievements_13_name";
                    body = "achievements_13_description";
                    break;
                case AchievementType.WorthyRuler:
                    title = "achievements_14_name";
                    body = "achievements_14_description";
                    break;
                case AchievementType.Architect:
                    title = "achievements_15_name";
                    body = "achievements_15_description";
                    break;
                case AchievementType.KeyKeeper:
                    title = "achievements_16_name";
                    body = "achievements_16_description";
                    break;
                case AchievementType.Miner:
                    title = "achievements_17_name";
                    body = "achievements_17_description";
                    break;
                case AchievementType.Navigator:
                    title = "achievements_18_name";
                    body = "achievements_18_description";
                    break;
                case AchievementType.Rider:
                    title = "achievements_19_name";
                    body = "achievements_19_description";
                    break;
                case AchievementType.Leader:
                    title = "achievements_20_name";
                    body = "achievements_20_description";
                    break;
                case AchievementType.Wizard:
                    title = "achievements_21_name";
                    body = "achievements_21_description";
                    break;
                case AchievementType.Fighter:
                    title = "achievements_22_name";
                    body = "achievements_22_description";
                    break;
                case AchievementType.Hero:
                    title = "achievements_23_name";
                    body = "achievements_23_description";
                    break;

                default:
                    break;
            }
        }
    }
}
