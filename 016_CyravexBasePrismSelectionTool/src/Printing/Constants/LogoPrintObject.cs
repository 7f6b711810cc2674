/*
 * Holds a function that supplies logo bytes and calls it again on every read of Logo, with no
 * caching.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Constants
{
    public class LogoPrintObject
    {
        private readonly Func<byte[]> _logoFunc;

        public LogoPrintObject(Func<byte[]> logoFunc)
        {
            _logoFunc = logoFunc;
        }

        public byte[] Logo => _logoFunc.Invoke();
    }
}
