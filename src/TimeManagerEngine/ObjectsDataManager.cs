/*
 * Neither dictionary is filled until the first lookup through Costs or Gives; if a row name
 * appears twice, the later row wins. Each public getter builds a row name from enum names, fetches
 * the row, and turns it into a ResourcesAmount or a time. A missing row gives zeros.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine
{
    // What actions cost and give, and how long production takes: one table,
    // StreamingAssets/Config/objects_data.txt, read with ConfigParser. A row's name is
    // "<ObjectType>.<ActionType>", "<ObjectType>.Production" for a production time, or
    // "Obj_Altar.<resource>" for what the altar's resources give. A house gives its unit too.
    public class ObjectsDataManager : wqLocalSingletonBehaviour<ObjectsDataManager>
    {
        private Dictionary<string, ODActionResources> costs;
        private Dictionary<string, ODActionResources> gives;

        private void Load()
        {
            costs = new Dictionary<string, ODActionResources>();
            gives = new Dictionary<string, ODActionResources>();
            string path = Path.Combine(Application.streamingAssetsPath, "Config/objects_data.txt");
            // Carriage returns are stripped before parsing, so CRLF and LF files read the same. A
            // missing file makes File.ReadAllText throw.
            ConfigData data = ConfigParser.GetConfigData(File.ReadAllText(path).Replace("\r", string.Empty));
            foreach (ODActionResources row in data.costs.actions_resources)
            {
                costs[row.name] = row;
            }
            foreach (ODActionResources row in data.gives.actions_resources)
            {
                gives[row.name] = row;
            }
        }

        /// <summary>
        /// Returns an all-zero amount for a null row rather than null, so callers need no null
        /// check.
        /// </summary>
        private static ResourcesAmount ToAmount(ODActionResources row)
        {
            ResourcesAmount amount = new ResourcesAmount();
            if (row == null)
            {
                return amount;
            }
            amount.food = row.food;
            amount.wood = row.wood;
            amount.stone = row.stone;
            amount.gem = row.gem;
            amount.worker = row.worker;
            amount.fireman = row.fireman;
            amount.wizard = row.wizard;
            amount.humorist = row.humorist;
            return amount;
        }

        public ResourcesAmount GetCost(ObjectType type, ActionType action)
        {
            // The key comes from the enum names, for example "Obj_Mill01." followed by the
            // action's name. Renaming an enum member breaks its lookup.
            return ToAmount(Costs(type + "." + action));
        }

        public float GetActionTime(ObjectType type, ActionType action)
        {
            ODActionResources row = Costs(type + "." + action);
            return row != null ? row.time : 0;
        }

        public ResourcesAmount GetReward(ObjectType type, ActionType action)
        {
            ResourcesAmount reward = ToAmount(Gives(type + "." + action));
            // For a build, each kind of house adds one unit of its kind to the table's values; a
            // row with 0 workers for a house build gives worker 1. The checks are separate, so a
            // type that passes several of them adds to each.
            if (action == ActionType.Act_Obj_Build)
            {
                if (GameConsts.IsHouse(type)) reward.worker++;
                if (GameConsts.IsFiremanHouse(type)) reward.fireman++;
                if (GameConsts.IsWizardHouse(type)) reward.wizard++;
                if (GameConsts.IsHumoristHouse(type)) reward.humorist++;
            }
            return reward;
        }

        public ResourcesAmount GetAltarReward(ObjectType type)
        {
            // Here the key uses the resource's type name, for example "Obj_Altar.Res_Food".
            return ToAmount(Gives("Obj_Altar." + type));
        }

        public int GetProductionTime(ObjectType type)
        {
            // Production times sit in the costs table, under the ".Production" suffix.
            ODActionResources row = Costs(type + ".Production");
            return row != null ? row.time : 0;
        }

        private ODActionResources Costs(string name)
        {
            if (costs == null) Load();
            ODActionResources row;
            costs.TryGetValue(name, out row);
            return row;
        }

        private ODActionResources Gives(string name)
        {
            if (gives == null) Load();
            ODActionResources row;
            gives.TryGetValue(name, out row);
            return row;
        }
    }
}
