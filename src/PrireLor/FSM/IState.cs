namespace PrireLor.FSM
{
    /// <summary>
    /// A named state of a StateMachine.
    /// </summary>
    public interface IState
    {
        string StateName { get; }
    }
}
