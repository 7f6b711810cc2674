/*
 * A status result whose equality and hash depend only on State and Message. InternalMessage and
 * CacheHit are ignored by Equals and GetHashCode and are not copied by Clone, so a clone has them
 * at their defaults, null and false.
 */
using System;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Bravaza.ECS.ConfigurationPlugin
{
    public class ResultStatus : IResultStatus
    {
        public string Message { get; set; }
        public string InternalMessage { get; set; }
        public ResultState State { get; set; }
        public bool CacheHit { get; set; }

        public IResultStatus Clone()
        {
            var clone = new ResultStatus
            {
                Message = this.Message,
                State = this.State
            };
            return clone;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.Message, this.State);
        }

        public override bool Equals(object other)
        {
            // Any object that is not an IResultStatus becomes null here and compares unequal.
            return Equals(this, other as IResultStatus);
        }

        public bool Equals(IResultStatus other)
        {
            return Equals(this, other);
        }

        public static bool Equals(IResultStatus a, IResultStatus b)
        {
            if (a is null && b is null)
            {
                return true;
            }

            if (a is null || b is null)
            {
                return false;
            }

            // String.Equals compares ordinally and counts two null messages as equal.
            return a.State == b.State && String.Equals(a.Message, b.Message);
        }
    }
}
