/*
 * Holds an immutable snapshot of the gearbox settings that the controller publishes to the view,
 * together with the pending and error flags of the load-cycle service. Its value equality lets the
 * controller's property setter skip the change event when a rebuilt snapshot matches the previous
 * one. Equals checks every property; it compares the double values of the operating frequency and
 * service factor through Compare.Double.IsEqual and handles a missing service factor case by case.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.GearedMotor
{
    public class GearBoxPropertiesInformation : EqualityComparerBase<GearBoxPropertiesInformation>
    {
        public bool Pending { get; }
        
        public bool ErrorOccurred { get; }

        public GearboxType? RequiredGearboxType { get; }
        
        public bool DesignAccordingtoVDI { get; }
        
        public SZDouble OperatingFrequency { get; }
        
        /// <summary>
        /// When true, the controller put the motor's stored frequency into OperatingFrequency
        /// instead of the value computed from the load cycle.
        /// </summary>
        public bool CheckOverridenOperationFrequency { get; }
        
        public bool CheckOverridenServiceFactor { get; }
        
        public int SelectedDailyOperationTime { get; }
        
        /// <summary>
        /// The controller sets this to null unless the service factor is overridden and has a
        /// value.
        /// </summary>
        public NumericInputValue? ServiceFactor { get; }
        
        public MountingPositions RequiredMountingPosition { get; }
        
        public OutputSide RequiredOutputSide { get; }

        /// <summary>
        /// The parameters come in a different order from the properties, and
        /// customDailyOperationTime fills SelectedDailyOperationTime, so match arguments by name
        /// when constructing.
        /// </summary>
        public GearBoxPropertiesInformation(GearboxType? requiredGearboxType, bool designAccordingtoVDI, SZDouble operatingFrequency, int customDailyOperationTime, bool checkOverridenOperationFrequency, bool checkOverridenServiceFactor, NumericInputValue? serviceFactor, MountingPositions requiredMountingPositions, OutputSide requiredOutputSide, bool pending, bool errorOccurred)
        {
            Pending = pending;
            ErrorOccurred = errorOccurred;
            SelectedDailyOperationTime = customDailyOperationTime;
            RequiredGearboxType = requiredGearboxType;
            DesignAccordingtoVDI = designAccordingtoVDI;
            OperatingFrequency = operatingFrequency;
            CheckOverridenOperationFrequency = checkOverridenOperationFrequency;
            CheckOverridenServiceFactor = checkOverridenServiceFactor;
            ServiceFactor = serviceFactor;
            RequiredMountingPosition = requiredMountingPositions;
            RequiredOutputSide = requiredOutputSide;
        }

        /// <summary>
        /// Cheap flag and enum comparisons come first, and the first mismatch returns false. Only
        /// the double-valued members go through the comparison helper.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GearBoxPropertiesInformation other)
            {
                return false;
            }
            
            if (Pending != other.Pending)
            {
                return false;
            }

            if (ErrorOccurred != other.ErrorOccurred)
            {
                return false;
            }

            if (RequiredGearboxType != other.RequiredGearboxType)
            {
                return false;
            }

            if (DesignAccordingtoVDI != other.DesignAccordingtoVDI)
            {
                return false;
            }

            // Only the double inside each SZDouble is compared, through the helper, rather than
            // SZDouble's own equality.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(OperatingFrequency.Value, other.OperatingFrequency.Value))
            {
                return false;
            }

            if (CheckOverridenOperationFrequency != other.CheckOverridenOperationFrequency)
            {
                return false;
            }

            if (CheckOverridenServiceFactor != other.CheckOverridenServiceFactor)
            {
                return false;
            }

            if (SelectedDailyOperationTime != other.SelectedDailyOperationTime)
            {
                return false;
            }

            // Two null service factors count as equal, and so do two present factors without a
            // value. A null compared with a non-null one differs, as does an empty value compared
            // with a filled one. Two filled values are compared through the helper.
            if (ServiceFactor is not null && other.ServiceFactor is not null)
            {
                if (ServiceFactor.DomainValue.HasValue)
                {
                    if (other.ServiceFactor.DomainValue.HasValue)
                    {
                        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(ServiceFactor.DomainValue.Value, other.ServiceFactor.DomainValue.Value))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // this.ServiceFactor has value but other.ServiceFactor not
                        return false;
                    }
                }
                else if (other.ServiceFactor.DomainValue.HasValue)
                {
                    // other.ServiceFactor has value but this.ServiceFactor not
                    return false;
                }
            }
            else if (ServiceFactor is not null || other.ServiceFactor is not null)
            {
                // exactly one of this.ServiceFactor and other.ServiceFactor is NULL
                return false;
            }
            
            if (RequiredMountingPosition != other.RequiredMountingPosition)
            {
                return false;
            }

            if (RequiredOutputSide != other.RequiredOutputSide)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds up the hash codes of every member that Equals checks. A null ServiceFactor
        /// contributes 0.
        /// </summary>
        public override int GetHashCode() => Pending.GetHashCode() + ErrorOccurred.GetHashCode() + RequiredGearboxType.GetHashCode() + DesignAccordingtoVDI.GetHashCode() + OperatingFrequency.GetHashCode() + CheckOverridenOperationFrequency.GetHashCode() + CheckOverridenServiceFactor.GetHashCode() + SelectedDailyOperationTime.GetHashCode() + (ServiceFactor?.GetHashCode() ?? 0) + RequiredMountingPosition.GetHashCode() + RequiredOutputSide.GetHashCode();
    }
}
