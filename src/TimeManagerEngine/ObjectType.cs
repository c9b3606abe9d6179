/*
 * Kinds of map objects. The numbers are stored in level files (objects, enemies), so they must not
 * change. Each numbered group is consecutive, because the code reaches the next level of a building
 * as "type + 1" and by name (XxxNN). Only the four resources start with "Res_".
 */
namespace TimeManagerEngine
{
    public enum ObjectType
    {
        Undefined = 0,
        Obj_None = Undefined,

        Obj_BuildingPlace = 1,
        Obj_Hall = 2,

        Obj_House01 = 3,
        Obj_House02 = 4,
        Obj_House03 = 5,
        Obj_WizardHouse01 = 6,
        Obj_WizardHouse02 = 7,
        Obj_WizardHouse03 = 8,
        Obj_FiremanHouse01 = 9,
        Obj_FiremanHouse02 = 10,
        Obj_FiremanHouse03 = 11,
        Obj_HumoristHouse01 = 12,
        Obj_HumoristHouse02 = 13,
        Obj_HumoristHouse03 = 14,
        Obj_Mill01 = 15,
        Obj_Mill02 = 16,
        Obj_Mill03 = 17,
        Obj_Sawmill01 = 18,
        Obj_Sawmill02 = 19,
        Obj_Sawmill03 = 20,
        Obj_Quarry01 = 21,
        Obj_Quarry02 = 22,
        Obj_Quarry03 = 23,
        Obj_Mine01 = 24,
        Obj_Mine02 = 25,
        Obj_Mine03 = 26,
        Obj_Farm01 = 27,
        Obj_Farm02 = 28,
        Obj_Farm03 = 29,
        Obj_Farm04 = 30,

        Obj_DeadTree = 31,
        Obj_GardenTree = 32,
        Obj_Stoneheadge = 33,
        Obj_WaterColumn = 34,
        Obj_MagicTree = 35,
        Obj_Behives = 36,
        Obj_FishNet = 37,
        Obj_Tower = 38,
        Obj_Wharf = 39,
        Obj_Portal = 40,
        Obj_Altar = 41,
        Obj_Statue = 42,
        Obj_Cableway = 43,
        Obj_Castle = 44,
        NewBuilding = 45,

        Obst_Waterlily = 46,
        Obst_Bees = 47,
        Obst_Stone01 = 48,
        Obst_Stone02 = 49,
        Obst_Stone03 = 50,
        Obst_Wood01 = 51,
        Obst_Wood02 = 52,
        Obst_Wood03 = 53,
        Obst_Swamp01 = 54,
        Obst_Swamp02 = 55,
        Obst_Swamp03 = 56,
        Obst_Pit01 = 57,
        Obst_Pit02 = 58,
        Obst_Pit03 = 59,
        Obst_Bridge01 = 60,
        Obst_Bridge02 = 61,
        Obst_Bridge03 = 62,
        Obst_Bridge04 = 63,
        Obst_Fern01 = 64,
        Obst_Troll = 65,
        Obst_Slepyhead = 66,

        Res_Food = 67,
        Res_Wood = 68,
        Res_Stone = 69,
        Res_Gem = 70,

        kObject_Enemy_Gremlin = 71,
        kObject_Enemy_Chest = 72
    }
}
