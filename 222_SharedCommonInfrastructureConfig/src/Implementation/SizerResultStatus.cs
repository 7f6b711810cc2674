/*
 * Immutable result state with a message, copied by Clone and compared by value.
 */
using System;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Implementation
{
    internal class SizerResultStatus : IResultStatus
    {
        public SizerResultStatus(ResultState state, string message)
        {
            this.Message = message;
            this.State = state;
        }

        public string Message { get; }

        public ResultState State { get; }

        public IResultStatus Clone()
        {
            return new SizerResultStatus(this.State, this.Message);
        }

        public bool Equals(IResultStatus other)
        {
            // Message is compared ordinally with ==, so null matches only null.
            return other is not null && this.Message == other.Message && this.State == other.State;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IResultStatus);
        }

        public override int GetHashCode()
        {
            // The enum is cast to int so the hash uses its numeric value, matching the ==
            // comparison in Equals.
            return HashCode.Combine(this.Message, (int)this.State);
        }
    }
}
