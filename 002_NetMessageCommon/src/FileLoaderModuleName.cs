/// <summary>
/// String names that the loader modules report through OnGetModuleName.
/// </summary>
public class FileLoaderModuleName
{
    public static string HttpFileLoaderModule = "HttpFileLoaderModule";
    public static string LocalFileLoaderModule = "LocalFileLoaderModule";
}
