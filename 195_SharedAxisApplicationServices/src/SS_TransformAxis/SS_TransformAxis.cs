using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Axis;

using Shared.Axis.DomainServices.Transformation;

namespace Shared.Axis.ApplicationServices.SS_TransformAxis
{
    /// <summary>
    /// This service provides the ability to transform axis objects based on the given transform descriptor
    /// </summary>
    public sealed class SS_TransformAxis : ServiceBaseEx<TransformAxisInput, TransformAxisResult>
    {
        /// <summary>
        /// This bound is passed to the base service as its request table size, so at most this many
        /// requests are held there.
        /// </summary>
        private const int MaxRequestCacheSize = 20;

        /// <summary>
        /// Initializes a new instance of the <see cref="Shared.Axis.ApplicationServices.SS_TransformAxis.SS_TransformAxis" /> class.
        /// </summary>
        /// <param name="serviceJob">The service job instance provided by the DI container. It is registered on the type dynamically created at runtime.</param>
        /// <param name="serviceInfrastructure">The service infrastructure instance that provides generic functions needed by this service.</param>
        public SS_TransformAxis(IServiceJobEx<TransformAxisInput, TransformAxisResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestCacheSize)
        {
        }
    }
}
