using System.Diagnostics;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common.Logger;

public static class CPDLogger
{
    #region Private fields

    private static PluginLogger m_Logger;
    private static string m_LoggerName;
    private static bool m_IsUnitTest = true;
    private static bool m_IsDebugLoggingEnabled;
    #endregion

    #region Public members

    public static void Init(string name, bool isUnitTest = false)
    {
        m_Logger = null;
        m_LoggerName = name;
        m_IsUnitTest = isUnitTest;
        m_IsDebugLoggingEnabled = Utility.IsDebug || m_IsDebugLevelInReleaseEnabled;

        if (!isUnitTest)
        {
            m_Logger = LogManager.GetLogger(name);
        }
    }

    public static void Debug(string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        WriteLineToTraceIf(writeToTrace, message);
        if (m_IsDebugLoggingEnabled)
        {
            m_Logger?.Info(message);
        }

        Assert(!doDebugAssert, message);
    }

    public static void Debug(Exception exception, string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        WriteLineToTraceIf(writeToTrace, message, exception);
        if (m_IsDebugLoggingEnabled)
        {
            m_Logger?.Info(exception, message);
        }

        Assert(!doDebugAssert, message, exception);
    }

    public static void Error(string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        WriteLineToTraceIf(writeToTrace, "(error) " + message);
        m_Logger?.Error(message);

        Assert(!doDebugAssert, message);
    }

    public static void Error(Exception exception, string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        WriteLineToTraceIf(writeToTrace, "(error) " + message, exception);
        m_Logger?.Error(exception, message);

        Assert(!doDebugAssert, message, exception);
    }

    public static void Fatal(string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        WriteLineToTraceIf(writeToTrace, "(fatal) " + message);
        m_Logger?.Fatal(message);

        Assert(!doDebugAssert, message);
    }

    public static void Fatal(Exception exception, string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        WriteLineToTraceIf(writeToTrace, "(fatal) " + message, exception);
        m_Logger?.Fatal(exception, message);

        Assert(!doDebugAssert, message, exception);
    }

    public static void Info(string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        LogInfoAndTraceEntry(message, doDebugAssert, writeToTrace);
    }

    public static void Info(Exception exception, string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        LogInfoAndTraceEntry(message, doDebugAssert, writeToTrace, exception);
    }

    public static void Trace(string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        LogInfoAndTraceEntry(message, doDebugAssert, writeToTrace);
    }

    public static void Trace(Exception exception, string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        LogInfoAndTraceEntry(message, doDebugAssert, writeToTrace, exception);
    }

    public static void Warn(string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        WriteLineToTraceIf(writeToTrace, "(warn) " + message);
        m_Logger?.Warn(message);

        Assert(!doDebugAssert, message);
    }

    public static void Warn(Exception exception, string message, bool doDebugAssert = false, bool writeToTrace = true)
    {
        WriteLineToTraceIf(writeToTrace, "(warn) " + message, exception);
        m_Logger?.Warn(exception, message);

        Assert(!doDebugAssert, message, exception);
    }

    /// <summary>
    /// To be used only for logging purposes. Use around code which is expected to be wrong in development.
    /// Testing code must not rely on this! Tests must designed to be independend from build options!
    /// </summary>
    public static void Assert(bool condition, string message, Exception exception = null)
    {
        if (!m_IsUnitTest)
        {
            // IMPORTANT: If Debug.Assert is used for only for logging / debugging purpose, always make sure that condition is true by default!

            System.Diagnostics.Debug.Assert(condition, message, $"{exception?.GetType().Name}: {exception?.Message}");
        }
    }
    #endregion

    #region Private members

    private static bool m_IsDebugLevelInReleaseEnabled =>
#if DEBUG
            true;
#else
            false;
#endif

    public static void WriteLineToTraceIf(bool condition, string message, Exception exception = null)
    {
        if (condition)
        {
#if DEBUG
            if (exception != null)
            {
                System.Diagnostics.Trace.WriteLine($"[{m_LoggerName}] {message} - {exception.GetType().Name} - {exception.Message} - {exception.StackTrace}");
            }
            else
            {
                System.Diagnostics.Trace.WriteLine($"[{m_LoggerName}] {message}");
            }

#endif
        }
    }

    private static void LogInfoAndTraceEntry(string message, bool doDebugAssert = false, bool writeToTrace = true, Exception exception = null)
    {
        WriteLineToTraceIf(writeToTrace, message, exception);

        if (exception == null)
        {
            m_Logger?.Info(message);
        }
        else
        {
            m_Logger?.Info(exception, message);
        }

        Assert(!doDebugAssert, message, exception);
    }
    #endregion
}
