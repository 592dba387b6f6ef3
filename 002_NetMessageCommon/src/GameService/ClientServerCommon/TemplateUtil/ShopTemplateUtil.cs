/*
 * Finds the shop shelf that sells a fragment of a given card within one shop type.
 */
using LocalModels.Bean;
using LocalModels;
using NetMessageCommon;

namespace GameService.ClientServerCommon.TemplateUtil
{
    public class ShopTemplateUtil
    {
        public static Shop_Shelf FindShopShelfIdByCardTemplateId(ShopType shopType, int cardTemplateId)
        {
            // ShopType is stored as an int on each package and cast here for the comparison.
            var salePackageTemplates = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetAllElements().FindAll(p=>(ShopType)p.ShopType == shopType);
            foreach (Shop_SalePackage shopPackageTemplate in salePackageTemplates)
            {
                foreach (int itemTemplateId in shopPackageTemplate.ItemId)
                {
                    Item_Item itemTemplate = LocalModelManager.Instance.GetItem_ItemModelInstance().GetElementById(itemTemplateId);
                    // A fragment item points at its card through EffectParams[0]; the first
                    // package in table order holding a matching fragment wins.
                    if (itemTemplate.ItemType == (int)ItemType.FragmentType && itemTemplate.EffectParams[0] == cardTemplateId)
                    {
                        // Returns the first shelf carrying that package, or null if none does,
                        // without trying later packages.
                        Shop_Shelf shelfTemplate = LocalModelManager.Instance.GetShop_ShelfModelInstance().GetAllElements().Find(p => p.SalePackageId == shopPackageTemplate.Id);
                        return shelfTemplate;
                    }
                }
            }
            return null;
        }

        
    }
}
