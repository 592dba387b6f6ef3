/*
 * The Ranking_Score table. It lives beside the rows, where the code that names it looks.
 */
namespace LocalModels.Bean
{
    public class Ranking_ScoreModel : Model.LocalModelBase<Ranking_Score>
    {
    }
}
