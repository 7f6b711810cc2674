using System;
using System.Threading;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;

using Shared.Axis.DomainServices.Transformation;

namespace Shared.Axis.ApplicationServices.SS_TransformAxis
{
    /// <summary>
    /// Class considers all the transform and axes specific logic for axis transform service
    /// </summary>
    public sealed class TransformAxisServiceJob : ServiceJobExBase<TransformAxisInput, TransformAxisResult>
    {
        private readonly IAxisTransformer _transformer;

        /// <summary>
        /// Initializes a new instance of the <see cref="Shared.Axis.ApplicationServices.SS_TransformAxis.TransformAxisServiceJob" /> class.
        /// </summary>
        /// <param name="serviceInfrastructure">Common service infrastructure services.</param>
        /// <param name="transformer">The axis transformer.</param>
        public TransformAxisServiceJob(IServiceInfrastructure serviceInfrastructure, IAxisTransformer transformer)
            : base(serviceInfrastructure)
        {
            _transformer = transformer;
        }

        /// <inheritdoc />
        public override TransformAxisResult Execute(TransformAxisInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Only a null input is rejected here; null members of the input go to the transformer
            // unchecked.
            ArgumentNullException.ThrowIfNull(input, nameof(input));

            // The cancellation token goes to the transformer, so a cancelled request ends inside
            // the transform. Progress is not passed on, so this job reports no progress of its
            // own.
            var result = _transformer.Transform(input.SourceAxis, input.AdditionalAxes, input.TransformDescriptor, cancelToken);

            // The transformer's output is wrapped unchanged as the result data.
            return new TransformAxisResult
            {
                Data = result
            };
        }
    }
}
