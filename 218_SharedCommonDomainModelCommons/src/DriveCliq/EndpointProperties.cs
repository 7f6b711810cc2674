/*
 * Declares typed keys for endpoint properties. Each descriptor's type argument fixes the value
 * type stored under it, and its key string comes from `nameof`. For example, Axes is keyed by
 * "Axes" and holds an AxesForDriveCliq.
 */
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons.DriveCliq
{
    public static class EndpointProperties
    {
        /// <summary>
        /// Renaming any field here also changes its key string, because each key is taken from its
        /// own field name.
        /// </summary>
        public static readonly PropertyDescriptor<AxesForDriveCliq> Axes = new(nameof(Axes));
        public static readonly PropertyDescriptor<AxisForDriveCliq> Axis = new(nameof(Axis));
        public static readonly PropertyDescriptor<string> ConverterOrderNumber = new(nameof(ConverterOrderNumber));
        /// <summary>
        /// Nullable, so a series id that is present can be told apart from one that is missing.
        /// </summary>
        public static readonly PropertyDescriptor<int?> ConverterSeriesId = new(nameof(ConverterSeriesId));
        public static readonly PropertyDescriptor<CpuType> CpuType = new(nameof(CpuType));
        public static readonly PropertyDescriptor<DriveCliqEncoderType> EncoderType = new(nameof(EncoderType));
        public static readonly PropertyDescriptor<string> Id4PredefinedConnections = new(nameof(Id4PredefinedConnections));
        /// <summary>
        /// Maps each combi slot type to the axis assigned to it.
        /// </summary>
        public static readonly PropertyDescriptor<IReadOnlyDictionary<CombiSlotType, AxisForDriveCliq>> InternalAxes = new(nameof(InternalAxes));
        public static readonly PropertyDescriptor<int> InternalId = new(nameof(InternalId));
        public static readonly PropertyDescriptor<string> LineModuleId = new(nameof(LineModuleId));
        public static readonly PropertyDescriptor<double> LineModuleSamplingTime = new(nameof(LineModuleSamplingTime));
        public static readonly PropertyDescriptor<int> MaxInternalAxisCount = new(nameof(MaxInternalAxisCount));
        public static readonly PropertyDescriptor<string> SingleAxisParticipantId = new(nameof(SingleAxisParticipantId));
        public static readonly PropertyDescriptor<string> PrimaryOrderNumber = new(nameof(PrimaryOrderNumber));
    }
}
