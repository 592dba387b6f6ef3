/*
 * Defines the name strings that data modules return from OnGetModuleName; for example,
 * ChatDataModule returns the ChatDataModule entry. Fields are static and settable, so every lookup
 * reads their current values.
 */
using UnityEngine;

public class DataModuleName {

    public static string AccountDataModule = "AccountDataModule";
    public static string HallDataModule = "HallDataModule";
    public static string GameDataModule = "GameDataModule";
    public static string RecommendDataModule = "RecommendDataModule";
    public static string ChatDataModule = "ChatDataModule";
    public static string ShopDataModule = "ShopDataModule";
    public static string GameTemplateDownloadDataModule = "GameTemplateDownloadDataModule";
    public static string SchemeDataModule = "SchemeDataModule";
    public static string SettlementDataModule = "SettlementDataModule";

    public DataModuleName()
    {
    }
};
