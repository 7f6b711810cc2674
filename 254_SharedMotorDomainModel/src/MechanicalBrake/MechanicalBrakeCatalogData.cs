/*
 * Describes one catalog brake as an immutable set of values: identifiers and text, two flags,
 * torque, inertia, timing, speed and working-capacity figures, and a speed-derating curve. Every
 * property is read-only and set once by the single constructor. Equals compares all nineteen
 * members: strings with string.Equals, flags directly, SZDouble values through Double.IsEqual and
 * the curve through the default equality comparer. The hash mixes the same nineteen members. Clone
 * hands over every value as it is except the curve, which is cloned so the copy does not share it.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.MechanicalBrake
{
    /// <summary>
    /// The four SZDouble? properties (HoldingTorque, BrakingTorqueMax, MaxSpeed and
    /// WorkingCapacityTillAirGapReadjustment) are declared as possibly absent, and the constructor
    /// accepts them without a value.
    /// </summary>
    public class MechanicalBrakeCatalogData : ICloneable<MechanicalBrakeCatalogData>, IEquatable<MechanicalBrakeCatalogData>
    {
        public string BrakeId { get; }

        public string ArticleNumber { get; }

        public string ShortOptions { get; }

        public bool MergeArticleNumber { get; }

        public string Name { get; }

        public bool FrictionLiningWearResistant { get; }

        public string SupplyVoltageSetup { get; }

        public SZDouble? HoldingTorque { get; }

        public SZDouble BrakingTorque { get; }

        public SZDouble? BrakingTorqueMax { get; }

        public SZDouble Inertia { get; }

        public SZDouble BrakeApplicationTime1 { get; }

        public SZDouble BrakeApplicationTime2 { get; }

        public SZDouble BrakeReleaseTime { get; }

        public SZDouble? MaxSpeed { get; }

        public SZDouble? WorkingCapacityTillAirGapReadjustment { get; }

        public SZDouble WorkingCapacityTillReplacement { get; }

        public SZDouble WorkingCapacityPerBrakingOperation { get; }

        public CurveData2D DeratingCurveForSpeed { get; }

        /// <summary>
        /// Assigns the arguments as given, with no validation. The curve is stored by reference, so
        /// the caller's instance is shared unless the caller passes a copy.
        /// </summary>
        public MechanicalBrakeCatalogData(
            string brakeId,
            string articleNumber,
            string shortOptions,
            bool mergeArticleNumber,
            string name, 
            bool frictionLiningWearResistant,
            string supplyVoltageSetup,
            SZDouble? holdingTorque, 
            SZDouble brakingTorque,
            SZDouble? brakingTorqueMax,
            SZDouble inertia,
            SZDouble brakeApplicationTime1,
            SZDouble brakeApplicationTime2,
            SZDouble brakeReleaseTime,
            SZDouble? maxSpeed,
            SZDouble? workingCapacityTillAirGapReadjustment,
            SZDouble workingCapacityTillReplacement,
            SZDouble workingCapacityPerBrakingOperation,
            CurveData2D deratingCurveForSpeed)
        {
	        BrakeId = brakeId;
	        ArticleNumber = articleNumber;
	        ShortOptions = shortOptions;
	        MergeArticleNumber = mergeArticleNumber;
	        Name = name;
	        FrictionLiningWearResistant = frictionLiningWearResistant;
	        SupplyVoltageSetup = supplyVoltageSetup;
	        HoldingTorque = holdingTorque;
	        BrakingTorque = brakingTorque;
	        BrakingTorqueMax = brakingTorqueMax;
	        Inertia = inertia;
	        BrakeApplicationTime1 = brakeApplicationTime1;
	        BrakeApplicationTime2 = brakeApplicationTime2;
	        BrakeReleaseTime = brakeReleaseTime;
	        MaxSpeed = maxSpeed;
	        WorkingCapacityTillAirGapReadjustment = workingCapacityTillAirGapReadjustment;
	        WorkingCapacityTillReplacement = workingCapacityTillReplacement;
	        WorkingCapacityPerBrakingOperation = workingCapacityPerBrakingOperation;
	        DeratingCurveForSpeed = deratingCurveForSpeed;
        }

        /// <summary>
        /// Only the curve is cloned, through ?. so that a null curve stays null; the strings and
        /// SZDouble values are passed on as they are.
        /// </summary>
        public MechanicalBrakeCatalogData Clone()
        {
        	return new MechanicalBrakeCatalogData(BrakeId,
	        	ArticleNumber,
	        	ShortOptions,
	        	MergeArticleNumber,
	        	Name, 
	        	FrictionLiningWearResistant,
	        	SupplyVoltageSetup,
	        	HoldingTorque, 
	        	BrakingTorque,
	        	BrakingTorqueMax,
	        	Inertia,
	        	BrakeApplicationTime1,
	        	BrakeApplicationTime2,
	        	BrakeReleaseTime,
	        	MaxSpeed,
	        	WorkingCapacityTillAirGapReadjustment,
	        	WorkingCapacityTillReplacement,
	        	WorkingCapacityPerBrakingOperation,
	        	DeratingCurveForSpeed?.Clone());
        }

        /// <summary>
        /// The as cast turns null and objects of other types into null, which the typed overload
        /// rejects.
        /// </summary>
        public override bool Equals(object obj)
        {
	        return Equals(obj as MechanicalBrakeCatalogData);
        }
        
        /// <summary>
        /// Checks the members in declaration order and returns false at the first difference.
        /// Static string.Equals compares ordinally and case-sensitively, and two null strings count
        /// as equal, so "abc" and "ABC" as BrakeId make two entries unequal.
        /// </summary>
        public bool Equals(MechanicalBrakeCatalogData other)
        {
	        if (other == null)
		        return false;
	        
	        if (!string.Equals(BrakeId, other.BrakeId))
		        return false;
	        
	        if (!string.Equals(ArticleNumber, other.ArticleNumber))
		        return false;
	        
	        if (!string.Equals(ShortOptions, other.ShortOptions))
		        return false;
	        
	        if (MergeArticleNumber != other.MergeArticleNumber)
		        return false;
        	
	        if (!string.Equals(Name, other.Name))
		        return false;
	        
	        if (FrictionLiningWearResistant != other.FrictionLiningWearResistant)
		        return false;
	        
	        if (!string.Equals(SupplyVoltageSetup, other.SupplyVoltageSetup))
		        return false;
	        
	        if (!Double.IsEqual(HoldingTorque, other.HoldingTorque)) 
		        return false;
	        
	        if (!Double.IsEqual(BrakingTorque, other.BrakingTorque)) 
		        return false;
	        
	        if (!Double.IsEqual(BrakingTorqueMax, other.BrakingTorqueMax)) 
		        return false;
	        
	        if (!Double.IsEqual(Inertia, other.Inertia)) 
		        return false;
	        
	        if (!Double.IsEqual(BrakeApplicationTime1, other.BrakeApplicationTime1)) 
		        return false;
	        
	        if (!Double.IsEqual(BrakeApplicationTime2, other.BrakeApplicationTime2)) 
		        return false;
	        
	        if (!Double.IsEqual(BrakeReleaseTime, other.BrakeReleaseTime)) 
		        return false;
	        
	        if (!Double.IsEqual(MaxSpeed, other.MaxSpeed)) 
		        return false;
	        
	        if (!Double.IsEqual(WorkingCapacityTillAirGapReadjustment, other.WorkingCapacityTillAirGapReadjustment)) 
		        return false;
	        
	        if (!Double.IsEqual(WorkingCapacityTillReplacement, other.WorkingCapacityTillReplacement)) 
		        return false;
	        
	        if (!Double.IsEqual(WorkingCapacityPerBrakingOperation, other.WorkingCapacityPerBrakingOperation)) 
		        return false;
	        
	        // The comparer is typed on the curve's generic base CurveData<CurvePoint2D,
	        // CurveData2D>, so it applies that type's equality; two null curves are equal, and a
	        // null curve against a non-null one is not.
	        if (!EqualityComparer<CurveData<CurvePoint2D, CurveData2D>>.Default.Equals(DeratingCurveForSpeed,
		        other.DeratingCurveForSpeed)) 
		        return false;
	        
	        return true;
        }

        /// <summary>
        /// Folds the same nineteen members into one HashCode, in the same order that Equals checks
        /// them.
        /// </summary>
        public override int GetHashCode()
        {
	        HashCode hash = new HashCode();
	        hash.Add(BrakeId);
	        hash.Add(ArticleNumber);
	        hash.Add(ShortOptions);
			hash.Add(MergeArticleNumber);
	        hash.Add(Name);
	        hash.Add(FrictionLiningWearResistant);
	        hash.Add(SupplyVoltageSetup);
	        hash.Add(HoldingTorque);
	        hash.Add(BrakingTorque);
	        hash.Add(BrakingTorqueMax);
	        hash.Add(Inertia);
	        hash.Add(BrakeApplicationTime1);
	        hash.Add(BrakeApplicationTime2);
	        hash.Add(BrakeReleaseTime);
	        hash.Add(MaxSpeed);
	        hash.Add(WorkingCapacityTillAirGapReadjustment);
	        hash.Add(WorkingCapacityTillReplacement);
	        hash.Add(WorkingCapacityPerBrakingOperation);
	        // The default comparer returns 0 for a null curve, so a brake without a derating curve
	        // still hashes without throwing.
	        hash.Add(EqualityComparer<CurveData2D>.Default.GetHashCode(DeratingCurveForSpeed));
	        return hash.ToHashCode();
        }
    }
}
