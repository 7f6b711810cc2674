/*
 * Holds the description of a line module tied to a control unit. Every property is init-only, so
 * its value comes from the constructor default or an object initializer and is fixed after that.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons.ControlElectronics
{
    public sealed class LineModuleInfoForCU
    {
        public LineModuleInfoForCU()
        {
            this.Id = string.Empty;
            this.Name = string.Empty;
            this.FrameSize = string.Empty;
            this.ControlUnitId = string.Empty;
            // Defaults to one connection, not zero, so an object built without this value counts
            // as a single module. String properties start empty, not null.
            this.NumberOfParallelConnections = 1;
            this.OrderNumber = string.Empty;
        }

        public string Id { get; init; }

        public string Name { get; init; }

        public LineModule Type { get; init; }

        public bool IsDriveCliqCompatible { get; init; }

        public TypeOfConstruction TypeOfConstruction { get; init; }

        public StandardSupplySystem StandardSupplySystem { get; init; }

        public string FrameSize { get; init; }

        public string ControlUnitId { get; init; }

        public int NumberOfParallelConnections { get; init; }

        public CuSeparation CuSeparation { get; init; }

        public bool IsCuSupportsSinumerik { get; init; }

        public bool IsCuSyncNecessary { get; init; }

        public string OrderNumber { get; init; }
    }
}
