/*
 * The Mission_Mission table. It lives beside the rows, where the code that names it looks.
 */
namespace LocalModels.Bean
{
    public class Mission_MissionModel : Model.LocalModelBase<Mission_Mission>
    {
    }
}
