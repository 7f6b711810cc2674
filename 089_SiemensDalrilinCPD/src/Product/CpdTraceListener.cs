/*
 * Routes failed Debug assertions to the application log and, unless Disable is set, to an
 * interactive message box. Every failure is logged with its message, any detail and a stack trace,
 * before the Disable check. With a debugger attached the box asks whether to continue, and No
 * hands over to the default listener. Without a debugger it offers to launch one, and Cancel hands
 * over to the default listener. The trace in the box is shortened by AppendTrimmedStackTrace.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.Product
{
    /// <summary>
    /// Trace listener which logs failed assertions, shows a message box and can launch the debugger.
    /// </summary>
    public class CpdTraceListener : DefaultTraceListener
    {
        /// <summary>
        /// Flag for disabling the message box, set by default while unit tests are running.
        /// </summary>
        public static bool Disable { get; set; } = TestDetector.IsUnitTest;

        public static void Use()
        {
        }


        /// <inheritdoc />
        [DebuggerHidden]
        public override void Fail(string message)
        {
            // Passes a null detail, which the two-argument overload skips because it only appends
            // non-empty details.
            Fail(message, null);
        }

        /// <inheritdoc />
        [DebuggerHidden]
        public override void Fail(string message, string detailMessage)
        {
            // Skips the four innermost frames and asks for file and line information where it is
            // available.
            StackTrace stackTrace = new StackTrace(4, true);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(message);
            if (!string.IsNullOrEmpty(detailMessage))
            {
                sb.AppendLine(detailMessage);
            }

            sb.AppendLine();

            string stackString = stackTrace.ToString();

            StringBuilder curLoggerMessage = new StringBuilder(sb.ToString());
            // The prefix goes only into the log copy; sb keeps the plain text, which is later
            // reused as the message box body.
            curLoggerMessage.Insert(0, "Debug.Assert failed." + Environment.NewLine);
            curLoggerMessage.AppendLine(stackString);
            CPDLogger.Error(curLoggerMessage.ToString());

            // Logging has already happened, so assertions are still recorded when the dialog is
            // disabled, for example under unit tests.
            if (Disable)
            {
                return;
            }

            if (Debugger.IsAttached)
            {
                sb.AppendLine("Continue?");
                sb.AppendLine();
                AppendTrimmedStackTrace(sb, stackString);
                MessageBoxResult result =
                    MessageBox.Show(sb.ToString(), "Debug.Assert failed: " + message, MessageBoxButton.YesNo,
                                    MessageBoxImage.Error);
                if (result == MessageBoxResult.No)
                {
                    base.Fail(message, detailMessage);
                }
            }
            else
            {
                sb.AppendLine("Launch Debugger?");
                sb.AppendLine();
                AppendTrimmedStackTrace(sb, stackString);
                MessageBoxResult result =
                    MessageBox.Show(sb.ToString(), "Debug.Assert failed: " + message, MessageBoxButton.YesNoCancel,
                                    MessageBoxImage.Error, MessageBoxResult.No);
                if (result == MessageBoxResult.Yes)
                {
                    Debugger.Launch();
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    base.Fail(message, detailMessage);
                }
            }
        }

        private static void AppendTrimmedStackTrace(StringBuilder sb, string stackString)
        {
            string[] o = stackString.Split(Environment.NewLine);
            int i = 0;
            foreach (string l in o)
            {
                sb.AppendLine(l);
                i++;
                // The line containing System.Windows is still appended before the loop stops.
                // Because i is counted after each append, at most 31 lines are added; for example,
                // a 40-line trace with no such frame yields 31.
                if (l.Contains("System.Windows", StringComparison.Ordinal) || i > 30)
                {
                    break;
                }
            }
        }
    }
}
