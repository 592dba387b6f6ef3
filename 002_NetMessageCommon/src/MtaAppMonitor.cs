/*
 * Holds the measurements of one monitored interface call: request and response sizes, elapsed
 * milliseconds, return code, result type and sampling. Only the interface name is fixed at
 * construction; every other value is set later through properties, and none of them is validated.
 */
using System;

public sealed class MtaAppMonitor
{
    private String interfaceName = string.Empty;

    private long requestSize = 0;

    private long responseSize = 0;

    private long millisecondsConsume = 0;

    /// <summary>
    /// These three codes (0, 1, 2) name the values ResultType is meant to hold, though the property
    /// accepts any int. A new monitor starts at the success code.
    /// </summary>
    public static int SUCCESS_RESULT_TYPE = 0;

    public static int FAILURE_RESULT_TYPE = 1;

    public static int LOGIC_FAILURE_RESULT_TYPE = 2;

    private int returnCode = 0;

    private int resultType = SUCCESS_RESULT_TYPE;

    /// <summary>
    /// Sampling starts at 1 and is stored exactly as given.
    /// </summary>
    private int sampling = 1;

    public MtaAppMonitor(String interfaceName)
    {
        this.interfaceName = interfaceName;
    }

    public String InterfaceName
    {
        get { return interfaceName; }
    }

    public long RequestSize
    {
        get { return requestSize; }
        set { requestSize = value; }
    }

    public long ResponseSize
    {
        get { return responseSize; }
        set { responseSize = value; }
    }

    public int ResultType
    {
        get { return resultType; }
        set { resultType = value; }
    }

    public long MillisecondsConsume
    {
        get { return millisecondsConsume; }
        set { millisecondsConsume = value; }
    }

    public int ReturnCode
    {
        get { return returnCode; }
        set { returnCode = value; }
    }

    public int Sampling
    {
        get { return sampling; }
        set { sampling = value; }
    }
}
