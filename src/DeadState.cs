/// <summary>
/// Empty enemy state, the only one ChangeState accepts after death.
/// </summary>
public class DeadState : EnemyState
{
}
