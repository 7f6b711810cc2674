/*
 * Declares a disposable adapter that exposes input elements and maps string names to actions and
 * functions, which callers later invoke by id with string data.
 */
using System;
using System.Collections.Generic;

using Sts.Engine;
using Siemens.Dalrilin.Sts.AppContainer.API.InputObjects;

namespace Siemens.Dalrilin.Sts.AppContainer.Middleware
{
    public interface IEngineAdapter : IDisposable
    {
        IEnumerable<InputElementBase> Elements { get; }
        void RegisterAction(string name, Action<string> action);
        void RegisterFunction(string name, Func<string, object> func);
        /// <summary>
        /// Functions that return arrays are registered through this separate method, not through
        /// RegisterFunction.
        /// </summary>
        void RegisterFunctionArrayResult(string name, Func<string, object[]> func);
        bool InvokeMany(IList<UserAction> userActivity);
        bool Invoke(string id, string data);
        object SearchAndInvokeFunction(string functionId, string value);
        bool SearchAndInvokeAction(string actionId, string value);
    }
}
