/*
 * Farm state is two flags plus the product from ProductionBuilding. Plant sets isWorked, the base
 * class produces while ShouldProduce holds, and the end of the item's flight clears isWorked and
 * sets productionCompleted.
 */
namespace TimeManagerEngine
{
    // A farm: a destroyed one is built again; a worked one grows food, which then waits beside it
    // to be taken.
    public class Farm : ProductionBuilding
    {
        public bool isDestroyed;
        public bool productionCompleted;

        private bool isWorked;

        public bool IsGrowing
        {
            // While this is true, GetAvailableAction offers nothing on the farm until its food is
            // taken.
            get { return isWorked || product != null; }
        }

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            // An additionalInfo_1 of 1 makes the farm start destroyed; any other value leaves it
            // whole.
            isDestroyed = additionalInfo_1 == 1;
            ShowState();
        }

        public void Restore()
        {
            isDestroyed = false;
            ShowState();
        }

        public void Plant()
        {
            isWorked = true;
            productionCompleted = false;
        }

        protected override bool ShouldProduce()
        {
            // Production needs the farm to be planted as well as the base class's own condition.
            return isWorked && base.ShouldProduce();
        }

        protected override void OnItemFlyFinish(ObjectType type)
        {
            base.OnItemFlyFinish(type);
            isWorked = false;
            productionCompleted = true;
        }

        private void ShowState()
        {
            if (spriteObject != null)
            {
                spriteObject.SetSprite(objectsAtlas, "farm" + (isDestroyed ? "_destroyed" : string.Empty));
            }
        }
    }
}
