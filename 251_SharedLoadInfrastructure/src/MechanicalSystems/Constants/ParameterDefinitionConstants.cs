/*
 * Supplies shared ParameterDefinition objects for the mechanical-system calculators. Each one
 * describes one input by name, group, display text ID, unit symbol, unit group, limits, default
 * and optional flag. Every public property is expression-bodied, so each read runs a fresh
 * ParameterDefinitionBuilder chain and returns what that Build call produces; nothing is cached
 * between reads. Several properties reuse one WithName value, such as Mass, InertiaWheel,
 * NumberOfWheels, FrictionCoefficient and DiameterDrive, and differ only in group, display ID,
 * limits or rules, so a caller picks a variant by property, not by name. Read-only and hidden
 * rules point at other parameters through name strings and selector keys. The private helpers at
 * the end build the preset-value lists that some definitions offer.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.Infrastructure.MechanicalSystems.Constants
{
    /// <summary>
    /// Constant definitions of parameters, which are used in more than one calculator.
    /// </summary>
    public static class ParameterDefinitionConstants
    {
        /// <summary>
        /// Baseline mass entry: optional, default 0 kg, range 0 to 999999.9. The FrictionalMass
        /// definitions name a parameter "Mass" in their min/max dependency, and that name matches
        /// this property and each variant below that reuses it.
        /// </summary>
        public static ParameterDefinition Mass => new ParameterDefinitionBuilder()
                .WithName("Mass")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_InternalMass")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("internal")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.kg)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Same name, group, limits and scripted symbol as Mass; only the display text ID differs.
        /// Anything that looks parameters up by name cannot tell the two apart.
        /// </summary>
        public static ParameterDefinition MassWithoutMotorMass => new ParameterDefinitionBuilder()
                .WithName("Mass")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_InternalMass_Without_MotorMass")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("internal")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.kg)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Differs from Mass in its display ID and in the scripted symbol "sheave". It still
        /// carries the name Mass, so the Mass-named dependencies in this class match it as well.
        /// </summary>
        public static ParameterDefinition MassOfSheave => new ParameterDefinitionBuilder()
                .WithName("Mass")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_InternalMass_MassOfSheave")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("sheave")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.kg)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Mass variant for the travelling trolley. It keeps the scripted symbol "internal" of Mass
        /// and changes only the display ID.
        /// </summary>
        public static ParameterDefinition Mass_TravellingTrolley => new ParameterDefinitionBuilder()
                .WithName("Mass")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_InternalMass_TravellingTrolley")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("internal")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.kg)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Named MassOfOneMotor rather than Mass, so the FrictionalMass min/max dependency, which
        /// names "Mass", does not point at it.
        /// </summary>
        public static ParameterDefinition MassOfTheMotor => new ParameterDefinitionBuilder()
                .WithName("MassOfOneMotor")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_MassOfTheMotor")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("motor")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.kg)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Chain-conveyor variant of Mass with scripted symbol "chain".
        /// FrictionalMass_ChainConveyor links its limits to the name Mass, which this variant
        /// carries.
        /// </summary>
        public static ParameterDefinition Mass_ChainConveyor => new ParameterDefinitionBuilder()
               .WithName("Mass")
               .WithGroup("ID_Masses")
               .WithDisplayName("ID_Mechanics_InternalMass_ChainConveyor")
               .WithUnitSymbol("m")
               .WithUnitSymbolScripted("chain")
               .WithUnitGroupId(UnitGroupId.Mass)
               .WithMinValue(0)
               .WithMaxValue(999999.9)
               .WithDefaultValue(0)
               .WithDefaultUnitId(UnitId.kg)
               .WithIsOptional(true)
               .Build();

        /// <summary>
        /// Belt-conveyor variant of Mass with scripted symbol "belt", the counterpart that
        /// FrictionalMass_BeltConveyor links to by the name Mass.
        /// </summary>
        public static ParameterDefinition Mass_BeltConveyor => new ParameterDefinitionBuilder()
               .WithName("Mass")
               .WithGroup("ID_Masses")
               .WithDisplayName("ID_Mechanics_InternalMass_BeltConveyor")
               .WithUnitSymbol("m")
               .WithUnitSymbolScripted("belt")
               .WithUnitGroupId(UnitGroupId.Mass)
               .WithMinValue(0)
               .WithMaxValue(999999.9)
               .WithDefaultValue(0)
               .WithDefaultUnitId(UnitId.kg)
               .WithIsOptional(true)
               .Build();

        /// <summary>
        /// Unlike the other Mass variants, this one sits in group ID_Friction instead of ID_Masses
        /// and shows the belt-mass display ID. It matches FrictionalMass_FeedDrive, which is also
        /// grouped under ID_Friction.
        /// </summary>
        public static ParameterDefinition Mass_FeedDrive => new ParameterDefinitionBuilder()
               .WithName("Mass")
               .WithGroup("ID_Friction")
               .WithDisplayName("ID_Mechanics_BeltMass")
               .WithUnitSymbol("m")
               .WithUnitSymbolScripted("belt")
               .WithUnitGroupId(UnitGroupId.Mass)
               .WithMinValue(0)
               .WithMaxValue(999999.9)
               .WithDefaultValue(0)
               .WithDefaultUnitId(UnitId.kg)
               .WithIsOptional(true)
               .Build();

        /// <summary>
        /// Carriage mass under its own name, MassOfCarriage. The limits, default and kg unit are
        /// the same as Mass.
        /// </summary>
        public static ParameterDefinition MassOfCarriage => new ParameterDefinitionBuilder()
                .WithName("MassOfCarriage")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_CarriageMass")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("carriage")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.kg)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Unlike the neighbouring mass entries, this chain never calls WithDefaultValue or
        /// WithIsOptional. The payload therefore carries no default value, and any default for the
        /// optional flag comes from the builder.
        /// </summary>
        public static ParameterDefinition PayLoad => new ParameterDefinitionBuilder()
                .WithName("PayLoad")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_SteadyPayload")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("payload")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultUnitId(UnitId.kg)
                .Build();

        /// <summary>
        /// Chain frictional mass. Its limits are linked to the parameter named Mass, and it offers
        /// two selector keys, ByRatio and SpecificValue. The read-only rule lists only ByRatio for
        /// the FrictionalMass selector, so the value is editable under SpecificValue.
        /// RatioOfChainMassContributing is hidden under SpecificValue, so each key leaves exactly
        /// one of the pair editable.
        /// </summary>
        public static ParameterDefinition FrictionalMass_ChainConveyor => new ParameterDefinitionBuilder()
                .WithName("FrictionalMass")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_ChainFrictionalMass")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("chain,fr")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg)
                .WithMinMaxDependencyValue(new MinMaxDependencyValue("Mass", string.Empty))
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionalMass", new List<string> { "ByRatio" })))
                .WithSelectorValues(new List<SelectorValue>
                {
                    new("ByRatio", "ID_ByRatio_SlidingMass"),
                    new("SpecificValue", "ID_SpecificValue_SlidingMass"),
                })
                .Build();

        /// <summary>
        /// Same rules as FrictionalMass_ChainConveyor: min/max linked to Mass, read-only under
        /// ByRatio, selector keys ByRatio and SpecificValue. Only the display ID and the scripted
        /// symbol "belt,fr" differ. RatioOfBeltMassContributing is the ratio entry hidden under
        /// SpecificValue.
        /// </summary>
        public static ParameterDefinition FrictionalMass_BeltConveyor => new ParameterDefinitionBuilder()
                .WithName("FrictionalMass")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_BeltFrictionalMass")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("belt,fr")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg)
                .WithMinMaxDependencyValue(new MinMaxDependencyValue("Mass", string.Empty))
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionalMass", new List<string> { "ByRatio" })))
                .WithSelectorValues(new List<SelectorValue>
                {
                    new("ByRatio", "ID_ByRatio_SlidingMass"),
                    new("SpecificValue", "ID_SpecificValue_SlidingMass")
                })
                .Build();

        /// <summary>
        /// Copy of FrictionalMass_BeltConveyor placed in group ID_Friction, matching Mass_FeedDrive
        /// and RatioOfBeltMassContributing_FeedDrive, which also use that group.
        /// </summary>
        public static ParameterDefinition FrictionalMass_FeedDrive => new ParameterDefinitionBuilder()
                .WithName("FrictionalMass")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_BeltFrictionalMass")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("belt,fr")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg)
                .WithMinMaxDependencyValue(new MinMaxDependencyValue("Mass", string.Empty))
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionalMass", new List<string> { "ByRatio" })))
                .WithSelectorValues(new List<SelectorValue>
                {
                    new("ByRatio", "ID_ByRatio_SlidingMass"),
                    new("SpecificValue", "ID_SpecificValue_SlidingMass")
                })
                .Build();

        /// <summary>
        /// The only non-angle definition here whose range goes below zero. Its minimum is
        /// -999999.9, so a compensation force of either sign passes the limits. Unit group Force,
        /// default unit N.
        /// </summary>
        public static ParameterDefinition WeightCompensation => new ParameterDefinitionBuilder()
                .WithName("WeightCompensation")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_WeightCompensation")
                .WithUnitSymbol("F")
                .WithUnitSymbolScripted("comp")
                .WithUnitGroupId(UnitGroupId.Force)
                .WithMinValue(-999999.9)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.N)
                .Build();

        /// <summary>
        /// Spindle inertia made read-only through HiddenReadOnlyType.True with an empty
        /// DependencyValue. SpindleMomentOfInertiaRequired below reuses the same name as an
        /// editable, non-optional entry with the general inertia flag set.
        /// </summary>
        public static ParameterDefinition SpindleMomentOfInertia => new ParameterDefinitionBuilder()
                .WithName("SpindleMomentOfInertia")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_SpindleMomentOfInertia")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("sp")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithReadOnlyValue(new ReadOnlyValue
                (
                    HiddenReadOnlyType.True,
                    new DependencyValue())) //No dependency -> always readonly
                .Build();

        /// <summary>
        /// Inclination angle limited to -90 to 90 degrees, default 0. Unlike most symbols, the
        /// scripted symbol is passed explicitly as an empty string.
        /// </summary>
        public static ParameterDefinition Angle  => new ParameterDefinitionBuilder()
                .WithName("Angle")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_AngleOfInclination")
                .WithUnitSymbol("α")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Angle)
                .WithMinValue(-90)
                .WithMaxValue(90)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.Degree)
                .Build();

        /// <summary>
        /// Same limits and name as Angle, with the display ID for the payload's inclination used by
        /// the feed drive.
        /// </summary>
        public static ParameterDefinition Angle_FeedDrive => new ParameterDefinitionBuilder()
                .WithName("Angle")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_AngleOfInclinationPayload")
                .WithUnitSymbol("α")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Angle)
                .WithMinValue(-90)
                .WithMaxValue(90)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.Degree)
                .Build();

        /// <summary>
        /// Starting angle over a full turn, 0 to 360 degrees. It is one of the two definitions in
        /// this class that set an info tooltip ID; TotalMass and TotalInertia also set one.
        /// </summary>
        public static ParameterDefinition StartingAngularPosition => new ParameterDefinitionBuilder()
              .WithName("StartingAngularPosition")
              .WithGroup("ID_Mechanics")
              .WithDisplayName("ID_Mechanics_StartingAngularPosition")
              .WithInfoTooltip("ID_Mechanics_StartingAngularPositionInfoTooltip")
              .WithUnitSymbol("φ")
              .WithUnitSymbolScripted("0")
              .WithUnitGroupId(UnitGroupId.Angle)
              .WithMinValue(0)
              .WithMaxValue(360)
              .WithDefaultValue(0)
              .WithIsOptional(true)
              .WithDefaultUnitId(UnitId.Degree)
              .Build();

        /// <summary>
        /// Tilting angle named TiltingAngle, -90 to 90 degrees. This chain does not call
        /// WithUnitSymbolScripted, so only the plain symbol is set.
        /// </summary>
        public static ParameterDefinition RotaryTableTilting => new ParameterDefinitionBuilder()
                .WithName("TiltingAngle")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_TiltingAngle")
                .WithUnitSymbol("ß")
                .WithUnitGroupId(UnitGroupId.Angle)
                .WithMinValue(-90)
                .WithMaxValue(90)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.Degree)
                .Build();

        /// <summary>
        /// General friction torque in Nm, optional, default 0. The belt-conveyor and
        /// rack-and-pinion variants below share the name FrictionTorque and differ only in display
        /// ID.
        /// </summary>
        public static ParameterDefinition FrictionTorque => new ParameterDefinitionBuilder()
                .WithName("FrictionTorque")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_FrictionTorque")
                .WithUnitSymbol("M")
                .WithUnitSymbolScripted("fr")
                .WithUnitGroupId(UnitGroupId.Torque)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.Nm)
                .Build();

        /// <summary>
        /// Friction torque variant whose display ID refers to a wheel. The limits and units match
        /// FrictionTorque.
        /// </summary>
        public static ParameterDefinition FrictionTorque_BeltConveyor => new ParameterDefinitionBuilder()
                .WithName("FrictionTorque")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_FrictionTorqueWheel")
                .WithUnitSymbol("M")
                .WithUnitSymbolScripted("fr")
                .WithUnitGroupId(UnitGroupId.Torque)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.Nm)
                .Build();

        /// <summary>
        /// Rack-and-pinion variant of FrictionTorque. Only the display ID differs.
        /// </summary>
        public static ParameterDefinition FrictionTorque_RackAndPinion => new ParameterDefinitionBuilder()
                .WithName("FrictionTorque")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_FrictionTorque_RackAndPinion")
                .WithUnitSymbol("M")
                .WithUnitSymbolScripted("fr")
                .WithUnitGroupId(UnitGroupId.Torque)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.Nm)
                .Build();

        /// <summary>
        /// Gear-ratio variant. It sets no group, does not call WithIsOptional, and uses a display
        /// ID from the ID_GearRatio family, like GearRatio, Eta_F and Inertia_Gear.
        /// </summary>
        public static ParameterDefinition FrictionTorque_Gear => new ParameterDefinitionBuilder()
                .WithName("FrictionTorque")
                .WithDisplayName("ID_GearRatio_FrictionTorque")
                .WithUnitSymbol("M")
                .WithUnitSymbolScripted("fr")
                .WithUnitGroupId(UnitGroupId.Torque)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.Nm)
                .Build();

        /// <summary>
        /// Extra counter force in N, optional, range 0 to 999999.9. The minimum of 0 keeps negative
        /// entries out of range, unlike WeightCompensation.
        /// </summary>
        public static ParameterDefinition AdditionalCounterForce => new ParameterDefinitionBuilder()
                .WithName("AdditionalCounterForce")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_AdditionalCounterForce")
                .WithUnitSymbol("F")
                .WithUnitSymbolScripted("counter")
                .WithUnitGroupId(UnitGroupId.Force)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.N)
                .Build();

        /// <summary>
        /// Efficiency has no unit group and no default unit, so it is a plain ratio. The minimum is
        /// 0.001 rather than 0, which keeps a zero efficiency out of range. The default of 1 is the
        /// top of the range.
        /// </summary>
        public static ParameterDefinition Efficiency => new ParameterDefinitionBuilder()
                .WithName("Efficiency")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_EfficiencyOfTheMechanicalSystem")
                .WithUnitSymbol("η")
                .WithUnitSymbolScripted("mech")
                .WithMinValue(0.001)
                .WithMaxValue(1)
                .WithDefaultValue(1)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Same limits and name as Efficiency; only the display ID differs.
        /// EfficiencyOfOneChainLoop is a separate entry with its own name.
        /// </summary>
        public static ParameterDefinition Efficiency_Conveyor => new ParameterDefinitionBuilder()
               .WithName("Efficiency")
               .WithGroup("ID_Friction")
               .WithDisplayName("ID_Mechanics_EfficiencyOfTheMechanicalSystemWithoutChainLoops")
               .WithUnitSymbol("η")
               .WithUnitSymbolScripted("mech")
               .WithMinValue(0.001)
               .WithMaxValue(1)
               .WithDefaultValue(1)
               .WithIsOptional(true)
               .Build();

        /// <summary>
        /// Wheel inertia in kg·m², with the general inertia calculation flag set. InertiaOneWheel
        /// below runs the same builder chain step for step.
        /// </summary>
        public static ParameterDefinition InertiaWheel => new ParameterDefinitionBuilder()
                .WithName("InertiaWheel")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_MomentOfInertia_One_Wheel")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("wheel")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithIsGeneralInertiaCalculationEnabledValue(true)
                .Build();

        /// <summary>
        /// Wheel count stored under the name NumberOfWheels, integer, default 2, minimum 0. Three
        /// other properties here also use that name with different limits: SprocketsNumber,
        /// NumberOfWheels and NumberOfWheelsReadOnly.
        /// </summary>
        public static ParameterDefinition WheelsNumber => new ParameterDefinitionBuilder()
                .WithName("NumberOfWheels")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_NumberOfWheels")
                .WithUnitSymbol("N")
                .WithUnitSymbolScripted("wheel")
                .WithUnitGroupId(UnitGroupId.PlainDimensionLess)
                .WithMinValue(0)
                .WithMaxValue(999999.0)
                .WithDefaultValue(2)
                .WithIsOptional(true)
                .WithIsInteger(true)
                .WithDefaultUnitId(UnitId.PlainDimensionLess)
                .Build();
        /// <summary>
        /// Same chain as InertiaWheel, with identical name, display ID, limits and flags, exposed
        /// under a second property name.
        /// </summary>
        public static ParameterDefinition InertiaOneWheel => new ParameterDefinitionBuilder()
                .WithName("InertiaWheel")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_MomentOfInertia_One_Wheel")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("wheel")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithIsGeneralInertiaCalculationEnabledValue(true)
                .Build();

        /// <summary>
        /// Pinion inertia under the name InertiaWheel, with the selector keys SpecificValue, ByMass
        /// and ByDensity. It is read-only under ByMass and ByDensity and editable only under
        /// SpecificValue. PinionDensity, MassOfOnePinion, NumberOfPinions and
        /// HeightOfThePinionCylinder hide or lock themselves on this same selector.
        /// </summary>
        public static ParameterDefinition InertiaWheel_RackAndPinion => new ParameterDefinitionBuilder()
                .WithName("InertiaWheel")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_MomentOfInertia_RackAndPinion")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("pinion")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("InertiaWheel", new List<string> { "ByMass", "ByDensity" })))
                .WithSelectorValues(new List<SelectorValue>
                {
                    new("SpecificValue", "ID_SpecificValue"),
                    new("ByMass", "ID_ByMass"),
                    new("ByDensity", "ID_ByDensity")
                })
                .Build();

        /// <summary>
        /// Reuses the name SpindleMomentOfInertia but drops the read-only rule and the default. It
        /// enables the general inertia flag, so a calculator that needs the spindle inertia as an
        /// editable input can take this variant.
        /// </summary>
        public static ParameterDefinition SpindleMomentOfInertiaRequired => new ParameterDefinitionBuilder()
                .WithName("SpindleMomentOfInertia")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_SpindleMomentOfInertia")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("sp")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithIsOptional(false) // This variant has no default value
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithIsGeneralInertiaCalculationEnabledValue(true)
                .Build();

        /// <summary>
        /// Inertia of a tool or workpiece. Its display ID carries a Sizer_ prefix, unlike the
        /// ID_Mechanics IDs around it. The scripted symbol contains a slash.
        /// </summary>
        public static ParameterDefinition ToolOrPieceMomentOfInertia => new ParameterDefinitionBuilder()
                .WithName("ToolOrPieceMomentOfInertia")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("Sizer_ID_Inertia_Tool_or_Piece")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("Tool/Piece")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithIsGeneralInertiaCalculationEnabledValue(true)
                .Build();

        /// <summary>
        /// Extra load-side inertia with the scripted symbol "add,load". The motor-side counterpart
        /// is InertiaMotor.
        /// </summary>
        public static ParameterDefinition InertiaLoad => new ParameterDefinitionBuilder()
                .WithName("InertiaLoad")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_AdditionalInertia_Load")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("add,load")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithIsGeneralInertiaCalculationEnabledValue(true)
                .Build();

        /// <summary>
        /// Extra motor-side inertia, optional, default 0, with the general inertia calculation flag
        /// set.
        /// </summary>
        public static ParameterDefinition InertiaMotor => new ParameterDefinitionBuilder()
                .WithName("InertiaMotor")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_AdditionalInertia_Motor")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("add,motor")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithIsGeneralInertiaCalculationEnabledValue(true)
                .Build();

        /// <summary>
        /// Same name and display ID as InertiaMotor, but with the scripted symbol "ext2" and
        /// without the general inertia calculation flag. A name lookup cannot tell the two apart.
        /// </summary>
        public static ParameterDefinition InertiaMotor_Load => new ParameterDefinitionBuilder()
                .WithName("InertiaMotor")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_AdditionalInertia_Motor")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("ext2")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .Build();

        /// <summary>
        /// Sprocket inertia in kg·m², with the general inertia flag set. SprocketsNumber gives the
        /// count of sprockets.
        /// </summary>
        public static ParameterDefinition InertiaSprocket => new ParameterDefinitionBuilder()
                .WithName("InertiaSprocket")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_MomentOfInertia_Sprocket")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("sprocket")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithIsGeneralInertiaCalculationEnabledValue(true)
                .Build();

        /// <summary>
        /// Sprocket count stored under the name NumberOfWheels. It has the same limits, default 2
        /// and integer rule as WheelsNumber; only the display ID and the scripted symbol "sprocket"
        /// differ.
        /// </summary>
        public static ParameterDefinition SprocketsNumber => new ParameterDefinitionBuilder()
                .WithName("NumberOfWheels")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_NumberOfSprockets")
                .WithUnitSymbol("N")
                .WithUnitSymbolScripted("sprocket")
                .WithUnitGroupId(UnitGroupId.PlainDimensionLess)
                .WithMinValue(0)
                .WithMaxValue(999999.0)
                .WithDefaultValue(2)
                .WithIsOptional(true)
                .WithIsInteger(true)
                .WithDefaultUnitId(UnitId.PlainDimensionLess)
                .Build();

        /// <summary>
        /// Driven roller inertia. NumberOfRollers holds the roller count, which has a minimum of 2.
        /// </summary>
        public static ParameterDefinition InertiaRoller => new ParameterDefinitionBuilder()
                .WithName("InertiaRoller")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_DrivenRollerMomentOfInertia")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("roller")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithIsGeneralInertiaCalculationEnabledValue(true)
                .Build();

        /// <summary>
        /// Gear inertia named Inertia, with no group and no optional flag. Its maximum is 999999
        /// rather than the 999999.9 used by the other inertia entries.
        /// </summary>
        public static ParameterDefinition Inertia_Gear => new ParameterDefinitionBuilder()
                .WithName("Inertia")
                .WithDisplayName("ID_Mechanics_MomentOfInertia")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("N")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithMinValue(0)
                .WithMaxValue(999999)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.kg_m2)
                .Build();

        /// <summary>
        /// Drive wheel diameter: minimum 0.00001, maximum 99.99999, default unit mm. It sets no
        /// default and is not marked optional, so a value has to be supplied.
        /// </summary>
        public static ParameterDefinition DiameterDrive => new ParameterDefinitionBuilder()
                .WithName("DiameterDrive")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_DiameterOfDriveWheel")
                .WithUnitSymbol("D")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.00001)
                .WithMaxValue(99.99999)
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Same limits as DiameterDrive; only the display ID for the trolley wheels differs.
        /// </summary>
        public static ParameterDefinition DiameterDrive_TravellingTrolley => new ParameterDefinitionBuilder()
                .WithName("DiameterDrive")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_DiameterOfWheels")
                .WithUnitSymbol("D")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.00001)
                .WithMaxValue(99.99999)
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Sprocket diameter with a wider range than DiameterDrive: a minimum of 0.001 and a
        /// maximum of 99999.
        /// </summary>
        public static ParameterDefinition DiameterDrive_ChainConveyor => new ParameterDefinitionBuilder()
                .WithName("DiameterDrive")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_SprocketDiameter")
                .WithUnitSymbol("D")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001) // DEVIATION
                .WithMaxValue(99999)
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Pinion diameter with four selector keys: Diameter, Module, ToothPitch and Circumference.
        /// The read-only rule lists every key except Diameter, so the diameter can be typed in only
        /// under Diameter. PinionModule, PinionToothPitch and PinionCircumference each stay visible
        /// only under their own key.
        /// </summary>
        public static ParameterDefinition DiameterDrive_RackAndPinion => new ParameterDefinitionBuilder()
                .WithName("DiameterDrive")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_PinionDiameter")
                .WithUnitSymbol("D")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(99999)
                .WithDefaultUnitId(UnitId.mm)
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("DiameterDrive", new List<string> { "Module", "ToothPitch", "Circumference" })))
                .WithSelectorValues(new List<SelectorValue>
                {
                    new("Diameter", "ID_Diameter"),
                    new("Module", "ID_Module"),
                    new("ToothPitch", "ID_ToothPitch"),
                    new("Circumference", "ID_Circumference")
                })
                .Build();

        /// <summary>
        /// Roller diameter that keeps the narrow DiameterDrive range of 0.00001 to 99.99999.
        /// </summary>
        public static ParameterDefinition DiameterDrive_RollerConveyor => new ParameterDefinitionBuilder()
                .WithName("DiameterDrive")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_DiameterRoller")
                .WithUnitSymbol("D")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.00001)
                .WithMaxValue(99.99999)
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Shares its display ID with DiameterDrive_RollerConveyor but uses the wider range of
        /// 0.001 to 99999.
        /// </summary>
        public static ParameterDefinition DiameterDrive_SkidConveyor => new ParameterDefinitionBuilder()
                .WithName("DiameterDrive")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_DiameterRoller")
                .WithUnitSymbol("D")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(99999)
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Friction coefficient with the selector keys SpecificValue and
        /// ByBearingRollingTrackGuide. It is read-only under ByBearingRollingTrackGuide.
        /// DiameterOfWheelShaft, CoefficientOfBearingFriction, LeverArmOfRollingResistance and
        /// CoefficientOfTrackGuideFriction are hidden under SpecificValue, so they show only when
        /// the coefficient is locked.
        /// </summary>
        public static ParameterDefinition FrictionCoefficientExtended => new ParameterDefinitionBuilder()
                .WithName("FrictionCoefficient")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_CoefficientOfFriction")
                .WithUnitSymbol("μ")
                .WithUnitSymbolScripted("fr")
                .WithMinValue(0)
                .WithMaxValue(1)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionCoefficient", new List<string> { "ByBearingRollingTrackGuide" })))
                .WithSelectorValues(new List<SelectorValue>
                {
                    new("SpecificValue", "ID_SpecificValue"),
                    new("ByBearingRollingTrackGuide", "ID_ByBearingRollingTrackGuide")
                })
                .Build();

        /// <summary>
        /// Same rules and selector as FrictionCoefficientExtended. Only the display ID and the
        /// symbols w and f differ.
        /// </summary>
        public static ParameterDefinition FrictionCoefficientExtendedForOneWheel => new ParameterDefinitionBuilder()
                .WithName("FrictionCoefficient")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_CoefficientOfFrictionOneWheel")
                .WithUnitSymbol("w")
                .WithUnitSymbolScripted("f")
                .WithMinValue(0)
                .WithMaxValue(1)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionCoefficient", new List<string> { "ByBearingRollingTrackGuide" })))
                .WithSelectorValues(new List<SelectorValue>
                {
                    new("SpecificValue", "ID_SpecificValue"),
                    new("ByBearingRollingTrackGuide", "ID_ByBearingRollingTrackGuide")
                })
                .Build();

        /// <summary>
        /// Static friction coefficient for the anti-slip group, range 0 to 1, with no selector or
        /// dependency.
        /// </summary>
        public static ParameterDefinition StaticCoefficientOfFriction => new ParameterDefinitionBuilder()
                .WithName("StaticCoefficientOfFriction")
                .WithGroup("ID_AntiSlip")
                .WithDisplayName("ID_AntiSlip_StaticCoefficientOfFriction")
                .WithUnitSymbol("μ")
                .WithUnitSymbolScripted("s")
                .WithMinValue(0)
                .WithMaxValue(1)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Plain friction coefficient under the same name as FrictionCoefficientExtended, without
        /// selector keys or a read-only rule.
        /// </summary>
        public static ParameterDefinition FrictionCoefficient => new ParameterDefinitionBuilder()
                .WithName("FrictionCoefficient")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_CoefficientOfFriction")
                .WithUnitSymbol("μ")
                .WithUnitSymbolScripted("fr")
                .WithMinValue(0)
                .WithMaxValue(1)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Rolling-resistance variant of FrictionCoefficientExtended with the same selector and
        /// read-only rule. Only the display ID and the scripted symbol "r" differ.
        /// </summary>
        public static ParameterDefinition FrictionCoefficientExtended_RollerSkidConveyor => new ParameterDefinitionBuilder()
                .WithName("FrictionCoefficient")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_CoefficientOfRollingResistance")
                .WithUnitSymbol("μ")
                .WithUnitSymbolScripted("r")
                .WithMinValue(0)
                .WithMaxValue(1)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionCoefficient", new List<string> { "ByBearingRollingTrackGuide" })))
                .WithSelectorValues(new List<SelectorValue>
                {
                    new("SpecificValue", "ID_SpecificValue"),
                    new("ByBearingRollingTrackGuide", "ID_ByBearingRollingTrackGuide")
                })
                .Build();

        /// <summary>
        /// Counterweight mass in kg, optional, default 0. AngleCounterWeight holds its inclination.
        /// </summary>
        public static ParameterDefinition CounterWeight => new ParameterDefinitionBuilder()
                .WithName("CounterWeight")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_Counterweight")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("counter")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.kg)
                .Build();

        /// <summary>
        /// Counterweight angle, range 0 to 90 degrees. Unlike Angle, its default of 90 sits at the
        /// top of the range and negative values are excluded.
        /// </summary>
        public static ParameterDefinition AngleCounterWeight => new ParameterDefinitionBuilder()
                .WithName("AngleCounterWeight")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_AngleOfInclinationCounterWeight")
                .WithUnitSymbol("ß")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Angle)
                .WithMinValue(0)
                .WithMaxValue(90)
                .WithDefaultValue(90)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.Degree)
                .Build();

        /// <summary>
        /// Reeving is an integer of at least 1, shown with format F0, and it has no unit group.
        /// </summary>
        public static ParameterDefinition Reeving => new ParameterDefinitionBuilder()
                .WithName("Reeving")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_Reeving")
                .WithUnitSymbol("S")
                .WithUnitSymbolScripted(string.Empty)
                .WithDisplayFormat("F0")
                .WithIsInteger(true)
                .WithMinValue(1)
                .WithMaxValue(999999)
                .WithDefaultValue(1)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Spindle diameter, 0.001 to 99.999, default unit mm. It sets no default and is not
        /// optional.
        /// </summary>
        public static ParameterDefinition SpindleDiameter => new ParameterDefinitionBuilder()
                .WithName("SpindleDiameter")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_SpindleDiameter")
                .WithUnitSymbol("D")
                .WithUnitSymbolScripted("sp")
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(99.999)
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Wheel shaft diameter. Its default is 0.001, the range minimum, rather than 0. It is
        /// hidden when the FrictionCoefficient selector is on SpecificValue.
        /// </summary>
        public static ParameterDefinition DiameterOfWheelShaft => new ParameterDefinitionBuilder()
                .WithName("DiameterOfWheelShaft")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_DiameterOfWheelShaft")
                .WithUnitSymbol("D")
                .WithUnitSymbolScripted("shaft")
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(999.999)
                .WithDefaultValue(0.001)
                .WithDefaultUnitId(UnitId.mm)
                .WithIsOptional(true)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionCoefficient", new List<string> { "SpecificValue" })))
                .Build();

        /// <summary>
        /// Bearing friction coefficient with preset choices from
        /// GetBearingCoefficientOfFrictionPossibleValues, tagged with this definition's own name.
        /// It is hidden under the FrictionCoefficient key SpecificValue.
        /// </summary>
        public static ParameterDefinition CoefficientOfBearingFriction => new ParameterDefinitionBuilder()
                .WithName("CoefficientOfBearingFriction")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_CoefficientOfBearingFriction")
                .WithUnitSymbol("μ")
                .WithUnitSymbolScripted("L")
                .WithMinValue(0)
                .WithMaxValue(1)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithPossibleValues(GetBearingCoefficientOfFrictionPossibleValues("CoefficientOfBearingFriction"))
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionCoefficient", new List<string> { "SpecificValue" })))
                .Build();

        /// <summary>
        /// Rolling-resistance lever arm in mm, range 0 to 999.99999. Its presets come from
        /// GetLevelArmPossibleValues. It is hidden under SpecificValue and sets no scripted symbol.
        /// </summary>
        public static ParameterDefinition LeverArmOfRollingResistance => new ParameterDefinitionBuilder()
                .WithName("LeverArmOfRollingResistance")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_LeverArmOfRollingResistance")
                .WithUnitSymbol("f")
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0)
                .WithMaxValue(999.99999)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.mm)
                .WithIsOptional(true)
                .WithPossibleValues(GetLevelArmPossibleValues("LeverArmOfRollingResistance"))
                .WithHiddenValue(new HiddenValue(HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionCoefficient", new List<string> { "SpecificValue" })))
                .Build();

        /// <summary>
        /// Track guide coefficient with three presets. It has no unit group and no scripted symbol,
        /// and it is hidden under SpecificValue like the other friction detail entries.
        /// </summary>
        public static ParameterDefinition CoefficientOfTrackGuideFriction => new ParameterDefinitionBuilder()
                .WithName("CoefficientOfTrackGuideFriction")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_CoefficientOfTrackGuideFriction")
                .WithUnitSymbol("c")
                .WithMinValue(0)
                .WithMaxValue(1)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithPossibleValues(GetTrackGuideCoefficientOfFrictionPossibleValues("CoefficientOfTrackGuideFriction"))
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionCoefficient", new List<string> { "SpecificValue" })))
                .Build();

        /// <summary>
        /// Spindle length, 0.001 to 999.9999 in mm. It has no default, is not optional and has no
        /// rule.
        /// </summary>
        public static ParameterDefinition SpindleLength => new ParameterDefinitionBuilder()
                .WithName("SpindleLength")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_SpindleLength")
                .WithUnitSymbol("I")
                .WithUnitSymbolScripted("sp")
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(999.9999)
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Spindle density in g/cm³ with material presets from GetDensityValues. It has no default
        /// and is not marked optional.
        /// </summary>
        public static ParameterDefinition SpindleDensity => new ParameterDefinitionBuilder()
                .WithName("SpindleDensity")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_SpindleDensity")
                .WithUnitSymbol("ρ")
                .WithUnitSymbolScripted("sp")
                .WithUnitGroupId(UnitGroupId.Density)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultUnitId(UnitId.g_cm3)
                .WithPossibleValues(GetDensityValues("SpindleDensity"))
                .Build();

        /// <summary>
        /// Leadscrew pitch, 0.001 to 99.999 with default unit mm. It has no default, so it must be
        /// entered.
        /// </summary>
        public static ParameterDefinition LeadscrewPitch => new ParameterDefinitionBuilder()
                .WithName("LeadscrewPitch")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_LeadscrewPitch")
                .WithUnitSymbol("h")
                .WithUnitSymbolScripted("sp")
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(99.999)
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Pinion density with the same presets as SpindleDensity. It is hidden under the
        /// InertiaWheel keys SpecificValue and ByMass, so it shows only under ByDensity.
        /// </summary>
        public static ParameterDefinition PinionDensity => new ParameterDefinitionBuilder()
                .WithName("PinionDensity")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_PinionDensity")
                .WithUnitSymbol("ρ")
                .WithUnitSymbolScripted("pinion")
                .WithUnitGroupId(UnitGroupId.Density)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultUnitId(UnitId.g_cm3)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("InertiaWheel", new List<string> { "SpecificValue", "ByMass" })))
                .WithPossibleValues(GetDensityValues("PinionDensity"))
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Pinion mass is read-only under ByDensity and hidden under SpecificValue. That leaves it
        /// editable only when the InertiaWheel selector is on ByMass.
        /// </summary>
        public static ParameterDefinition MassOfOnePinion => new ParameterDefinitionBuilder()
                .WithName("MassOfOnePinion")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_MassOfOnePinion")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("pinion")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithDefaultUnitId(UnitId.kg)
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("InertiaWheel", new List<string> { "ByDensity" })))
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("InertiaWheel", new List<string> { "SpecificValue" })))
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Pinion count, an integer of at least 1 shown with F0. It is hidden under the
        /// InertiaWheel key SpecificValue, so it is visible for both ByMass and ByDensity.
        /// </summary>
        public static ParameterDefinition NumberOfPinions => new ParameterDefinitionBuilder()
                .WithName("NumberOfPinions")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_NumberOfPinions")
                .WithUnitSymbol("N")
                .WithUnitSymbolScripted("pinion")
                .WithDisplayFormat("F0")
                .WithMinValue(1)
                .WithMaxValue(999999)
                .WithDefaultValue(1)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("InertiaWheel", new List<string> { "SpecificValue" })))
                .WithIsOptional(true)
                .WithIsInteger(true)
                .Build();

        /// <summary>
        /// Pinion cylinder height, 0.001 to 99999 in mm. It is hidden under SpecificValue and
        /// ByMass, like PinionDensity, so it appears only under ByDensity.
        /// </summary>
        public static ParameterDefinition HeightOfThePinionCylinder => new ParameterDefinitionBuilder()
                .WithName("HeightOfThePinionCylinder")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_HeightOfThePinionCylinder")
                .WithUnitSymbol("h")
                .WithUnitSymbolScripted("pinion")
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(99999)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("InertiaWheel", new List<string> { "SpecificValue", "ByMass" })))
                .WithDefaultUnitId(UnitId.mm)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Tooth count, an integer of at least 1. It is hidden under the DiameterDrive keys
        /// Diameter and Circumference, so it shows under Module and ToothPitch, the two keys where
        /// the diameter is read-only and a tooth count goes with module or pitch.
        /// </summary>
        public static ParameterDefinition PinionNumberOfTeeth => new ParameterDefinitionBuilder()
                .WithName("PinionNumberOfTeeth")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_PinionNumberOfTeeth")
                .WithUnitSymbol("z")
                .WithUnitSymbolScripted(string.Empty)
                .WithDisplayFormat("F0")
                .WithMinValue(1)
                .WithMaxValue(999999)
                .WithDefaultValue(1)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("DiameterDrive", new List<string> { "Diameter", "Circumference" })))
                .WithIsInteger(true)
                .Build();

        /// <summary>
        /// Module is hidden under Diameter, ToothPitch and Circumference, so it is visible only
        /// when the DiameterDrive selector is on Module.
        /// </summary>
        public static ParameterDefinition PinionModule => new ParameterDefinitionBuilder()
                .WithName("PinionModule")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_PinionModule")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(99999)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("DiameterDrive", new List<string> { "Diameter", "ToothPitch", "Circumference" })))
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Tooth pitch is hidden under every DiameterDrive key except ToothPitch.
        /// </summary>
        public static ParameterDefinition PinionToothPitch => new ParameterDefinitionBuilder()
                .WithName("PinionToothPitch")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_PinionToothPitch")
                .WithUnitSymbol("p")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(99999)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("DiameterDrive", new List<string> { "Diameter", "Module", "Circumference" })))
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Circumference is hidden under every DiameterDrive key except Circumference. Together
        /// with the two entries above, this gives each key exactly one of these three inputs.
        /// </summary>
        public static ParameterDefinition PinionCircumference => new ParameterDefinitionBuilder()
                .WithName("PinionCircumference")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_PinionCircumference")
                .WithUnitSymbol("c")
                .WithUnitSymbolScripted(string.Empty)
                .WithUnitGroupId(UnitGroupId.Length)
                .WithMinValue(0.001)
                .WithMaxValue(99999)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("DiameterDrive", new List<string> { "Diameter", "Module", "ToothPitch" })))
                .WithDefaultUnitId(UnitId.mm)
                .Build();

        /// <summary>
        /// Trolley wheel count in group ID_Mechanics. Minimum 2 and default 4, unlike WheelsNumber,
        /// which shares the name NumberOfWheels but allows 0.
        /// </summary>
        public static ParameterDefinition NumberOfWheels => new ParameterDefinitionBuilder()
                .WithName("NumberOfWheels")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_NumberOfWheels_TravellingTrolley")
                .WithUnitSymbol("N")
                .WithUnitSymbolScripted("wheel")
                .WithDisplayFormat("F0")
                .WithMinValue(2)
                .WithMaxValue(999999)
                .WithDefaultValue(4)
                .WithIsOptional(true)
                .WithIsInteger(true)
                .Build();

        /// <summary>
        /// Minimum, maximum and default are all 2, and the ReadOnlyValue uses
        /// HiddenReadOnlyType.True with an empty dependency. The count is pinned at 2.
        /// </summary>
        public static ParameterDefinition NumberOfWheelsReadOnly => new ParameterDefinitionBuilder()
                .WithName("NumberOfWheels")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_NumberOfWheels")
                .WithUnitSymbol("N")
                .WithUnitSymbolScripted("wheel")
                .WithIsOptional(true)
                .WithIsInteger(true)
                .WithDisplayFormat("F2")
                .WithUnitGroupId(UnitGroupId.PlainDimensionLess)
                .WithDefaultValue(2)
                .WithMaxValue(2)
                .WithMinValue(2)
                .WithReadOnlyValue(new ReadOnlyValue(
                        HiddenReadOnlyType.True,
                        new DependencyValue()
                    ))
                .Build();

        /// <summary>
        /// Roller count, an integer with minimum and default of 2, shown with F0.
        /// </summary>
        public static ParameterDefinition NumberOfRollers => new ParameterDefinitionBuilder()
                .WithName("NumberOfRollers")
                .WithGroup("ID_MomentsOfInertia")
                .WithDisplayName("ID_Mechanics_NumberOfRollers")
                .WithUnitSymbol("N")
                .WithUnitSymbolScripted("roller")
                .WithDisplayFormat("F0")
                .WithMinValue(2)
                .WithMaxValue(999999)
                .WithDefaultValue(2)
                .WithIsOptional(true)
                .WithIsInteger(true)
                .Build();

        /// <summary>
        /// Anti-slip acceleration limit in g_0. It is read-only through HiddenReadOnlyType.True and
        /// sets no maximum value.
        /// </summary>
        public static ParameterDefinition AntiSlipAccelerationLimit => new ParameterDefinitionBuilder()
                .WithName("AccelerationLimit")
                .WithGroup("ID_AntiSlip")
                .WithDisplayName("ID_AntiSlip_AccelerationLimit")
                .WithUnitSymbol("a")
                .WithUnitSymbolScripted("limit")
                .WithUnitGroupId(UnitGroupId.Acceleration)
                .WithDefaultUnitId(UnitId.g_0)
                .WithMinValue(0)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithReadOnlyValue(new ReadOnlyValue(
                    HiddenReadOnlyType.True,
                    new DependencyValue()))
                .Build();

        /// <summary>
        /// Chain loop count with minimum and default of 2. EfficiencyOfOneChainLoop gives the
        /// efficiency of each loop, and Efficiency_Conveyor uses the display ID for efficiency
        /// without chain loops.
        /// </summary>
        public static ParameterDefinition NumberOfChainLoops => new ParameterDefinitionBuilder()
                .WithName("NumberOfChainLoops")
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_NumberOfChainLoops")
                .WithUnitSymbol("N")
                .WithUnitSymbolScripted("chain")
                .WithDisplayFormat("F0")
                .WithMinValue(2)
                .WithMaxValue(999999)
                .WithDefaultValue(2)
                .WithIsOptional(true)
                .WithIsInteger(true)
                .Build();

        /// <summary>
        /// Efficiency of one chain loop, 0.001 to 1 with default 1, the same limits as Efficiency.
        /// </summary>
        public static ParameterDefinition EfficiencyOfOneChainLoop => new ParameterDefinitionBuilder()
                .WithName("EfficiencyOfOneChainLoop")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_EfficiencyOfOneChainLoop")
                .WithUnitSymbol("η")
                .WithUnitSymbolScripted("chain")
                .WithMinValue(0.001)
                .WithMaxValue(1)
                .WithDefaultValue(1)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Polar radius of the centre of mass, default unit m rather than mm, with range 0 to
        /// 99.99. CenterOfMassPolarAngle gives the matching angle.
        /// </summary>
        public static ParameterDefinition CenterOfMassPolarDistance => new ParameterDefinitionBuilder()
                .WithName("CenterOfMassPolarDistance")
                .WithGroup("ID_RotatingMasses")
                .WithDisplayName("ID_MechanicsRotary_CenterMassPolarDistance")
                .WithUnitSymbol("R")
                .WithUnitSymbolScripted("com")
                .WithUnitGroupId(UnitGroupId.Length)
                .WithDefaultValue(0)
                .WithMinValue(0)
                .WithMaxValue(99.99)
                .WithDefaultUnitId(UnitId.m)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Polar angle of the centre of mass over 0 to 360 degrees. Together with
        /// CenterOfMassPolarDistance it places the centre of mass in polar coordinates.
        /// </summary>
        public static ParameterDefinition CenterOfMassPolarAngle => new ParameterDefinitionBuilder()
                .WithName("CenterOfMassPolarAngle")
                .WithGroup("ID_RotatingMasses")
                .WithDisplayName("ID_MechanicsRotary_CenterMassPolarAngle")
                .WithUnitSymbol("φ")
                .WithUnitSymbolScripted("com")
                .WithUnitGroupId(UnitGroupId.Angle)
                .WithDefaultValue(0)
                .WithMinValue(0)
                .WithMaxValue(360)
                .WithDefaultUnitId(UnitId.Degree)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Resultant mass in kg, with an info tooltip ID and the scripted symbol "resultant",
        /// shared with TotalInertia.
        /// </summary>
        public static ParameterDefinition TotalMass => new ParameterDefinitionBuilder()
                .WithName("TotalMass")
                .WithGroup("ID_RotatingMasses")
                .WithDisplayName("ID_MechanicsRotary_TotalMass")
                .WithInfoTooltip("ID_MechanicsRotary_TotalMass_InfoTooltip")
                .WithUnitSymbol("m")
                .WithUnitSymbolScripted("resultant")
                .WithUnitGroupId(UnitGroupId.Mass)
                .WithDefaultValue(0)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultUnitId(UnitId.kg)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Resultant inertia in kg·m² with its own tooltip ID. It does not set the general inertia
        /// calculation flag.
        /// </summary>
        public static ParameterDefinition TotalInertia => new ParameterDefinitionBuilder()
                .WithName("TotalInertia")
                .WithGroup("ID_RotatingMasses")
                .WithDisplayName("ID_MechanicsRotary_TotalMomentInertia")
                .WithInfoTooltip("ID_MechanicsRotary_TotalMomentInertia_InfoTooltip")
                .WithUnitSymbol("J")
                .WithUnitSymbolScripted("resultant")
                .WithUnitGroupId(UnitGroupId.InertiaMass)
                .WithDefaultValue(0)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultUnitId(UnitId.kg_m2)
                .WithIsOptional(true)
                .Build();

        /// <summary>
        /// Gear ratio with no group and no optional flag. The minimum of 0.01 keeps a zero ratio
        /// out of range. The default is 1.
        /// </summary>
        public static ParameterDefinition GearRatio => new ParameterDefinitionBuilder()
                .WithName("GearRatio")
                .WithDisplayName("ID_GearRatio_GearRatioInputOutput")
                .WithUnitSymbol("i")
                .WithUnitSymbolScripted("0")
                .WithMinValue(0.01)
                .WithMaxValue(999999)
                .WithDefaultValue(1)
                .Build();

        /// <summary>
        /// Gearbox efficiency, 0.01 to 1.0, default 1.0. Its floor of 0.01 is higher than the 0.001
        /// used by Efficiency.
        /// </summary>
        public static ParameterDefinition Eta_F => new ParameterDefinitionBuilder()
                .WithName("Eta_F")
                .WithDisplayName("ID_GearRatio_GearboxEfficiency")
                .WithUnitSymbol("η")
                .WithUnitSymbolScripted("f")
                .WithMinValue(0.01)
                .WithMaxValue(1.0)
                .WithDefaultValue(1.0)
                .Build();

        /// <summary>
        /// Share of the chain mass in 0 to 1, default 0.5. It is hidden when the FrictionalMass
        /// selector is on SpecificValue, the key under which the chain frictional mass is typed in
        /// directly.
        /// </summary>
        public static ParameterDefinition RatioOfChainMassContributing => new ParameterDefinitionBuilder()
                .WithName("RatioOfChainMassContributing")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_RatioOfChainMassContributing")
                .WithUnitSymbol("r")
                .WithUnitSymbolScripted("sliding")
                .WithUnitGroupId(UnitGroupId.PlainDimensionLess)
                .WithMinValue(0)
                .WithMaxValue(1)
                .WithDefaultValue(0.5)
                .WithDefaultUnitId(UnitId.PlainDimensionLess)
                .WithIsOptional(true)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionalMass", new List<string> { "SpecificValue" })))
                .Build();

        /// <summary>
        /// Belt counterpart of RatioOfChainMassContributing with the same 0 to 1 range, 0.5 default
        /// and hidden rule on SpecificValue.
        /// </summary>
        public static ParameterDefinition RatioOfBeltMassContributing => new ParameterDefinitionBuilder()
                .WithName("RatioOfBeltMassContributing")
                .WithGroup("ID_Masses")
                .WithDisplayName("ID_Mechanics_RatioOfBeltMassContributing")
                .WithUnitSymbol("r")
                .WithUnitSymbolScripted("sliding")
                .WithUnitGroupId(UnitGroupId.PlainDimensionLess)
                .WithMinValue(0)
                .WithMaxValue(1)
                .WithDefaultValue(0.5)
                .WithDefaultUnitId(UnitId.PlainDimensionLess)
                .WithIsOptional(true)
                .WithHiddenValue(new HiddenValue(
                    HiddenReadOnlyType.Depends,
                    new DependencyValue("FrictionalMass", new List<string> { "SpecificValue" })))
                .Build();

        /// <summary>
        /// Same as RatioOfBeltMassContributing but in group ID_Friction, matching the other feed
        /// drive entries.
        /// </summary>
        public static ParameterDefinition RatioOfBeltMassContributing_FeedDrive => new ParameterDefinitionBuilder()
               .WithName("RatioOfBeltMassContributing")
               .WithGroup("ID_Friction")
               .WithDisplayName("ID_Mechanics_RatioOfBeltMassContributing")
               .WithUnitSymbol("r")
               .WithUnitSymbolScripted("sliding")
               .WithUnitGroupId(UnitGroupId.PlainDimensionLess)
               .WithMinValue(0)
               .WithMaxValue(1)
               .WithDefaultValue(0.5)
               .WithDefaultUnitId(UnitId.PlainDimensionLess)
               .WithIsOptional(true)
               .WithHiddenValue(new HiddenValue(
                   HiddenReadOnlyType.Depends,
                   new DependencyValue("FrictionalMass", new List<string> { "SpecificValue" })))
               .Build();

        /// <summary>
        /// Friction force in N, optional, range 0 to 999999.9, default 0.
        /// </summary>
        public static ParameterDefinition FrictionForce => new ParameterDefinitionBuilder()
                .WithName("FrictionForce")
                .WithGroup("ID_Friction")
                .WithDisplayName("ID_Mechanics_FrictionForce")
                .WithUnitSymbol("F")
                .WithUnitSymbolScripted("fr")
                .WithUnitGroupId(UnitGroupId.Force)
                .WithMinValue(0)
                .WithMaxValue(999999.9)
                .WithDefaultValue(0)
                .WithIsOptional(true)
                .WithDefaultUnitId(UnitId.N)
                .Build();

        /// <summary>
        /// Each call returns a new list of ten materials in g/cm³, ordered by falling density from
        /// 8.55 down to 0.92. SigDigit matches the significant digits of each value: 8.55 gets 3,
        /// 7.2 gets 2, and 0.92 gets 2. The caller's name goes into TargetParameter; SpindleDensity
        /// and PinionDensity each pass their own WithName value.
        /// </summary>
        private static IList<PossibleParameterValue> GetDensityValues(string targetParameterName) =>
            [
                new() { DescriptionId = "ID_CuZn_alloy", Value = 8.55, UnitId = UnitId.g_cm3, SigDigit = 3, TargetParameter = targetParameterName }, //cuzn
                new() { DescriptionId = "ID_CuSn_alloy", Value = 8.15, UnitId = UnitId.g_cm3, SigDigit = 3, TargetParameter = targetParameterName }, //cusn
                new() { DescriptionId = "ID_Steel", Value = 7.85, UnitId = UnitId.g_cm3, SigDigit = 3, TargetParameter = targetParameterName }, //steel
                new() { DescriptionId = "ID_CuAl_alloy", Value = 7.55, UnitId = UnitId.g_cm3, SigDigit = 3, TargetParameter = targetParameterName }, //cual
                new() { DescriptionId = "ID_GGG_50", Value = 7.2, UnitId = UnitId.g_cm3, SigDigit = 2, TargetParameter = targetParameterName }, //ggg
                new() { DescriptionId = "ID_GGL_25", Value = 7.12, UnitId = UnitId.g_cm3, SigDigit = 3, TargetParameter = targetParameterName }, //ggl
                new() { DescriptionId = "ID_Aluminium", Value = 2.7, UnitId = UnitId.g_cm3, SigDigit = 2, TargetParameter = targetParameterName }, //al
                new() { DescriptionId = "ID_Concrete", Value = 2.35, UnitId = UnitId.g_cm3, SigDigit = 3, TargetParameter = targetParameterName }, //concrete
                new() { DescriptionId = "ID_PVC", Value = 1.39, UnitId = UnitId.g_cm3, SigDigit = 3, TargetParameter = targetParameterName }, //pvc
                new() { DescriptionId = "ID_Polyethylene", Value = 0.92, UnitId = UnitId.g_cm3, SigDigit = 2, TargetParameter = targetParameterName }, //polyethylene
            ];

        /// <summary>
        /// Builds a new list of lever arm presets in mm, all with SigDigit 3, each tagged with the
        /// given target name. Values range from 0.5 to 25.
        /// </summary>
        private static IList<PossibleParameterValue> GetLevelArmPossibleValues(string targetParameterName) =>
            [
                new() { DescriptionId = "ID_SteelOnSteel", Value = 0.5, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_WoodOnSteel", Value = 1.2, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_PlasticOnSteel", Value = 2, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_HardRubberOnSteel", Value = 7, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_PlasticOnConcrete", Value = 5, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_HardRubberOnConcrete", Value = 15, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_RubberOnConcrete", Value = 25, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_PolyurethaneOnSteel_100", Value = 0.75, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName }, // 100mm
                new() { DescriptionId = "ID_PolyurethaneOnSteel_125", Value = 0.90, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName }, // 125mm
                new() { DescriptionId = "ID_PolyurethaneOnSteel_200", Value = 1.50, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName }, // 200mm
                new() { DescriptionId = "ID_PolyurethaneOnSteel_415", Value = 3.10, UnitId = UnitId.mm, SigDigit = 3, TargetParameter = targetParameterName }, // 415mm
            ];

        /// <summary>
        /// Bearing friction presets without a UnitId, matching the unitless coefficient. Two pairs
        /// share the values 0.04 and 0.09 under different description IDs, so a value alone does
        /// not identify an entry.
        /// </summary>
        private static IList<PossibleParameterValue> GetBearingCoefficientOfFrictionPossibleValues(string targetParameterName) =>
            [
                new() { DescriptionId = "ID_SteelMetalWellLubricated", Value = 0.04, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_SteelMetalPoorlyLubricated", Value = 0.09, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_SteelBronzeWellLubricated", Value = 0.04, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_SteelBronzePoorlyLubricated", Value = 0.09, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_StudsIronLubricated", Value = 0.1, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_BearingsLubricated", Value = 0.003, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_AcmeScrewSpindle", Value = 0.25, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_RollerScrew", Value = 0.008, SigDigit = 3, TargetParameter = targetParameterName },
            ];

        /// <summary>
        /// Three track guide presets from 0.002 to 0.005, each with SigDigit 3 and tagged with the
        /// target parameter name passed by CoefficientOfTrackGuideFriction.
        /// </summary>
        private static IList<PossibleParameterValue> GetTrackGuideCoefficientOfFrictionPossibleValues(string targetParameterName) =>
            [
                new() { DescriptionId = "ID_WheelsRollingBearings", Value = 0.003, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_WheelsSlideBearings", Value = 0.005, SigDigit = 3, TargetParameter = targetParameterName },
                new() { DescriptionId = "ID_LateralGuideRollers", Value = 0.002, SigDigit = 3, TargetParameter = targetParameterName },
            ];
    }
}
