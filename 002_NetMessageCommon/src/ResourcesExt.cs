/*
 * Asset bundles shared by all scenes. This build loads every asset from Resources, so there are
 * no common bundles to load.
 */
public static class ResourcesExt
{
    public static void loadAllCommonAssetbundles()
    {
        LogUtil.Info("ResourcesExt. No common asset bundles: assets load from Resources.");
    }
}
