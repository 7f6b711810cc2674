/*
 * Keeps a list of constraints and a list of violations, each created empty on first read so
 * callers never get null.
 */
using System.Collections.Generic;

namespace Cyravex.Policy {
    public class PolicyContainer {
        private IList<Constraint> _constraints;
        public IList<Constraint> Constraints {
            get {
                return _constraints ?? ( _constraints = new List<Constraint>() );
            }
        }

        private IList<ConstraintViolation> _violations;

        public IList<ConstraintViolation> Violations {
            get {
                return _violations ?? ( _violations = new List<ConstraintViolation>() );
            }
        }

        /// <summary>
        /// Goes through the properties, so clearing before either list exists just creates it
        /// empty.
        /// </summary>
        public void Clear() {
            Constraints.Clear();
            Violations.Clear();
        }
    }
}
