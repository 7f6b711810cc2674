/*
 * Validates a DRIVE-CLiQ topology in two stages, both built from one ValidatorPipeFactory. The
 * factory is created from the two database adapters and the input connections. In the first stage
 * each connection goes through a connection pipe and gets its own flags. In the second stage a
 * topology pipe checks the whole layout, using the lines found in the actual connections and the
 * connections a generator would create for the main control unit. Both results are merged into one
 * TopologyValidatorResult. Clones share the adapters and the generator factory, but copy the
 * arrangement info provider. Equality rests only on that provider.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Validation;
using Shared.DQ.DomainServices.Validation.Commons.Connection;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Providers
{
    public sealed class TopologyValidationProvider : ITopologyValidationProvider, IEquatable<TopologyValidationProvider>
    {
        private readonly IDBAdapterForDriveCliq _dqDbAdapter;
        private readonly IDBAdapterForPortfolioSelection _portfolioDbAdapter;
        private readonly ITopologyGeneratorFactory _topologyGeneratorFactory;
        private readonly IDQArrangementInfoProvider _arrangementInfoProvider;

        public TopologyValidationProvider(
            IDBAdapterForDriveCliq dqDbAdapter,
            IDBAdapterForPortfolioSelection portfolioDbAdapter,
            ITopologyGeneratorFactory topologyGeneratorFactory,
            IDQArrangementInfoProvider arrangementInfoProvider)
        {
            _dqDbAdapter = dqDbAdapter;
            _portfolioDbAdapter = portfolioDbAdapter;
            _topologyGeneratorFactory = topologyGeneratorFactory;
            _arrangementInfoProvider = arrangementInfoProvider;
        }

        #region Implementation of ICloneable<out ITopologyValidationProvider>

        public ITopologyValidationProvider Clone()
        {
            return new TopologyValidationProvider(
                _dqDbAdapter,
                _portfolioDbAdapter,
                _topologyGeneratorFactory,
                _arrangementInfoProvider.CloneSafe());
        }

        #endregion

        #region Implementation of ITopologyValidationProvider

        public TopologyValidatorResult Validate(

            TopologyValidatorInput input,

            CancellationToken cancelToken)
        {
            // Input that fails CheckInput gives an empty result rather than an exception, so
            // callers must be ready for missing flags, values or connections.
            if (!CheckInput(input))
            {
                return new TopologyValidatorResult();
            }

            // The same factory serves both stages, so they work from the same adapters and the
            // same connection list.
            ValidatorPipeFactory pipeFactory = new(_dqDbAdapter, _portfolioDbAdapter, input.Connections);

            var validatedConnections = ValidateConnections(input, pipeFactory, cancelToken).ToArray();   //ok, this realizes the lazy enumerable, but I need the results anyway

            var topologyValidationResult = this.ValidateTopology(input, pipeFactory, cancelToken);

            var result = new TopologyValidatorResult()
            {
                ValidationFlags = topologyValidationResult.ValidationFlags,
                ValidationValues = topologyValidationResult.ValidationValues,
                Connections = validatedConnections
            };
            return result;
        }

        private static IEnumerable<ValidatedDriveCliqConnection> ValidateConnections(
            TopologyValidatorInput input,
            ValidatorPipeFactory pipeFactory,
            CancellationToken cancelToken)
        {
            // The pipeline is built once per call and reused for every connection. If it is null,
            // every connection passes as OK.
            var connectionValidationPipeline = pipeFactory.CreateConnectionValidatorPipe(input.Endpoints);

            foreach (var connection in input.Connections)
            {
                // Cancellation is checked once per connection while the sequence is being
                // enumerated, which happens during the ToArray in Validate.
                cancelToken.ThrowIfCancellationRequested();

                //ignore the predefined connection here, as well as all connections when there is no validation pipeline
                if (connectionValidationPipeline is null || connection.IsPredefined)
                {
                    //do not validate them, set to OK here
                    yield return new ValidatedDriveCliqConnection(connection, new ConnectionValidationFlags());
                    continue;
                }

                //do the validation here
                var valResult = connectionValidationPipeline
                                    .SetInitialForResult(new ConnectionValidationPipeResult())
                                    .GetResultFor(new ConnectionValidationPipeInput(input.Endpoints, connection));

                yield return new ValidatedDriveCliqConnection(connection, valResult.Flags);
            }
        }



        private TopologyValidationPipeResult ValidateTopology(
            TopologyValidatorInput input,
            ValidatorPipeFactory pipeFactory,
            CancellationToken cancelToken)
        {
            // With no topology pipe, an empty result is returned and line finding and connection
            // generation are skipped.
            var validatorPipe = pipeFactory.CreateTopologyValidatorPipe(input.Endpoints);
            if (validatorPipe is null)
            {
                return new TopologyValidationPipeResult();
            }

            DriveCliqLineDeterminator lineDeterminator = new();
            // Lines are taken from the actual connections only, and the array is built once so the
            // pipe can read it more than once.
            var actualLines = lineDeterminator.DetermineLines(input.Endpoints, input.Connections).ToArray();

            var autoGeneratedConnections = this.DetermineAutoGeneratedConnections(input, cancelToken);

            // The pipe gets the endpoints, the actual connections, the generated connections and
            // the actual lines together in one input.
            var pipeInput = new TopologyValidationPipeInput()
            {
                ConnectableEndpoints = input.Endpoints,
                ActualConnections = input.Connections,
                AutoGeneratedConnections = autoGeneratedConnections,
                ActualLines = actualLines
            };

            var validationResult = validatorPipe
                .SetInitialForResult(new TopologyValidationPipeResult())
                .GetResultFor(pipeInput);

            return validationResult;
        }

        private DriveCliqConnection[] DetermineAutoGeneratedConnections(TopologyValidatorInput input, CancellationToken cancelToken)
        {
            // The generator is picked by the main control unit among the endpoints. If there is
            // none, the topology pipe receives an empty set of generated connections.
            var generator = _topologyGeneratorFactory.Create(input.Endpoints.GetMainControlUnit());
            if (generator is null)
            {
                return [];
            }

            // Only predefined connections are given to the generator as fixed, so it builds the
            // rest around them.
            var preconfiguredConnections = input.Connections.Where(x => x.IsPredefined).ToArray();

            var madeConnections = generator.Generate(input.Endpoints, preconfiguredConnections, _arrangementInfoProvider, cancelToken);

            // The generated connections are copied into an array for the pipe input.
            DriveCliqConnection[] autoConnections = [.. madeConnections.Connections];
            return autoConnections;
        }

        #endregion

        #region helper private methods

        /// <summary>
        /// NotNullWhen(true) tells the compiler that input is non-null after a true result, so
        /// Validate can use it without further null checks.
        /// </summary>
        private static bool CheckInput([NotNullWhen(true)] TopologyValidatorInput? input)
        {
            //preconditions must hold
            if (input is null || input.Endpoints is null)
            {
                return false;
            }

            // At least one endpoint must be a control unit. A topology without one is not
            // validated at all.
            if (!input.Endpoints.Any(x => x.EndpointDevice.IsControlUnit()))
            {
                return false;
            }

            if (input.Connections is null)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Equals and HashCode

        public override bool Equals(object? obj)
        {
            return Equals(obj as TopologyValidationProvider);
        }

        public bool Equals(TopologyValidationProvider? other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null) return false;

            // Adapters and the generator factory are left out of equality, which matches Clone
            // sharing them between copies.
            return Equals(_arrangementInfoProvider, other._arrangementInfoProvider);
        }

        public override int GetHashCode() => HashCode.Combine(_arrangementInfoProvider);

        #endregion
    }
}
