/*
 * Kinds of action on a map object; Act_None, the zero value, means none is available.
 */
namespace TimeManagerEngine
{
    public enum ActionType
    {
        Act_None = 0,
        Act_Obj_Build,
        Act_Obj_Upgrade,
        Act_Obj_Work,
        Act_Obj_Demolish,
        Act_Obj_SpeedUpProduction,
        Act_Res_Take,
        Act_Res_Product,
        Act_Obst_Remove
    }
}
