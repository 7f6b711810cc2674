/*
 * Base for functions defined by stored points, adding to SteadyFunction a Points sequence for
 * callers that need the raw samples.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Discretes
{
    public abstract class PointsFunction : SteadyFunction
    {
        public abstract IEnumerable<IDataPoint> Points { get; }
    }
}
