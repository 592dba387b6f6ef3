/*
 * The Competition_DistributionBonusOfFixed table. It lives beside the rows, where the code that names it looks.
 */
namespace LocalModels.Bean
{
    public class Competition_DistributionBonusOfFixedModel : Model.LocalModelBase<Competition_DistributionBonusOfFixed>
    {
    }
}
