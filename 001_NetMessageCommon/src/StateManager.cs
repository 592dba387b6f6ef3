/*
 * Named-state machine: State subclasses supply enter, exit and name hooks, and StateManager stores
 * the states by name through its RegisterAble base and switches between them. ActiveState exits
 * the current state, replaces CurrentState, logs, and then enters the new state. So Exit runs
 * while CurrentState is still the old state, and Enter runs after it has been replaced. Subclasses
 * can refuse a switch quietly through OnEnableActiveState or with an exception through
 * OnChangeCheck.
 */
using System.Text;
using System;

public abstract class State
{
    public StateManager StateManager
    {
        // Stays null until RegisterState calls Init.
        get { return m_stateManager; }
    }

    public void Enter()
    {
        OnEnter();
    }

    public void Exit()
    {
        OnExit();
    }

    public string GetName()
    {
        return OnGetName();
    }

    public void Init(StateManager stateManager)
    {
        m_stateManager = stateManager;
    }

    public abstract void OnEnter();
    public abstract void OnExit();
    public abstract string OnGetName();

    private StateManager m_stateManager;
}

public class StateManager :RegisterAble<string,State>
{
    public State CurrentState
    {
        get { return m_currentState; }
    }

    public virtual bool OnChangeCheck(State exit, State enter)
    {
        return true;
    }

    protected virtual bool OnEnableActiveState(string stateName)
    {
        return true;
    }

    public void ActiveState(string stateName)
    {
        // An unknown name, re-activating the current state and a refusal from OnEnableActiveState
        // all return without changing anything.
        State enterState = getByKey(stateName);
        if (enterState == null)
        {
            return;
        }

        if (m_currentState == enterState)
        {
            return;
        }

        if (!OnEnableActiveState(stateName))
        {
            return;
        }

        // On the first activation, exit is null.
        if (!OnChangeCheck(m_currentState, enterState))
        {
            throw new Exception(Flag + "State change invalid. exit = " + (m_currentState != null ? m_currentState.GetName() : "null")
                + " enter = " + enterState.GetName());
        }

        string str = Flag + " ChangeState ";
        if (m_currentState != null)
        {
            str += m_currentState.GetName() + " -> ";
            m_currentState.Exit();
        }

        m_currentState = enterState;
        LogUtilServer.All.Debug(str + enterState.GetName());
        enterState.Enter();
    }

    public void RegisterState(State state)
    {
        // The key is the name at registration time, and UnregisterState looks it up by GetName
        // again, so a name must not change while it is registered.
        register(state.GetName(), state);
        state.Init(this);
    }

    public void UnregisterState(State state)
    {
        // Unregistering the active state does not clear CurrentState.
        unregister(state.GetName());
    }

    public void UnregisterStateByName(string stateName)
    {
        unregister(stateName);
    }

    public State GetState(string stateName)
    {
        State state = getByKey(stateName);
        return state;
    }

    public bool IsInState(string stateName)
    {
        // The match is by name, so a different state object with the same name also counts.
        return CurrentState != null ? (CurrentState.GetName() == stateName) : false;
    }

    public void SetMark(string mark)
    {
        m_mark = mark;
    }

    public string Flag
    {
        // Cached on first read, so SetMark has to come before anything reads Flag, including the
        // log line in ActiveState.
        get {
            if (m_flag == null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("[{0}:{1}]", this.GetType(), m_mark);
                m_flag = sb.ToString();
            }

            return m_flag; }
    }

    private State m_currentState = null;
    string m_mark;
    private string m_flag;
}
