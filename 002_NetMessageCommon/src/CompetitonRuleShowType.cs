/// <summary>
/// Picks whether the competition info view shows awards or rules.
/// </summary>
public enum CompetitonRuleShowType
{
	Award,
	Rule,
}
