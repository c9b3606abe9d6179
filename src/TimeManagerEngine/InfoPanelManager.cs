/*
 * Builds the info tooltip for a map object and places it on screen. ShowInfoPanel maps the
 * object's type, and for special objects their state, to one of four label choosers. Each chooser
 * passes localization keys to InfoPanel. InfoPanel hides the current panel and asks
 * GameLogicManager for the available action and its cost. It then works out a reward by object
 * category and picks a panel variant by how many resource kinds are needed. SetPosition then
 * clamps the shared container inside the view. The need and give buffers are reused on every call.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class InfoPanelManager : wqLocalSingletonBehaviour<InfoPanelManager>
    {
        //Panels
        public Transform panelsContainer;
        /// <summary>
        /// The variant index is the number of needed resource kinds minus one: panels[0] covers
        /// zero or one kind, panels[1] two kinds, and so on.
        /// </summary>
        public InfoPanel[] panels;

        /// <summary>
        /// Holds the panel last shown by InfoPanel. It is cleared by HideInfoPanel.
        /// </summary>
        private InfoPanel currShowedPanel;

        /// <summary>
        /// The action found for the current object. Obstacles made by another object switch it to
        /// Act_Res_Product.
        /// </summary>
        private ActionType objAction;
        Vector3 pos = Vector3.zero;
        /// <summary>
        /// The panel starts 100 world units above the object's position, before clamping.
        /// </summary>
        Vector3 panelOffset = new Vector3(0f, 100f, 0f);
        /// <summary>
        /// Loop fields reused by InfoPanel.
        /// </summary>
        int i, counter;

        /// <summary>
        /// Both buffers are cleared at the start of each InfoPanel call and are handed to the
        /// panel, which keeps and re-reads them when it refreshes.
        /// </summary>
        ResourcesAmount resNeed = new ResourcesAmount();
        ResourcesAmount resGive = new ResourcesAmount();

        /// <summary>
        /// SetPosition takes half of the y component as the half-height of the view and multiplies
        /// that by the camera aspect for the half-width.
        /// </summary>
        public Vector2 nativeResolution;

        /// <summary>
        /// Types not listed, and special objects already in their finished state, show nothing and
        /// leave any current panel as it is.
        /// </summary>
        public void ShowInfoPanel(BaseMapObject obj)
        {

            switch (obj.ObjectType)
            {
                //BuildingArea
                case ObjectType.Obj_BuildingPlace:
                    // Build spots show what can be built there, through InfoBuild.
                    InfoBuild(obj);
                    break;                
                    //Houses built lvl 1
                case ObjectType.Obj_House01:
                case ObjectType.Obj_WizardHouse01:
                case ObjectType.Obj_FiremanHouse01:
                case ObjectType.Obj_Mill01:
                case ObjectType.Obj_Sawmill01:
                case ObjectType.Obj_Quarry01:
                case ObjectType.Obj_Mine01:
                case ObjectType.Obj_HumoristHouse01:
                    // Level 1, 2 and 3 buildings all use the upgrade labels. InfoPanel tells the
                    // levels apart when it chooses the reward.
                    InfoUpgrade(obj);
                    break;
                  //Houses built lvl 2                  
                case ObjectType.Obj_House02:
                case ObjectType.Obj_WizardHouse02:
                case ObjectType.Obj_FiremanHouse02:
                case ObjectType.Obj_Mill02:
                case ObjectType.Obj_Sawmill02:
                case ObjectType.Obj_Quarry02:
                case ObjectType.Obj_Mine02:
                case ObjectType.Obj_HumoristHouse02:
                    InfoUpgrade(obj);
                    break;
                  //Houses built lvl 3
                case ObjectType.Obj_House03:
                case ObjectType.Obj_WizardHouse03:
                case ObjectType.Obj_FiremanHouse03:
                case ObjectType.Obj_Mill03:
                case ObjectType.Obj_Sawmill03:
                case ObjectType.Obj_Quarry03:
                case ObjectType.Obj_Mine03:
                case ObjectType.Obj_HumoristHouse03:
                    InfoUpgrade(obj);
                    break;
                    //Farm                   
                case ObjectType.Obj_Farm01:
                case ObjectType.Obj_Farm02:
                case ObjectType.Obj_Farm03:
                case ObjectType.Obj_Farm04:
                    // An intact farm shows what it produces, while a destroyed farm shows the
                    // build labels from InfoBuild's farm branch.
                    if (!(obj as Farm).isDestroyed)
                    {
                        InfoGiveResources(obj);
                    }
                    else
                    {
                        InfoBuild(obj);
                    }
                    break;
                /*  ---------------OBSTACLES
                 */
                case ObjectType.Obst_Stone01:
                case ObjectType.Obst_Stone02:
                case ObjectType.Obst_Stone03:
                case ObjectType.Obst_Wood01:
                case ObjectType.Obst_Wood02:
                case ObjectType.Obst_Wood03:
                    // Stone and wood obstacles get need and give labels.
                    InfoGiveResources(obj);
                    break;

                case ObjectType.Obst_Bridge01:
                case ObjectType.Obst_Bridge02:
                case ObjectType.Obst_Bridge03:
                case ObjectType.Obst_Bridge04:
                case ObjectType.Obst_Slepyhead:
                case ObjectType.Obst_Troll:
                    // These obstacles show only a need row, with an empty give label.
                    InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obst_Swamp01:
                case ObjectType.Obst_Swamp02:
                case ObjectType.Obst_Swamp03:
                case ObjectType.Obst_Pit01:
                case ObjectType.Obst_Pit02:
                case ObjectType.Obst_Pit03:
                case ObjectType.Obst_Waterlily:                    
                case ObjectType.Obst_Fern01:
                    // Waterlily and fern get their own title keys in InfoNotGiveResources.
                    InfoNotGiveResources(obj);
                    break;
                /******RESOURCES*****/
                case ObjectType.Res_Food:
                case ObjectType.Res_Wood:
                case ObjectType.Res_Stone:
                case ObjectType.Res_Gem:
                    // Resource objects show need and give like stone and wood obstacles.
                    InfoGiveResources(obj);
                    break;
                    /**Other Objects require action after upgrading**/
                    //DeadTree
                case ObjectType.Obj_DeadTree:
                    // Special objects like this one show a panel only while their flag is false;
                    // afterwards the case does nothing.
                    if (!(obj as DeadTree).isRestored)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //Castle
                case ObjectType.Obj_Castle:
                    if (!(obj as Castle).isRestore)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //GardenTree
                case ObjectType.Obj_GardenTree:
                    // The garden tree shows its panel in every state except tree.
                    if ((obj as GardenTree).state != GardenTree.State.tree)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //Stoneheadge
                case ObjectType.Obj_Stoneheadge:
                    if (!(obj as Stoneheadge).isRestore)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //WaterColumn
                case ObjectType.Obj_WaterColumn:
                    // The water column's test runs the other way: it shows a panel only while
                    // isDestroyed is true.
                    if ((obj as WaterColumn).isDestroyed)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //Magic tree                    
                case ObjectType.Obj_MagicTree:
                    if (!(obj as MagicTree).isRestore)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //Beehives   
                case ObjectType.Obj_Behives:
                    if (!(obj as Beehives).isRestore)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //FishNet   
                case ObjectType.Obj_FishNet:
                    if (!(obj as FishNet).isRestore)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //Tower    
                case ObjectType.Obj_Tower:
                    if (!(obj as Tower).isRestore)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //Portal
                case ObjectType.Obj_Portal:
                    // The portal shows its panel until it is activated.
                    if (!(obj as Portal).isActivated)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //Cableway
                case ObjectType.Obj_Cableway:
                    if (!(obj as Cableway).isRestore)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                    //Wharf
                case ObjectType.Obj_Wharf:
                    if (!(obj as Wharf).isRestore)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                //Altar
                case ObjectType.Obj_Altar:
                    if (!(obj as Altar).isRestored)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;
                //Statue
                case ObjectType.Obj_Statue:
                    if (!(obj as Statue).isRestore)
                    {
                        InfoNotGiveResources(obj);
                    }
                    break;

                default:                    
                    break;
            }
        }

        public void HideInfoPanel()
        {
            // Does nothing when no panel is shown.
            if (currShowedPanel != null)
            {
                currShowedPanel.Hide();
                currShowedPanel = null;
            }
        }
        #region Ctor methods
        /// <summary>
        /// Build spots map the type to be built onto their own title keys, and a type not listed
        /// here shows nothing. Farms use their info name. Any other type shows nothing.
        /// </summary>
        void InfoBuild(BaseMapObject obj)
        {

            if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
            {
                //Check What show  on board 
                switch ((obj as BuildingArea).objToBuild)
                {
                    //Show info panel:
                    case ObjectType.Obj_House01:
                        InfoPanel(obj, "game_hnt_build_area01", "game_hnt_build", "game_hnt_give");
                        break;
                    case ObjectType.Obj_WizardHouse01:
                        InfoPanel(obj, "game_hnt_build_area02", "game_hnt_build", "game_hnt_give");
                        break;
                    case ObjectType.Obj_FiremanHouse01:
                        InfoPanel(obj, "game_hnt_build_area03", "game_hnt_build", "game_hnt_give");
                        break;
                    case ObjectType.Obj_Mill01:
                        InfoPanel(obj, "game_hnt_build_area04", "game_hnt_build", "game_hnt_give");
                        break;
                    case ObjectType.Obj_Sawmill01:
                        InfoPanel(obj, "game_hnt_build_area05", "game_hnt_build", "game_hnt_give");
                        break;
                    case ObjectType.Obj_Quarry01:
                        InfoPanel(obj, "game_hnt_build_area06", "game_hnt_build", "game_hnt_give");
                        break;
                    case ObjectType.Obj_Mine01:
                        InfoPanel(obj, "game_hnt_build_area07", "game_hnt_build", "game_hnt_give");
                        break;
                    case ObjectType.Obj_HumoristHouse01:
                        InfoPanel(obj, "game_hnt_build_area09", "game_hnt_build", "game_hnt_give");
                        break;
                }
                // Returning here keeps build spots out of the farm check below.
                return;
            }
            //Have action With GOBACK
            if (obj.ObjectType == ObjectType.Obj_Farm01 || obj.ObjectType == ObjectType.Obj_Farm02 ||
                obj.ObjectType == ObjectType.Obj_Farm03 || obj.ObjectType == ObjectType.Obj_Farm04)
            {
                InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "game_hnt_give");
            }            
        }

        void InfoUpgrade(BaseMapObject obj)
        {
            InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_upgrade", "game_hnt_give");            
        }

        void InfoGiveResources(BaseMapObject obj)
        {
            InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", "game_hnt_give");
        }

        void InfoNotGiveResources(BaseMapObject obj)
        {
            // A waterlily with additionalInfo_1 equal to 1 gets a fixed title, and other
            // waterlilies use the generic name. A fern always gets its fixed title.
            if ((obj.IsWaterlily && obj.additionalInfo_1 == 1))
            {
                // The empty give label goes with the need-only panel.
                InfoPanel(obj, "game_hnt_obstacle06", "game_hnt_need", string.Empty);
            }
            else if (obj.IsFern)
            {
                InfoPanel(obj, "game_hnt_obstacle10", "game_hnt_need", string.Empty);
            }
            else
            {
                InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", string.Empty);
            }
        }

        /// <summary>
        /// Fills and shows the info panel for the object
        /// </summary>
        void InfoPanel(BaseMapObject obj, string titleLabel, string needlabel, string giveLabel)
        {
            // Hiding first removes the old panel's resource subscription before another panel is
            // filled.
            HideInfoPanel();
            Debug.Log(obj.IsObstacle + "  obj.IsObstacle");
            objAction = GameLogicManager.I.GetAvailableAction(obj, true);
            resNeed.Clear();
            resGive.Clear();

            // The need comes from the cost of the available action. Some branches below clear it
            // to show a reward without a requirement.
            resNeed.AddResources(GameLogicManager.I.GetResourcesAmountForAction(objAction, obj));

            //Set give resources
            if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
            {
                // Houses for regular, fireman and wizard units show their build reward, while
                // other buildings on a spot show their work reward.
                if ((obj as BuildingArea).objToBuild == ObjectType.Obj_House01 ||
                    (obj as BuildingArea).objToBuild == ObjectType.Obj_FiremanHouse01 ||
                    (obj as BuildingArea).objToBuild == ObjectType.Obj_WizardHouse01)
                {
                    resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Build));
                }
                else
                {
                    resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Work));
                }
            }            
            //Building houses 
            else if (obj.ObjectType == ObjectType.Obj_House01 || obj.ObjectType == ObjectType.Obj_House02 ||
                    obj.ObjectType == ObjectType.Obj_FiremanHouse01 || obj.ObjectType == ObjectType.Obj_FiremanHouse02 ||
                    obj.ObjectType == ObjectType.Obj_WizardHouse01 || obj.ObjectType == ObjectType.Obj_WizardHouse02)
            {
                //give upgrade reward
                if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
                {
                    // ObjectType + 1 relies on the next level following directly in the enum, so
                    // House01 + 1 is House02. If the level contains that building, the upgrade
                    // reward is shown with the cost; otherwise the cost is cleared and the
                    // building's own build reward is shown.
                    resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Build));
                }
                //give first build reward
                else
                {
                    // With the cost cleared, counter below ends at 1, so panels[0] is used and the
                    // need group is hidden.
                    resNeed.Clear();
                    resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
                }
            }
            else if (obj.ObjectType == ObjectType.Obj_House03 || obj.ObjectType == ObjectType.Obj_FiremanHouse03 ||
                     obj.ObjectType == ObjectType.Obj_WizardHouse03)
            {
                // Level 3 houses cannot be upgraded, so no cost is shown, only their build reward.
                resNeed.Clear();
                resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
            }
            else if (obj.ObjectType == ObjectType.Obj_Mill01 || obj.ObjectType == ObjectType.Obj_Mill02 ||
                     obj.ObjectType == ObjectType.Obj_Sawmill01 || obj.ObjectType == ObjectType.Obj_Sawmill02 ||
                     obj.ObjectType == ObjectType.Obj_Quarry01 || obj.ObjectType == ObjectType.Obj_Quarry02 ||
                     obj.ObjectType == ObjectType.Obj_Mine01 || obj.ObjectType == ObjectType.Obj_Mine02)
            {
                //Give upgrade reward
                if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
                {
                    // Production buildings follow the same upgrade rule as houses, using the work
                    // reward instead of the build reward.
                    resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Work));
                }
                //first work reward
                else
                {
                    resNeed.Clear();
                    resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
                }

            }
            //Upgrade reward
            else if (obj.ObjectType == ObjectType.Obj_Mill03 || obj.ObjectType == ObjectType.Obj_Sawmill03 ||
                obj.ObjectType == ObjectType.Obj_Quarry03 || obj.ObjectType == ObjectType.Obj_Mine03)
            {
                // Level 3 production buildings show only their work reward.
                resNeed.Clear();
                resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
            }
            //Show first reward
            else if (obj.ObjectType == ObjectType.Obj_Farm01 || obj.ObjectType == ObjectType.Obj_Farm02 ||
                              obj.ObjectType == ObjectType.Obj_Farm03 || obj.ObjectType == ObjectType.Obj_Farm04)
            {
                // Farms keep their cost and show their work reward.
                resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
            }
            else if ((obj as Obstacle) != null && (obj as Obstacle).creator != ObjectType.Undefined)
            {
                // Obstacles made by another object show rewards from their creator. Those made by
                // an altar use the altar reward for their own type, and all others use the
                // creator's production reward. resNeed was already filled from the earlier action.
                if ((obj as Obstacle).creator == ObjectType.Obj_Altar)
                {
                    resGive.AddResources(ObjectsDataManager.I.GetAltarReward(obj.ObjectType));
                }
                else
                {
                    objAction = ActionType.Act_Res_Product;
                    resGive.AddResources(ObjectsDataManager.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product));
                }
            }            
            else
            {
                // For all other objects the reward comes from the action found above.
                resGive.AddResources(GameLogicManager.I.GetReward(objAction, obj));
            }
     

            //Show panel out
            counter = 0;
            // Counts the resource kinds that have a positive cost. For food 2 and wood 3, counter
            // is 2 and panels[1] is used. With no cost, Mathf.Max raises counter to 1, so
            // panels[0] is used.
            for (i = (int)ResourceType.Res_Food; i < (int)ResourceType.Res_Count; i++)
            {
                if (resNeed[i] > 0)
                {
                    ++counter;
                }
            }
            counter = Mathf.Max(counter, 1);
            currShowedPanel = panels[counter - 1];

            // IsObstacle makes the panel multiply the give value by the required workers.
            panels[counter - 1].Show(titleLabel, needlabel, giveLabel, resNeed, resGive, obj.IsObstacle);
            // Positioning happens after Show, so the chosen panel's BaseSize is used.
            SetPosition(obj);
        }

        /// <summary>
        /// Set position of show panel on the screen 
        /// </summary>
        /// <param name="obj"></param>
        void SetPosition(BaseMapObject obj)
        {
            // Uses the object's position plus the offset, with z taken from the container so the
            // panels keep their depth.
            pos = obj.transform.position;
            pos += panelOffset;
            pos.z = panelsContainer.transform.position.z;

            /// Move panel to the center if it is not viewed on the screen because of open the map
            /// X - axis
            Debug.Log("Camera.main.aspect " + Camera.main.aspect);
            // The bounds are centred on world zero, not on the camera. Example: nativeResolution.y
            // 768 and aspect 4/3 give a half-width of 512. With BaseSize.x 200 and pos.x -480, the
            // left edge is -580, which is below -512, so pos.x becomes -412.
            if (pos.x - currShowedPanel.BaseSize.x / 2 < (-nativeResolution.y / 2) * Camera.main.aspect)
            {
                pos.x = (-nativeResolution.y / 2) * Camera.main.aspect + currShowedPanel.BaseSize.x / 2;
            }
            // The right clamp runs second, so it wins when a panel is wider than the view.
            if (pos.x + currShowedPanel.BaseSize.x / 2 > (nativeResolution.y / 2) * Camera.main.aspect)
            {
                pos.x = (nativeResolution.y / 2) * Camera.main.aspect - currShowedPanel.BaseSize.x / 2;
            }
            //Y - axis
            if (pos.y - currShowedPanel.BaseSize.y / 2 < -nativeResolution.y / 2)
            {
                // Keeps the bottom edge inside the view, using a half-height of nativeResolution.y
                // / 2.
                pos.y = -nativeResolution.y / 2 + currShowedPanel.BaseSize.y / 2;
            }
            if (pos.y + currShowedPanel.BaseSize.y / 2 > nativeResolution.y / 2)
            {
                // Keeps the top edge inside the view. This runs last, so the top wins for panels
                // taller than the view.
                pos.y = nativeResolution.y / 2 - currShowedPanel.BaseSize.y / 2;
            }

            // The shared container is moved rather than the panel itself, which carries every
            // panel variant with it.
            panelsContainer.transform.position = pos;
        }
        #endregion CTOR methods

    }
}
