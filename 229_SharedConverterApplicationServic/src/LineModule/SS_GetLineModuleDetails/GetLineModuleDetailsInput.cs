using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails
{
    /// <summary>
    /// Input DTO for the Get LineModule Details application service.
    /// </summary>
    public class GetLineModuleDetailsInput : ConverterInputBase<GetLineModuleDetailsInput>
    {
        /// <summary>
        /// LineModule for which details are requested.
        /// </summary>
        public ILineModuleData LineModuleData { get; }

        /// <summary>
        /// OrderNumber of the LineModule for which details are requested.
        /// </summary>
        public string? OrderNumber { get; }

        /// <summary>
        /// Line Module Series name.
        /// </summary>
        public string? Series { get; }

        /// <summary>
        /// Defines the configuration input builder.
        /// </summary>
        public IConfigInputBuilder? ConfigInputBuilder { get; }

        /// <summary>
        /// Defines DCLink configuration option.
        /// </summary>
        public DcLinkDataInput? DcLinkDataInput { get; }

        /// <summary>
        /// Defines cable configuration option for Line Module. 
        /// </summary>
        public ICableDataForLineModule? CableDataForLineModule { get; }

        /// <summary>
        /// Indicates user selection of base type list.
        /// </summary>
        public bool UserSelectionOnBaseTypeList { get; }

        /// <summary>
        /// Combi assigned sl type for each axis.(AxisId,CombiSlotType)
        /// </summary>
        public Dictionary<string, CombiSlotType>? CombiAssignedAxisIds { get; }

        /// <summary>
        /// Flag tells whether to remove internal capacities to base type limit.
        /// </summary>
        public bool ShouldRemoveInternalCapacities { get; }

        /// <summary>
        /// Flag tells whether to skip the checking of consequences logic conditions or not. Used only for calculation of Base-Type.
        /// </summary>
        public bool IgnoreCheck { get; }

        /// <summary>
        /// Contains Motor Module related data those support only in case of Line Module Combi.
        /// </summary>
        public IMotorModuleDataForLineModuleCombi? MotorModuleDataForLineModuleCombi { get; }

        /// <summary>
        /// Contains axis data useful for validation for upgrade, downgrade and rechecking of converter combi derivatives.
        /// </summary>
        public AxisValidationInputForDetails? AxisValidationInput { get; }

        /// <summary>
        /// Flag tells among SS derivatives, LineModule BaseType is changed to its Successor or not.
        /// </summary>
        public bool CombiBaseTypeChanged { get; }

        /// <summary>
        /// Holds CpuPulseFrequencyLimit data for LineModuleCombi
        /// </summary>
        public ICpuPulseFrequencyLimitForConverter? CpuPulseFrequencyLimitForConverter { get; }

        /// <summary>
        /// Number of parallel connections for Line Module Combi.
        /// </summary>
        public int NumberOfParallelConnections { get; }

        /// <summary>
        /// Constructor for creating a instance of <see cref="GetLineModuleDetailsInput"/> with all parameters.
        /// </summary>
        public GetLineModuleDetailsInput(string orderNumber, ILineModuleData lineModuleData, string series, IConfigInputBuilder configInputBuilder,
            DcLinkDataInput dcLinkDataInput, ICableDataForLineModule cableDataForLineModule, bool userSelectionOnBaseTypeList,
            Dictionary<string, CombiSlotType>? combiAssignedAxisIds, bool shouldRemoveInternalCapacities, bool ignoreCheck,
            IMotorModuleDataForLineModuleCombi motorModuleDataForLineModuleCombi, AxisValidationInputForDetails axisValidationInput,
            bool combiBaseTypeChanged, ICpuPulseFrequencyLimitForConverter cpuPulseFrequencyLimitForConverter, int numberOfParallelConnections)
        {
            // Every argument is stored as given, with no null checks, so the nullable properties
            // are null whenever the caller passes null, even for the parameters declared
            // non-nullable.
            OrderNumber = orderNumber;
            LineModuleData = lineModuleData;
            Series = series;
            ConfigInputBuilder = configInputBuilder;
            DcLinkDataInput = dcLinkDataInput;
            CableDataForLineModule = cableDataForLineModule;
            UserSelectionOnBaseTypeList = userSelectionOnBaseTypeList;
            CombiAssignedAxisIds = combiAssignedAxisIds;
            ShouldRemoveInternalCapacities = shouldRemoveInternalCapacities;
            IgnoreCheck = ignoreCheck;
            MotorModuleDataForLineModuleCombi = motorModuleDataForLineModuleCombi;
            AxisValidationInput = axisValidationInput;
            CombiBaseTypeChanged = combiBaseTypeChanged;
            CpuPulseFrequencyLimitForConverter = cpuPulseFrequencyLimitForConverter;
            NumberOfParallelConnections = numberOfParallelConnections;
        }

        /// <summary>
        /// Value comparison over all fifteen properties, so two inputs built from equal data count
        /// as equal even when they are different instances. Any property added to this class has to
        /// be added here, in GetHashCode and in Clone alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An object of another type makes the cast yield null, and the null check below turns
            // that into false instead of an exception.
            GetLineModuleDetailsInput? inputData = obj as GetLineModuleDetailsInput;
            // CableDataForLineModule is compared through the default equality comparer, while the
            // other reference members go through ObjectsEqual. CombiAssignedAxisIds is compared
            // entry by entry, so two separate dictionaries with the same axis ids and slot types
            // count as equal.
            return inputData != null &&
                string.Equals(OrderNumber, inputData.OrderNumber) &&
                ObjectExtensions.ObjectsEqual(LineModuleData, inputData.LineModuleData) &&
                string.Equals(Series, inputData.Series) &&
                ObjectExtensions.ObjectsEqual(ConfigInputBuilder, inputData.ConfigInputBuilder) &&
                ObjectExtensions.ObjectsEqual(DcLinkDataInput, inputData.DcLinkDataInput) &&
                EqualityComparer<ICableDataForLineModule>.Default.Equals(CableDataForLineModule, inputData.CableDataForLineModule) &&
                UserSelectionOnBaseTypeList.Equals(inputData.UserSelectionOnBaseTypeList) &&
                ObjectExtensions.DictionariesEqual(CombiAssignedAxisIds, inputData.CombiAssignedAxisIds) &&
                ShouldRemoveInternalCapacities.Equals(inputData.ShouldRemoveInternalCapacities) &&
                IgnoreCheck.Equals(inputData.IgnoreCheck) &&
                ObjectExtensions.ObjectsEqual(MotorModuleDataForLineModuleCombi, inputData.MotorModuleDataForLineModuleCombi) &&
                ObjectExtensions.ObjectsEqual(AxisValidationInput, inputData.AxisValidationInput) &&
                CombiBaseTypeChanged == inputData.CombiBaseTypeChanged &&
                ObjectExtensions.ObjectsEqual(CpuPulseFrequencyLimitForConverter, inputData.CpuPulseFrequencyLimitForConverter) &&
                NumberOfParallelConnections.Equals(inputData.NumberOfParallelConnections);
        }

        /// <summary>
        /// The members added here mirror the ones compared in Equals, so inputs that compare equal
        /// also give equal hash codes, as long as each member's own hash follows its equality.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(OrderNumber);
            hash.Add(LineModuleData);
            hash.Add(Series);
            hash.Add(ConfigInputBuilder);
            hash.Add(DcLinkDataInput);
            hash.Add(CableDataForLineModule);
            hash.Add(UserSelectionOnBaseTypeList);
            // The dictionary is hashed by its contents rather than by reference, which matches the
            // entry-by-entry comparison in Equals. A null dictionary adds a null value, so it
            // hashes consistently too.
            hash.Add(CombiAssignedAxisIds?.GetEnumerableHashCode());
            hash.Add(ShouldRemoveInternalCapacities);
            hash.Add(IgnoreCheck);
            hash.Add(MotorModuleDataForLineModuleCombi);
            hash.Add(AxisValidationInput);
            hash.Add(CombiBaseTypeChanged);
            hash.Add(CpuPulseFrequencyLimitForConverter);
            hash.Add(NumberOfParallelConnections);
            return hash.ToHashCode();
        }

        /// <summary>
        /// The copy is deep wherever a member can be cloned, so changes made to the clone's parts
        /// do not reach the original. Strings, flags and the connection count are immutable or
        /// value types, so they are passed through unchanged.
        /// </summary>
        public override GetLineModuleDetailsInput Clone()
        {
            // CloneSafe is applied to members that may be null. The axis dictionary is copied into
            // a new instance, so adding or removing entries on one object never changes the other;
            // a null dictionary stays null.
            GetLineModuleDetailsInput getLineModuleDetailsInput = new GetLineModuleDetailsInput(OrderNumber, LineModuleData.CloneSafe(),
                Series, ConfigInputBuilder.CloneSafe(), DcLinkDataInput.CloneSafe(),
                CableDataForLineModule.CloneSafe(), UserSelectionOnBaseTypeList,
                CombiAssignedAxisIds != null ? new Dictionary<string, CombiSlotType>(CombiAssignedAxisIds) : null,
                ShouldRemoveInternalCapacities, IgnoreCheck, MotorModuleDataForLineModuleCombi.CloneSafe(),
                AxisValidationInput.CloneSafe(), CombiBaseTypeChanged,
                CpuPulseFrequencyLimitForConverter.CloneSafe(), NumberOfParallelConnections);
            return getLineModuleDetailsInput;
        }
    }
}
