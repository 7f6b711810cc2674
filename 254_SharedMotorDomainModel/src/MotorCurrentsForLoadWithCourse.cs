/*
 * Pairs one load's MotorCurrentsForLoad with a list of current values and stores both references
 * as given. It overrides no equality, so two instances are equal only when they are the same
 * object.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel
{
    public sealed class MotorCurrentsForLoadWithCourse
    {
        public MotorCurrentsForLoad CurrentsForLoad { get; }

        public List<double> CurrentCourse { get; }

        public MotorCurrentsForLoadWithCourse(MotorCurrentsForLoad currentsForLoad,
                                              List<double>         currentCourse)
        {
            this.CurrentsForLoad = currentsForLoad;
            this.CurrentCourse   = currentCourse;
        }
    }
}
