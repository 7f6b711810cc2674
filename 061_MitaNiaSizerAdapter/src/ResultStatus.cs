/*
 * Records the state of a config engine run with an optional message, and can copy itself or
 * compare itself with another status.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using System;

namespace MitaNia.SizerAdapter
{
    /// <summary>
    /// Describes the state of a MLFW config engine execution.
    /// </summary>
    internal class ResultStatus : IResultStatus
    {
        public ResultStatus(ResultState state)
        {
            State = state;
        }

        public ResultStatus(ResultState state, string message) : this(state)
        {
            Message = message;
        }

        public string Message { get; private set; }

        public ResultState State { get; private set; }

        public IResultStatus Clone()
        {
            return new ResultStatus(this.State, this.Message);
        }

        public bool Equals(IResultStatus other)
        {
            // string.Equals is ordinal and treats two null messages as equal, so a status built
            // without a message equals only another status without one.
            if (!string.Equals(this.Message, other.Message))
            {
                return false;
            }

            return this.State.Equals(other.State);
        }
    }
}
