/*
 * The game's data tables. Each Get<Table>ModelInstance makes its table on first use; the table
 * then reads datas/<its file name>.txt through GameTemplateDownloadDataModule.LoadLocalFile (the
 * downloaded copy first, then the one in Resources). reset empties every table made so far, so its
 * next use reads the files again, as after new data was downloaded.
 */
namespace LocalModels
{
    /// <summary>
    /// One table object per data table, reached through Singleton&lt;LocalModelManager&gt;. Each
    /// field below starts null. Its Get...ModelInstance call creates the object on first use and
    /// returns that same object on every later call. Creating the object reads nothing:
    /// LocalModelBase.Load reads the data file on the first GetAllElements or GetElementById. The
    /// cost of the file read therefore falls on the first lookup, not on the getter.
    /// </summary>
    public class LocalModelManager : Singleton<LocalModelManager>
    {
        /// <summary>
        /// Each field is assigned only by its own getter and read by reset. A null field means the
        /// table was never asked for in this run, and reset skips it. Adding a table takes three
        /// matching edits: a field here, a getter of the same pattern, and a null-checked branch in
        /// reset. Without the reset branch, that table keeps its old rows after new data arrives.
        /// </summary>
        private Model.LocalModelBase<Bean.CardSlot_CardSlot> m_cardSlot_CardSlotModel;
        private Model.LocalModelBase<Bean.Card_Camp> m_card_CampModel;
        private Model.LocalModelBase<Bean.Card_Card> m_card_CardModel;
        private Model.LocalModelBase<Bean.Card_Class> m_card_ClassModel;
        /// <summary>
        /// Four fields hold named model types instead of LocalModelBase&lt;T&gt;: this one, the
        /// string table, missions and ranking scores. The getter has to create and return the same
        /// type as its field, and reset calls that type's own reset.
        /// </summary>
        private Bean.Competition_DistributionBonusOfFixedModel m_competition_DistributionBonusOfFixedModel;
        private Model.LocalModelBase<Bean.DebugDealer_DebugDealer> m_debugDealer_DebugDealerModel;
        private Model.LocalModelBase<Bean.Drop_Pool> m_drop_PoolModel;
        private Model.LocalModelBase<Bean.Drop_Unit> m_drop_UnitModel;
        private Model.LocalModelBase<Bean.Fan_Fan> m_fan_FanModel;
        private Model.LocalModelBase<Bean.GameConfig_GameConfig> m_gameConfig_GameConfigModel;
        private Model.LocalModelBase<Bean.GuideDealer_GuideDealer> m_guideDealer_GuideDealerModel;
        private Model.LocalModelBase<Bean.Guide_Guide> m_guide_GuideModel;
        private Model.LocalModelBase<Bean.HallRoomConfig_HallRoomConfig> m_hallRoomConfig_HallRoomConfigModel;
        private Model.LocalModelBase<Bean.Item_Item> m_item_ItemModel;
        private Model.LocalString_ChineseSimpleModel m_localString_ChineseSimpleModel;
        private Bean.Mission_MissionModel m_mission_MissionModel;
        private Model.LocalModelBase<Bean.PassiveSkill_PassiveSkill> m_passiveSkill_PassiveSkillModel;
        private Model.LocalModelBase<Bean.ProductPrice_ProductPrice> m_productPrice_ProductPriceModel;
        private Model.LocalModelBase<Bean.RandomName_Family> m_randomName_FamilyModel;
        private Model.LocalModelBase<Bean.RandomName_First> m_randomName_FirstModel;
        private Bean.Ranking_ScoreModel m_ranking_ScoreModel;
        private Model.LocalModelBase<Bean.Scheme_Scheme> m_scheme_SchemeModel;
        private Model.LocalModelBase<Bean.Shop_Promotion> m_shop_PromotionModel;
        private Model.LocalModelBase<Bean.Shop_SalePackage> m_shop_SalePackageModel;
        private Model.LocalModelBase<Bean.Shop_Shelf> m_shop_ShelfModel;
        private Model.LocalModelBase<Bean.Shop_Shop> m_shop_ShopModel;
        private Model.LocalModelBase<Bean.Strategy_Strategy> m_strategy_StrategyModel;
        private Model.LocalModelBase<Bean.Trigger_Trigger> m_trigger_TriggerModel;

        /// <summary>
        /// Every getter below follows the same pattern: test for null, create, return. Nothing else
        /// assigns the field, and reset clears rows inside the object without replacing it. So the
        /// object returned here stays the same for the life of the manager, and callers may keep
        /// the reference.
        /// </summary>
        public Model.LocalModelBase<Bean.CardSlot_CardSlot> GetCardSlot_CardSlotModelInstance()
        {
            if (m_cardSlot_CardSlotModel == null)
            {
                m_cardSlot_CardSlotModel = new Model.LocalModelBase<Bean.CardSlot_CardSlot>();
            }
            return m_cardSlot_CardSlotModel;
        }

        /// <summary>
        /// For a table keyed by an int, the id map stores whatever boxed value the row's Id
        /// property returns. GetElementById(int) matches only when that property is really an int:
        /// a long or short Id boxed as object never equals a boxed int, and the lookup returns
        /// null.
        /// </summary>
        public Model.LocalModelBase<Bean.Card_Camp> GetCard_CampModelInstance()
        {
            if (m_card_CampModel == null)
            {
                m_card_CampModel = new Model.LocalModelBase<Bean.Card_Camp>();
            }
            return m_card_CampModel;
        }

        public Model.LocalModelBase<Bean.Card_Card> GetCard_CardModelInstance()
        {
            if (m_card_CardModel == null)
            {
                m_card_CardModel = new Model.LocalModelBase<Bean.Card_Card>();
            }
            return m_card_CardModel;
        }

        public Model.LocalModelBase<Bean.Card_Class> GetCard_ClassModelInstance()
        {
            if (m_card_ClassModel == null)
            {
                m_card_ClassModel = new Model.LocalModelBase<Bean.Card_Class>();
            }
            return m_card_ClassModel;
        }

        public Bean.Competition_DistributionBonusOfFixedModel GetCompetition_DistributionBonusOfFixedModelInstance()
        {
            if (m_competition_DistributionBonusOfFixedModel == null)
            {
                m_competition_DistributionBonusOfFixedModel = new Bean.Competition_DistributionBonusOfFixedModel();
            }
            return m_competition_DistributionBonusOfFixedModel;
        }

        public Model.LocalModelBase<Bean.DebugDealer_DebugDealer> GetDebugDealer_DebugDealerModelInstance()
        {
            if (m_debugDealer_DebugDealerModel == null)
            {
                m_debugDealer_DebugDealerModel = new Model.LocalModelBase<Bean.DebugDealer_DebugDealer>();
            }
            return m_debugDealer_DebugDealerModel;
        }

        public Model.LocalModelBase<Bean.Drop_Pool> GetDrop_PoolModelInstance()
        {
            if (m_drop_PoolModel == null)
            {
                m_drop_PoolModel = new Model.LocalModelBase<Bean.Drop_Pool>();
            }
            return m_drop_PoolModel;
        }

        public Model.LocalModelBase<Bean.Drop_Unit> GetDrop_UnitModelInstance()
        {
            if (m_drop_UnitModel == null)
            {
                m_drop_UnitModel = new Model.LocalModelBase<Bean.Drop_Unit>();
            }
            return m_drop_UnitModel;
        }

        public Model.LocalModelBase<Bean.Fan_Fan> GetFan_FanModelInstance()
        {
            if (m_fan_FanModel == null)
            {
                m_fan_FanModel = new Model.LocalModelBase<Bean.Fan_Fan>();
            }
            return m_fan_FanModel;
        }

        public Model.LocalModelBase<Bean.GameConfig_GameConfig> GetGameConfig_GameConfigModelInstance()
        {
            if (m_gameConfig_GameConfigModel == null)
            {
                m_gameConfig_GameConfigModel = new Model.LocalModelBase<Bean.GameConfig_GameConfig>();
            }
            return m_gameConfig_GameConfigModel;
        }

        public Model.LocalModelBase<Bean.GuideDealer_GuideDealer> GetGuideDealer_GuideDealerModelInstance()
        {
            if (m_guideDealer_GuideDealerModel == null)
            {
                m_guideDealer_GuideDealerModel = new Model.LocalModelBase<Bean.GuideDealer_GuideDealer>();
            }
            return m_guideDealer_GuideDealerModel;
        }

        public Model.LocalModelBase<Bean.Guide_Guide> GetGuide_GuideModelInstance()
        {
            if (m_guide_GuideModel == null)
            {
                m_guide_GuideModel = new Model.LocalModelBase<Bean.Guide_Guide>();
            }
            return m_guide_GuideModel;
        }

        public Model.LocalModelBase<Bean.HallRoomConfig_HallRoomConfig> GetHallRoomConfig_HallRoomConfigModelInstance()
        {
            if (m_hallRoomConfig_HallRoomConfigModel == null)
            {
                m_hallRoomConfig_HallRoomConfigModel = new Model.LocalModelBase<Bean.HallRoomConfig_HallRoomConfig>();
            }
            return m_hallRoomConfig_HallRoomConfigModel;
        }

        public Model.LocalModelBase<Bean.Item_Item> GetItem_ItemModelInstance()
        {
            if (m_item_ItemModel == null)
            {
                m_item_ItemModel = new Model.LocalModelBase<Bean.Item_Item>();
            }
            return m_item_ItemModel;
        }

        /// <summary>
        /// Rows of this table are keyed by a string Id, so look them up with
        /// GetElementById(string). The id map is a Dictionary&lt;object, T&gt;, and a boxed int
        /// never equals a string. GetElementById(5) therefore finds nothing, even when a row's Id
        /// is "5".
        /// </summary>
        public Model.LocalString_ChineseSimpleModel GetLocalString_ChineseSimpleModelInstance()
        {
            if (m_localString_ChineseSimpleModel == null)
            {
                m_localString_ChineseSimpleModel = new Model.LocalString_ChineseSimpleModel();
            }
            return m_localString_ChineseSimpleModel;
        }

        public Bean.Mission_MissionModel GetMission_MissionModelInstance()
        {
            if (m_mission_MissionModel == null)
            {
                m_mission_MissionModel = new Bean.Mission_MissionModel();
            }
            return m_mission_MissionModel;
        }

        public Model.LocalModelBase<Bean.PassiveSkill_PassiveSkill> GetPassiveSkill_PassiveSkillModelInstance()
        {
            if (m_passiveSkill_PassiveSkillModel == null)
            {
                m_passiveSkill_PassiveSkillModel = new Model.LocalModelBase<Bean.PassiveSkill_PassiveSkill>();
            }
            return m_passiveSkill_PassiveSkillModel;
        }

        public Model.LocalModelBase<Bean.ProductPrice_ProductPrice> GetProductPrice_ProductPriceModelInstance()
        {
            if (m_productPrice_ProductPriceModel == null)
            {
                m_productPrice_ProductPriceModel = new Model.LocalModelBase<Bean.ProductPrice_ProductPrice>();
            }
            return m_productPrice_ProductPriceModel;
        }

        public Model.LocalModelBase<Bean.RandomName_Family> GetRandomName_FamilyModelInstance()
        {
            if (m_randomName_FamilyModel == null)
            {
                m_randomName_FamilyModel = new Model.LocalModelBase<Bean.RandomName_Family>();
            }
            return m_randomName_FamilyModel;
        }

        public Model.LocalModelBase<Bean.RandomName_First> GetRandomName_FirstModelInstance()
        {
            if (m_randomName_FirstModel == null)
            {
                m_randomName_FirstModel = new Model.LocalModelBase<Bean.RandomName_First>();
            }
            return m_randomName_FirstModel;
        }

        /// <summary>
        /// Ranking_ScoreModel declares no members of its own. This table loads, looks up and resets
        /// exactly as a plain LocalModelBase&lt;Ranking_Score&gt; would; the named type changes
        /// only the declared field and return type.
        /// </summary>
        public Bean.Ranking_ScoreModel GetRanking_ScoreModelInstance()
        {
            if (m_ranking_ScoreModel == null)
            {
                m_ranking_ScoreModel = new Bean.Ranking_ScoreModel();
            }
            return m_ranking_ScoreModel;
        }

        public Model.LocalModelBase<Bean.Scheme_Scheme> GetScheme_SchemeModelInstance()
        {
            if (m_scheme_SchemeModel == null)
            {
                m_scheme_SchemeModel = new Model.LocalModelBase<Bean.Scheme_Scheme>();
            }
            return m_scheme_SchemeModel;
        }

        public Model.LocalModelBase<Bean.Shop_Promotion> GetShop_PromotionModelInstance()
        {
            if (m_shop_PromotionModel == null)
            {
                m_shop_PromotionModel = new Model.LocalModelBase<Bean.Shop_Promotion>();
            }
            return m_shop_PromotionModel;
        }

        public Model.LocalModelBase<Bean.Shop_SalePackage> GetShop_SalePackageModelInstance()
        {
            if (m_shop_SalePackageModel == null)
            {
                m_shop_SalePackageModel = new Model.LocalModelBase<Bean.Shop_SalePackage>();
            }
            return m_shop_SalePackageModel;
        }

        public Model.LocalModelBase<Bean.Shop_Shelf> GetShop_ShelfModelInstance()
        {
            if (m_shop_ShelfModel == null)
            {
                m_shop_ShelfModel = new Model.LocalModelBase<Bean.Shop_Shelf>();
            }
            return m_shop_ShelfModel;
        }

        public Model.LocalModelBase<Bean.Shop_Shop> GetShop_ShopModelInstance()
        {
            if (m_shop_ShopModel == null)
            {
                m_shop_ShopModel = new Model.LocalModelBase<Bean.Shop_Shop>();
            }
            return m_shop_ShopModel;
        }

        public Model.LocalModelBase<Bean.Strategy_Strategy> GetStrategy_StrategyModelInstance()
        {
            if (m_strategy_StrategyModel == null)
            {
                m_strategy_StrategyModel = new Model.LocalModelBase<Bean.Strategy_Strategy>();
            }
            return m_strategy_StrategyModel;
        }

        public Model.LocalModelBase<Bean.Trigger_Trigger> GetTrigger_TriggerModelInstance()
        {
            if (m_trigger_TriggerModel == null)
            {
                m_trigger_TriggerModel = new Model.LocalModelBase<Bean.Trigger_Trigger>();
            }
            return m_trigger_TriggerModel;
        }

        /// <summary>
        /// Clears the rows of every table created so far without replacing the objects. References
        /// callers got from the getters stay valid and read the files again on their next lookup.
        /// Tables never fetched are still null and are skipped; they read the current files anyway
        /// when first asked for. Each branch calls reset only on its own table object.
        /// </summary>
        public void reset()
        {
            // For a LocalModelBase table, reset sets only the row list to null. Load tests that
            // list, so the next GetAllElements or GetElementById rebuilds both the list and the id
            // map from the file.
            if (m_cardSlot_CardSlotModel != null)
            {
                m_cardSlot_CardSlotModel.reset();
            }
            if (m_card_CampModel != null)
            {
                m_card_CampModel.reset();
            }
            if (m_card_CardModel != null)
            {
                m_card_CardModel.reset();
            }
            if (m_card_ClassModel != null)
            {
                m_card_ClassModel.reset();
            }
            if (m_competition_DistributionBonusOfFixedModel != null)
            {
                m_competition_DistributionBonusOfFixedModel.reset();
            }
            if (m_debugDealer_DebugDealerModel != null)
            {
                m_debugDealer_DebugDealerModel.reset();
            }
            if (m_drop_PoolModel != null)
            {
                m_drop_PoolModel.reset();
            }
            if (m_drop_UnitModel != null)
            {
                m_drop_UnitModel.reset();
            }
            if (m_fan_FanModel != null)
            {
                m_fan_FanModel.reset();
            }
            if (m_gameConfig_GameConfigModel != null)
            {
                m_gameConfig_GameConfigModel.reset();
            }
            if (m_guideDealer_GuideDealerModel != null)
            {
                m_guideDealer_GuideDealerModel.reset();
            }
            if (m_guide_GuideModel != null)
            {
                m_guide_GuideModel.reset();
            }
            if (m_hallRoomConfig_HallRoomConfigModel != null)
            {
                m_hallRoomConfig_HallRoomConfigModel.reset();
            }
            if (m_item_ItemModel != null)
            {
                m_item_ItemModel.reset();
            }
            // The string table is cleared too. Text looked up after reset then comes from the
            // string data file as it stands at that time.
            if (m_localString_ChineseSimpleModel != null)
            {
                m_localString_ChineseSimpleModel.reset();
            }
            if (m_mission_MissionModel != null)
            {
                m_mission_MissionModel.reset();
            }
            if (m_passiveSkill_PassiveSkillModel != null)
            {
                m_passiveSkill_PassiveSkillModel.reset();
            }
            if (m_productPrice_ProductPriceModel != null)
            {
                m_productPrice_ProductPriceModel.reset();
            }
            if (m_randomName_FamilyModel != null)
            {
                m_randomName_FamilyModel.reset();
            }
            if (m_randomName_FirstModel != null)
            {
                m_randomName_FirstModel.reset();
            }
            if (m_ranking_ScoreModel != null)
            {
                m_ranking_ScoreModel.reset();
            }
            if (m_scheme_SchemeModel != null)
            {
                m_scheme_SchemeModel.reset();
            }
            if (m_shop_PromotionModel != null)
            {
                m_shop_PromotionModel.reset();
            }
            if (m_shop_SalePackageModel != null)
            {
                m_shop_SalePackageModel.reset();
            }
            if (m_shop_ShelfModel != null)
            {
                m_shop_ShelfModel.reset();
            }
            if (m_shop_ShopModel != null)
            {
                m_shop_ShopModel.reset();
            }
            if (m_strategy_StrategyModel != null)
            {
                m_strategy_StrategyModel.reset();
            }
            if (m_trigger_TriggerModel != null)
            {
                m_trigger_TriggerModel.reset();
            }
        }

        /// <summary>
        /// Reads the raw bytes of one data file for LocalModelBase.Load. Load passes the row type's
        /// GetFilename(), then decodes the result as UTF-8 and strips a leading byte order mark.
        /// Nothing is cached here: each call goes back to the data module for the file.
        /// </summary>
        public static byte[] LoadDataFile(string fileName)
        {
            // The module is looked up on every call rather than stored. A module registered after
            // an earlier load is therefore used from then on.
            GameTemplateDownloadDataModule gameTemplateDownloadDataModule = Singleton<DataModuleManager>.getSingleton()
                .getDataModule<GameTemplateDownloadDataModule>(DataModuleName.GameTemplateDownloadDataModule);
            // 没有注册数据模块时(如服务器端), 只从Resources加载
            if (gameTemplateDownloadDataModule == null)
            {
                // A module made here is not registered anywhere. A new one is built for each file
                // read while no module is registered.
                gameTemplateDownloadDataModule = new GameTemplateDownloadDataModule();
            }
            // The extension is added here, so GetFilename must give the name without it. A name
            // "Shop_Shop" is read as "Shop_Shop.txt", while "Shop_Shop.txt" would be looked up as
            // "Shop_Shop.txt.txt".
            return gameTemplateDownloadDataModule.LoadLocalFile(fileName + ".txt");
        }
    }
}
