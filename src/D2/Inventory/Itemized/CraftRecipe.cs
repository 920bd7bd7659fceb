namespace D2.Inventory.Itemized
{
    /// <summary>
    /// A craft recipe item that carries a quality level, passed on to the item it crafts.
    /// </summary>
    public class CraftRecipe : Recipe, ConditionedItem
    {
        private int qualityLevel;
        
        public CraftRecipe(Blueprinting.Blueprint blueprint) : base(blueprint)
        {
            // The quality is rolled only if the crafted blueprint (the result) is Conditioned.
            // Integer(maxQuality) is used as the range for the level.
            var result = ((Blueprinting.CraftRecipe)blueprint).result;
            if (result is Blueprinting.Conditioned)
                qualityLevel = Lornedor.Randomize.Integer (((Blueprinting.Conditioned)result).maxQuality);
        }

        public Item CraftItem()
        {
            if (blueprint == null) return null;

            var r = (Blueprinting.CraftRecipe)blueprint;

            var i = r.result.CreateItem();
            // Only items that can hold a quality get the recipe's quality level.
            if (i is ConditionedItem)
                ((ConditionedItem)i).quality = qualityLevel;

            return i;
        }

        public int quality
        {
            get { return qualityLevel; }
            set
            {
                if (qualityLevel == value) return;
                qualityLevel = value;
            }
        }
    }
}
