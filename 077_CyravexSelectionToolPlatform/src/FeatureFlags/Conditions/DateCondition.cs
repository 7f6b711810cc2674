/*
 * Condition that compares today's local date with a stored date using one of five operators,
 * ignoring the time of day on both sides.
 */
using System;
using System.Runtime.Serialization;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract]
    public sealed class DateCondition : ConditionBase
    {
        public DateCondition(DateTime dateTime, CompareOperation compareOperation)
        {
            DateTime = dateTime;
            CompareOperation = compareOperation;
        }

        public DateCondition()
        {
        }

        [DataMember]
        public CompareOperation CompareOperation { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            // Today is the left operand, so GreaterEquals means the stored day has been reached.
            // With the stored date set to tomorrow, Less is true and GreaterEquals is false until
            // tomorrow begins. An undefined enum value throws.
            switch (CompareOperation)
            {
                case CompareOperation.Equals:
                    return System.DateTime.Now.Date == DateTime.Date;
                case CompareOperation.GreaterEquals:
                    return System.DateTime.Now.Date >= DateTime.Date;
                case CompareOperation.LessEquals:
                    return System.DateTime.Now.Date <= DateTime.Date;
                case CompareOperation.Greater:
                    return System.DateTime.Now.Date > DateTime.Date;
                case CompareOperation.Less:
                    return System.DateTime.Now.Date < DateTime.Date;
                default:
                    throw new ArgumentOutOfRangeException(nameof(CompareOperation), CompareOperation, "CompareOperation had an unknown value.");
            }
        }

        public override string ToString()
        {
            // The time is printed even though Evaluate ignores it.
            return $"(Date {CompareOperation} {DateTime.ToShortDateString()} {DateTime.ToShortTimeString()})";
        }
    }
}
