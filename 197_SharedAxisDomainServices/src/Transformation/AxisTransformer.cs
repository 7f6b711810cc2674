/*
 * Picks a transformation strategy from the runtime type of the transform descriptor and runs it on
 * the source axis together with the additional axes. A PortfolioTransform descriptor gives a
 * multi-axis or single-axis portfolio strategy, depending on the source axis kind. An
 * AxisKindTransform gives an axis-kind strategy, and any other descriptor type throws. A new
 * strategy is built on every call, and each one receives the products provider passed to the
 * constructor.
 */
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Transformation;
using Shared.Axis.DomainModel.Transformation.Descriptors;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.DomainServices.Transformation.Strategies;
using Shared.Common.DomainModel.Commons.Axis;

namespace Shared.Axis.DomainServices.Transformation
{
    /// <summary>
    /// Class for transformation of axes.
    /// </summary>
    public sealed class AxisTransformer : IAxisTransformer
    {
        /// <summary>
        /// Handed unchanged to every strategy this class creates.
        /// </summary>
        private readonly IPortfolioProductsProvider _productsProvider;

        /// <summary>
        /// Initialize a new instance of <see cref="AxisTransformer"/> class.
        /// </summary>
        /// <param name="productsProvider">Portfolio products provider.</param>
        public AxisTransformer(IPortfolioProductsProvider productsProvider)
        {
            _productsProvider = productsProvider;
        }

        /// <inheritdoc />
        public IReadOnlyList<AxisTransformResult> Transform(AxisTransformData sourceAxis, IEnumerable<AxisTransformData> additionalAxes, TransformDescriptor transformDescriptor, CancellationToken cancelToken)
        {
            // All three arguments are checked before a strategy is chosen, so a null argument
            // never reaches a strategy.
            ArgumentNullException.ThrowIfNull(sourceAxis, nameof(sourceAxis));
            ArgumentNullException.ThrowIfNull(additionalAxes, nameof(additionalAxes));
            ArgumentNullException.ThrowIfNull(transformDescriptor, nameof(transformDescriptor));

            // The result can never be null here, because each switch arm either constructs a
            // strategy or throws.
            IAxisTransformerStrategy? strategy = transformDescriptor switch
            {
                PortfolioTransform portfolioTransform => CreatePortfolioTransformer(sourceAxis, portfolioTransform),
                AxisKindTransform axisTransform => CreateAxisKindTransformer(axisTransform),
                _ => throw new NotImplementedException($"Handling of {transformDescriptor.GetType().Name} is not implemented")
            };

            // The strategy is used only for this call and then discarded, so no state carries over
            // between transformations.
            return strategy.Transform(sourceAxis, additionalAxes, cancelToken);
        }

        private PortfolioTransformer CreatePortfolioTransformer(AxisTransformData sourceAxis, PortfolioTransform descriptor)
        {
            // Axis kinds that pass IsCoupledSingleOrMulti get the multi-axis variant, and all
            // other kinds get the plain portfolio strategy.
            bool isMultiAxisTransform = sourceAxis.AxisKind.IsCoupledSingleOrMulti();
            return isMultiAxisTransform
                ? new MultiAxisPortfolioTransformer(_productsProvider, descriptor)
                : new PortfolioTransformer(_productsProvider, descriptor);
        }

        private AxisKindTransformer CreateAxisKindTransformer(AxisKindTransform descriptor)
        {
            return new AxisKindTransformer(_productsProvider, descriptor);
        }
    }
}
