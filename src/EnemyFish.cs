/// <summary>
/// Adds no members, so it behaves exactly as EnemyFly under its own type name.
/// </summary>
public class EnemyFish : EnemyFly
{
}
