/*
 * Indexes into ResourcesAmount: the four goods, then the four kinds of workers.
 */
namespace TimeManagerEngine
{
    public enum ResourceType
    {
        Res_Food = 0,
        Res_Wood = 1,
        Res_Stone = 2,
        Res_Gem = 3,
        Res_Worker = 4,
        Res_Fireman = 5,
        Res_Wizard = 6,
        Res_Humorist = 7,
        Res_Count = 8
    }
}
