/*
 * Holds one labelled timing entry, a step name and its elapsed time, for the environment
 * debugger's process step list.
 */
using System;

namespace Cyravex.SelectionTool.Program.Modules.EnvironmentDebugger.ValueObject
{
    public class ProcessStep
    {
        public ProcessStep(string name, TimeSpan time)
        {
            Name = name;
            Time = time;
        }

        #region Public Properties

        public string Name { get; set; }
        public TimeSpan Time { get; set; }

        #endregion
    }
}
