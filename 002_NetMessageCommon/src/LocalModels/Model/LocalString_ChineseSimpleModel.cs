/*
 * The local string table, keyed by the string id (GetElementById(string)).
 */
using LocalModels.Bean;

namespace LocalModels.Model
{
    public class LocalString_ChineseSimpleModel : LocalModelBase<LocalString_ChineseSimple>
    {
    }
}
