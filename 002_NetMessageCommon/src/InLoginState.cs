/// <summary>
/// State for the login screen, with no enter or exit actions.
/// </summary>
public class InLoginState : State
{
    public InLoginState()
    {
    }

    public override void OnEnter()
    {
    }

    public override void OnExit()
    {
    }

    public override string OnGetName()
    {
        return StateName.InLoginState;
    }
}
