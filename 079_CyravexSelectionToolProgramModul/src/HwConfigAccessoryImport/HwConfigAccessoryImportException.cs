/*
 * Defines the exception type for the accessory import module, carrying an optional message and
 * inner cause through the three standard Exception constructors.
 */
using System;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigAccessoryImport
{
    public class HwConfigAccessoryImportException : Exception
    {
        public HwConfigAccessoryImportException()
        {
        }

        public HwConfigAccessoryImportException(string message) : base(message)
        {
        }

        public HwConfigAccessoryImportException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
