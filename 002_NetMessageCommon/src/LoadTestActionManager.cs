/*
 * Keeps the actions keyed by step, plus the order in which the steps were registered, which
 * GetNextStep walks. Init runs the subclass's OnRegisterAction, where each RegisterLoadTestAction
 * call both stores an action and appends its step to Steps.
 */
using System;
using System.Collections.Generic;

public abstract class LoadTestActionManager : RegisterManager<LoadTestStep, LoadTestAction>
{
    private LoadTestStep m_firstLoopStep;
    private List<LoadTestStep> m_steps = new List<LoadTestStep>();
    /// <summary>
    /// -1 means no loop, so after the last step GetNextStep returns End. Any other value is the
    /// index in Steps to jump back to.
    /// </summary>
    private int m_firstLoopStepIndex = -1;

    public List<LoadTestStep> Steps
    {
        get { return m_steps; }
    }

    public void Init()
    {
        OnRegisterAction();
    }

    public void RegisterLoadTestAction(LoadTestStep loadTestStep, LoadTestAction loadTestAction, double howLongForWaitDoingAction = 0, LoadTestStep nextLoadTestStep = LoadTestStep.Unassigned, double randomSecondsMin = 0, double randomSecondsMax = 1)
    {
        loadTestAction.Init(howLongForWaitDoingAction, randomSecondsMin, randomSecondsMax);
        loadTestAction.SetNextLoadTestStep(nextLoadTestStep);
        Register(loadTestStep, loadTestAction);
        // Steps keeps registration order, and that is the order GetNextStep follows.
        Steps.Add(loadTestStep);
    }

    public LoadTestStep GetNextStep(LoadTestStep curLoadTestStep)
    {
        // Example: Steps [A, B, C] with loop index 1 gives A→B and C→B. With -1 it gives C→End. A
        // step that is not in Steps throws.
        int index = Steps.FindIndex(p => p == curLoadTestStep);
        if (index == -1)
        {
            throw new Exception("curLoadTestStep = " + curLoadTestStep);
        }
        int nextIndex;
        if (index == Steps.Count - 1)
        {
            if (m_firstLoopStepIndex == -1)
            {
                return LoadTestStep.End;
            }
            nextIndex = m_firstLoopStepIndex;
        }
        else
        {
            nextIndex = index + 1;
        }
        return Steps[nextIndex];
    }

    public abstract void OnRegisterAction();

    public abstract void OnSetSteps(List<LoadTestStep> steps, out LoadTestStep firstLoopStep);
}
