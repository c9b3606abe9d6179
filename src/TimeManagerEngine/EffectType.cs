/*
 * The number is the index into EffectManager's prefab list, in the order EffectManager.Start fills it.
 */
namespace TimeManagerEngine
{
    public enum EffectType
    {
        kEffect_LevelFinish = 0,
        kEffect_FallDownResource = 7,
        kEffect_FlyUpResurces = 8,
        kEffect_ResourceGroup = 9,
        kEffect_ItemFly = 11,
        kEffect_Seed = 12,
        kEffect_BoostAvailable = 14,
        kEffect_Butterflies = 15
    }
}
