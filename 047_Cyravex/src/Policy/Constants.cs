/*
 * Category names for policy constraints and violations, given as Business, System and Technical.
 * Violation reuses the Constraint strings, so each violation category compares equal to its
 * constraint counterpart, and a change to one changes the other.
 */
namespace Cyravex.Policy
{
    public struct Constants
    {
        public struct Constraint
        {
            public const string Business = "Business";
            public const string System = "System";
            public const string Technical = "Technical";
        }

        public struct Violation
        {
            public const string Business = Constants.Constraint.Business;
            public const string System = Constants.Constraint.System;
            public const string Technical = Constants.Constraint.Technical;
        }
    }
}
