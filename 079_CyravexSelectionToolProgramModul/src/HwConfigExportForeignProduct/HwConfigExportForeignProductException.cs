/*
 * Defines the exception the foreign-product export module throws, for example when its dialog
 * state arrives without the flag the dialog needs, with only the standard constructors.
 */
using System;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigExportForeignProduct
{
    public class HwConfigExportForeignProductException : Exception
    {
        public HwConfigExportForeignProductException()
        {
        }

        public HwConfigExportForeignProductException(string message) : base(message)
        {
        }

        public HwConfigExportForeignProductException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
