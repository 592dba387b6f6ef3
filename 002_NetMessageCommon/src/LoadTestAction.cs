/*
 * Defines one scheduled step of a simulated player. WaitDoingAction arms the unit's next run time
 * as a fixed delay plus a random extra, and DoAction, once that time has passed, counts the run,
 * disarms the unit and hands it to the subclass's OnDoAction. Init and SetNextLoadTestStep must
 * run before use, because the delay window and the following step are read from the fields they
 * set. OnUpdate is called on every tick, whether or not the action fires.
 */
using System;

public abstract class LoadTestAction
{
    private int m_executeCount = 0;

    /// <summary>
    /// WaitDoingAction 的过程需要经过多长时间
    /// </summary>
    private double m_howLongForWaitDoingAction = 0;

    /// <summary>
    /// 随机时间最小秒
    /// </summary>
    private double m_randomSecondsMin = 0;

    /// <summary>
    /// 随机时间最大秒
    /// </summary>
    private double m_randomSecondsMax = 1;

    /// <summary>
    /// 下一个LoadTest
    /// </summary>
    private LoadTestStep m_nextLoadTestStep = LoadTestStep.Unassigned;

    public int ExecuteCount
    {
        get { return m_executeCount; }
    }

    public double HowLongForWaitDoingAction
    {
        get { return m_howLongForWaitDoingAction; }
    }

    public double RandomSecondsMin
    {
        get { return m_randomSecondsMin; }
    }

    /// <summary>
    /// 随机时间最大秒
    /// </summary>
    public double RandomSecondsMax
    {
        get { return m_randomSecondsMax; }
    }

    public LoadTestStep NextLoadTestStep
    {
        get { return m_nextLoadTestStep; }
    }

    public void Init(double howLongForWaitDoingAction, double randomSecondsMin, double randomSecondsMax)
    {
        m_howLongForWaitDoingAction = howLongForWaitDoingAction;
        m_randomSecondsMin = randomSecondsMin;
        m_randomSecondsMax = randomSecondsMax;
    }

    public void SetNextLoadTestStep(LoadTestStep nextLoadTestStep)
    {
        m_nextLoadTestStep = nextLoadTestStep;
    }

    public void DoAction(LoadTestUnit loadTestUnit)
    {
        ++m_executeCount;
        ++loadTestUnit.ExcuteDoActionCount;
        // Setting DateTime.MaxValue before OnDoAction stops the unit from firing again until it is
        // rescheduled, and a subclass that schedules a time inside OnDoAction is not overwritten.
        loadTestUnit.SetNextExcuteDoActionTime(DateTime.MaxValue);
        OnDoAction(loadTestUnit);
    }

    protected abstract void OnDoAction(LoadTestUnit loadTestUnit);

    public void WaitDoingAction(LoadTestUnit loadTestUnit)
    {
        // The window is converted to whole milliseconds, so any fraction below a millisecond is
        // dropped by the cast.
        int ramdomMs = RandomUtil.Random((int)(RandomSecondsMin * 1000), (int)(RandomSecondsMax * 1000));
        // Example: a wait of 2 seconds and a draw of 350 ms give now + 2.35 seconds.
        DateTime nextExcuteDoActionTime = TimeUtil.TimeAddSeconds(TimeUtil.NowDateTime(), HowLongForWaitDoingAction + ramdomMs / (float)1000);
        loadTestUnit.SetNextExcuteDoActionTime(nextExcuteDoActionTime);
    }

    public virtual void OnUpdate(LoadTestUnit loadTestUnit, DateTime now)
    {
    }
}
