using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Portfolio;

namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels
{
    /// <summary>
    /// The class holds no fields, so each call depends only on its argument and the methods it
    /// calls.
    /// </summary>
    public static class PortfolioPersistenceMapper
    {
        /// <summary>
        /// Maps the three regulation modes by name, not by numeric value, so the two enums may
        /// number their members differently. A persisted value cast from an integer outside the
        /// three names, for example (PersistedAlmRegulationMode)42, falls to the discard arm and
        /// throws UnreachableException with that number in its message.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.AlmRegulationMode ToDomain(this PersistedAlmRegulationMode source)
            => source switch
            {
                PersistedAlmRegulationMode.Active => AlmRegulationMode.Active,
                PersistedAlmRegulationMode.Smart => AlmRegulationMode.Smart,
                PersistedAlmRegulationMode.Maximum => AlmRegulationMode.Maximum,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Inverse of the mapping above. Applying both in turn returns the starting member for each
        /// of Active, Smart and Maximum, which keeps a saved value stable across save and load.
        /// </summary>
        public static PersistedAlmRegulationMode ToPersisted(this Shared.Common.DomainModel.Commons.Enums.AlmRegulationMode source)
            => source switch
            {
                AlmRegulationMode.Active => PersistedAlmRegulationMode.Active,
                AlmRegulationMode.Smart => PersistedAlmRegulationMode.Smart,
                AlmRegulationMode.Maximum => PersistedAlmRegulationMode.Maximum,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Five drive types are recognised. If a member is added to either enum without an arm here
        /// and in ToPersisted, values of that member throw at load or save time rather than mapping
        /// silently.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.AxisDriveType ToDomain(this PersistedAxisDriveType source)
            => source switch
            {
                PersistedAxisDriveType.SingleAxis => AxisDriveType.SingleAxis,
                PersistedAxisDriveType.MultiAxis => AxisDriveType.MultiAxis,
                PersistedAxisDriveType.CoupledSingleAxis => AxisDriveType.CoupledSingleAxis,
                PersistedAxisDriveType.ExtraLowVoltageExternalAxis => AxisDriveType.ExtraLowVoltageExternalAxis,
                PersistedAxisDriveType.ExtraLowVoltageIntegratedAxis => AxisDriveType.ExtraLowVoltageIntegratedAxis,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Mirror of the drive-type mapping, and the arms must stay in step with it. An arm present
        /// in only one direction lets a value be saved that can never be read back, or read a value
        /// that can never be saved.
        /// </summary>
        public static PersistedAxisDriveType ToPersisted(this Shared.Common.DomainModel.Commons.Enums.AxisDriveType source)
            => source switch
            {
                AxisDriveType.SingleAxis => PersistedAxisDriveType.SingleAxis,
                AxisDriveType.MultiAxis => PersistedAxisDriveType.MultiAxis,
                AxisDriveType.CoupledSingleAxis => PersistedAxisDriveType.CoupledSingleAxis,
                AxisDriveType.ExtraLowVoltageExternalAxis => PersistedAxisDriveType.ExtraLowVoltageExternalAxis,
                AxisDriveType.ExtraLowVoltageIntegratedAxis => PersistedAxisDriveType.ExtraLowVoltageIntegratedAxis,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Nine axis types map one to one by name. The switch has no fallback member, so an
        /// unmapped value is a hard failure rather than a default such as DriveControlledAxis.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.AxisType ToDomain(this PersistedAxisType source)
            => source switch
            {
                PersistedAxisType.PlcS71500SpeedAxis => AxisType.PlcS71500SpeedAxis,
                PersistedAxisType.PlcS71500PositionAxis => AxisType.PlcS71500PositionAxis,
                PersistedAxisType.PlcS71500SynchronousAxis => AxisType.PlcS71500SynchronousAxis,
                PersistedAxisType.NcInterpolationAxis => AxisType.NcInterpolationAxis,
                PersistedAxisType.ExternalPlcAuxiliaryAxis => AxisType.ExternalPlcAuxiliaryAxis,
                PersistedAxisType.NcInterpolationSpindle => AxisType.NcInterpolationSpindle,
                PersistedAxisType.NcPositionAxis => AxisType.NcPositionAxis,
                PersistedAxisType.NcAuxiliarySpindle => AxisType.NcAuxiliarySpindle,
                PersistedAxisType.DriveControlledAxis => AxisType.DriveControlledAxis,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse of the axis-type mapping with the same nine arms; a domain value outside them
        /// throws instead of being written.
        /// </summary>
        public static PersistedAxisType ToPersisted(this Shared.Common.DomainModel.Commons.Enums.AxisType source)
            => source switch
            {
                AxisType.PlcS71500SpeedAxis => PersistedAxisType.PlcS71500SpeedAxis,
                AxisType.PlcS71500PositionAxis => PersistedAxisType.PlcS71500PositionAxis,
                AxisType.PlcS71500SynchronousAxis => PersistedAxisType.PlcS71500SynchronousAxis,
                AxisType.NcInterpolationAxis => PersistedAxisType.NcInterpolationAxis,
                AxisType.ExternalPlcAuxiliaryAxis => PersistedAxisType.ExternalPlcAuxiliaryAxis,
                AxisType.NcInterpolationSpindle => PersistedAxisType.NcInterpolationSpindle,
                AxisType.NcPositionAxis => PersistedAxisType.NcPositionAxis,
                AxisType.NcAuxiliarySpindle => PersistedAxisType.NcAuxiliarySpindle,
                AxisType.DriveControlledAxis => PersistedAxisType.DriveControlledAxis,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Control modes map by name, including the underscored V_f and Vector_FW64 members, which
        /// must exist under these exact names on both enums for this switch to compile.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.ControlMode ToDomain(this PersistedControlMode source)
            => source switch
            {
                PersistedControlMode.Servo => ControlMode.Servo,
                PersistedControlMode.Vector => ControlMode.Vector,
                PersistedControlMode.V_f => ControlMode.V_f,
                PersistedControlMode.Vector_FW64 => ControlMode.Vector_FW64,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        public static PersistedControlMode ToPersisted(this Shared.Common.DomainModel.Commons.Enums.ControlMode source)
            => source switch
            {
                ControlMode.Servo => PersistedControlMode.Servo,
                ControlMode.Vector => PersistedControlMode.Vector,
                ControlMode.V_f => PersistedControlMode.V_f,
                ControlMode.Vector_FW64 => PersistedControlMode.Vector_FW64,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// UNKNOWN is an ordinary member here, not an error: it maps to the domain UNKNOWN, and
        /// only numbers outside the three named members throw.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.CoolantTemperatureSelection ToDomain(this PersistedCoolantTemperatureSelection source)
            => source switch
            {
                PersistedCoolantTemperatureSelection.UNKNOWN => CoolantTemperatureSelection.UNKNOWN,
                PersistedCoolantTemperatureSelection.CatalogValue => CoolantTemperatureSelection.CatalogValue,
                PersistedCoolantTemperatureSelection.Manually => CoolantTemperatureSelection.Manually,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Writes UNKNOWN back as the persisted UNKNOWN, so a selection holding UNKNOWN still
        /// round-trips without an exception.
        /// </summary>
        public static PersistedCoolantTemperatureSelection ToPersisted(this Shared.Common.DomainModel.Commons.Enums.CoolantTemperatureSelection source)
            => source switch
            {
                CoolantTemperatureSelection.UNKNOWN => PersistedCoolantTemperatureSelection.UNKNOWN,
                CoolantTemperatureSelection.CatalogValue => PersistedCoolantTemperatureSelection.CatalogValue,
                CoolantTemperatureSelection.Manually => PersistedCoolantTemperatureSelection.Manually,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// The two enums have different type names (the domain one ends in Portfolio), but their
        /// three members line up by name, so None, Ex_tc_Zone22 and Ex_tb_Zone21 each pass through
        /// unchanged.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.ExplosionProtectionDustPortfolio ToDomain(this PersistedExplosionProtectionDust source)
            => source switch
            {
                PersistedExplosionProtectionDust.None => ExplosionProtectionDustPortfolio.None,
                PersistedExplosionProtectionDust.Ex_tc_Zone22 => ExplosionProtectionDustPortfolio.Ex_tc_Zone22,
                PersistedExplosionProtectionDust.Ex_tb_Zone21 => ExplosionProtectionDustPortfolio.Ex_tb_Zone21,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse dust mapping. None has its own arm like the zone values, so it never reaches the
        /// throwing discard.
        /// </summary>
        public static PersistedExplosionProtectionDust ToPersisted(this Shared.Common.DomainModel.Commons.Enums.ExplosionProtectionDustPortfolio source)
            => source switch
            {
                ExplosionProtectionDustPortfolio.None => PersistedExplosionProtectionDust.None,
                ExplosionProtectionDustPortfolio.Ex_tc_Zone22 => PersistedExplosionProtectionDust.Ex_tc_Zone22,
                ExplosionProtectionDustPortfolio.Ex_tb_Zone21 => PersistedExplosionProtectionDust.Ex_tb_Zone21,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Same three-arm shape as the dust mapping, here for None and the gas zones Ex_ec_Zone2
        /// and Ex_db_Zone1.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.ExplosionProtectionGasPortfolio ToDomain(this PersistedExplosionProtectionGas source)
            => source switch
            {
                PersistedExplosionProtectionGas.None => ExplosionProtectionGasPortfolio.None,
                PersistedExplosionProtectionGas.Ex_ec_Zone2 => ExplosionProtectionGasPortfolio.Ex_ec_Zone2,
                PersistedExplosionProtectionGas.Ex_db_Zone1 => ExplosionProtectionGasPortfolio.Ex_db_Zone1,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse gas mapping; a value added to the domain enum needs an arm here before it can be
        /// saved.
        /// </summary>
        public static PersistedExplosionProtectionGas ToPersisted(this Shared.Common.DomainModel.Commons.Enums.ExplosionProtectionGasPortfolio source)
            => source switch
            {
                ExplosionProtectionGasPortfolio.None => PersistedExplosionProtectionGas.None,
                ExplosionProtectionGasPortfolio.Ex_ec_Zone2 => PersistedExplosionProtectionGas.Ex_ec_Zone2,
                ExplosionProtectionGasPortfolio.Ex_db_Zone1 => PersistedExplosionProtectionGas.Ex_db_Zone1,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Four mounting members map by name. Irrelevant is a real member with its own arm, so it
        /// loads as Irrelevant rather than failing.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting ToDomain(this PersistedFcMounting source)
            => source switch
            {
                PersistedFcMounting.MotorMountedSystem => PortfolioFcMounting.MotorMountedSystem,
                PersistedFcMounting.WallMountedSystem => PortfolioFcMounting.WallMountedSystem,
                PersistedFcMounting.WallMounted => PortfolioFcMounting.WallMounted,
                PersistedFcMounting.Irrelevant => PortfolioFcMounting.Irrelevant,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse mounting mapping. WallMountedSystem and WallMounted are separate members with
        /// separate arms; sending both to one persisted member would merge two distinct choices on
        /// save.
        /// </summary>
        public static PersistedFcMounting ToPersisted(this Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting source)
            => source switch
            {
                PortfolioFcMounting.MotorMountedSystem => PersistedFcMounting.MotorMountedSystem,
                PortfolioFcMounting.WallMountedSystem => PersistedFcMounting.WallMountedSystem,
                PortfolioFcMounting.WallMounted => PersistedFcMounting.WallMounted,
                PortfolioFcMounting.Irrelevant => PersistedFcMounting.Irrelevant,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Three gearbox categories map by name; the gearbox record mapper further down calls this
        /// for its GearboxCategory field.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.GearboxCategory ToDomain(this PersistedGearboxCategory source)
            => source switch
            {
                PersistedGearboxCategory.Planetary => GearboxCategory.Planetary,
                PersistedGearboxCategory.Standard => GearboxCategory.Standard,
                PersistedGearboxCategory.ExtraLowVoltageServo => GearboxCategory.ExtraLowVoltageServo,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse category mapping, called from the gearbox record's ToPersisted.
        /// </summary>
        public static PersistedGearboxCategory ToPersisted(this Shared.Common.DomainModel.Commons.Enums.GearboxCategory source)
            => source switch
            {
                GearboxCategory.Planetary => PersistedGearboxCategory.Planetary,
                GearboxCategory.Standard => PersistedGearboxCategory.Standard,
                GearboxCategory.ExtraLowVoltageServo => PersistedGearboxCategory.ExtraLowVoltageServo,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        public static PossibleOptionBase ToDomain(this PersistedPossibleOptionBase source)
        {
            // A null record throws ArgumentNullException here instead of a NullReferenceException
            // on the first property read, so a null element inside an option list fails with this
            // exception too.
            ArgumentNullException.ThrowIfNull(source);

            // A fresh object is returned on each call, so setting the result's IsChecked or Name
            // does not touch the persisted record.
            return new PossibleOptionBase
            {
                IsChecked = source.IsChecked,
                SeriesIds = source.SeriesIds.CloneList(),
                Name = source.Name,
            };
        }

        /// <summary>
        /// Reverse of the option mapping with the same three properties; ToPersistedArray applies
        /// it to each element.
        /// </summary>
        public static PersistedPossibleOptionBase ToPersisted(this PossibleOptionBase source)
        {
            // Same null guard as in the load direction, so a null entry in a domain option list
            // stops the save with ArgumentNullException.
            ArgumentNullException.ThrowIfNull(source);

            return new PersistedPossibleOptionBase
            {
                IsChecked = source.IsChecked,
                SeriesIds = source.SeriesIds.CloneList(),
                Name = source.Name,
            };
        }

        /// <summary>
        /// Converts a whole option list eagerly. ToArray runs every element conversion before
        /// returning, so an exception from any element surfaces here and no partial array comes
        /// back. An empty input gives an empty array.
        /// </summary>
        public static PossibleOptionBase[] ToDomainArray(this IEnumerable<PersistedPossibleOptionBase> source)
        {
            // Guards the sequence itself. The selection-data mapper in this class never reaches it
            // with null, because it calls through ?. and falls back to an empty array.
            ArgumentNullException.ThrowIfNull(source);

            return source.Select(x => x.ToDomain()).ToArray();
        }

        public static PersistedPossibleOptionBase[] ToPersistedArray(this IEnumerable<PossibleOptionBase> source)
        {
            // Null guard on the sequence. The selection-data mapper calls this only through ?., so
            // there a null list becomes an empty array instead of reaching this check.
            ArgumentNullException.ThrowIfNull(source);

            // Each element goes through ToPersisted, whose own null check rejects null elements
            // before any array is returned.
            return source.Select(x => x.ToPersisted()).ToArray();
        }

        /// <summary>
        /// Two coupling members, Direct and Flange; any other number throws.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.GearboxCoupling ToDomain(this PersistedGearboxCoupling source)
            => source switch
            {
                PersistedGearboxCoupling.Direct => GearboxCoupling.Direct,
                PersistedGearboxCoupling.Flange => GearboxCoupling.Flange,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse coupling mapping, used by the gearbox record's ToPersisted.
        /// </summary>
        public static PersistedGearboxCoupling ToPersisted(this Shared.Common.DomainModel.Commons.Enums.GearboxCoupling source)
            => source switch
            {
                GearboxCoupling.Direct => PersistedGearboxCoupling.Direct,
                GearboxCoupling.Flange => PersistedGearboxCoupling.Flange,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Any is a regular member here and maps to the domain Any; only numbers without a name
        /// reach the discard arm.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.GearboxOutputDirection ToDomain(this PersistedGearboxOutputDirection source)
            => source switch
            {
                PersistedGearboxOutputDirection.Any => GearboxOutputDirection.Any,
                PersistedGearboxOutputDirection.Axial => GearboxOutputDirection.Axial,
                PersistedGearboxOutputDirection.Angled => GearboxOutputDirection.Angled,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse output-direction mapping with the same three arms.
        /// </summary>
        public static PersistedGearboxOutputDirection ToPersisted(this Shared.Common.DomainModel.Commons.Enums.GearboxOutputDirection source)
            => source switch
            {
                GearboxOutputDirection.Any => PersistedGearboxOutputDirection.Any,
                GearboxOutputDirection.Axial => PersistedGearboxOutputDirection.Axial,
                GearboxOutputDirection.Angled => PersistedGearboxOutputDirection.Angled,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Four planetary categories map by name, with Any again handled as an ordinary member
        /// rather than as a wildcard.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory ToDomain(this PersistedGearboxPlanetaryCategory source)
            => source switch
            {
                PersistedGearboxPlanetaryCategory.Any => GearboxPlanetaryCategory.Any,
                PersistedGearboxPlanetaryCategory.Eco => GearboxPlanetaryCategory.Eco,
                PersistedGearboxPlanetaryCategory.Precision => GearboxPlanetaryCategory.Precision,
                PersistedGearboxPlanetaryCategory.BalancedLine => GearboxPlanetaryCategory.BalancedLine,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse planetary-category mapping, called from the gearbox record's ToPersisted.
        /// </summary>
        public static PersistedGearboxPlanetaryCategory ToPersisted(this Shared.Common.DomainModel.Commons.Enums.GearboxPlanetaryCategory source)
            => source switch
            {
                GearboxPlanetaryCategory.Any => PersistedGearboxPlanetaryCategory.Any,
                GearboxPlanetaryCategory.Eco => PersistedGearboxPlanetaryCategory.Eco,
                GearboxPlanetaryCategory.Precision => PersistedGearboxPlanetaryCategory.Precision,
                GearboxPlanetaryCategory.BalancedLine => PersistedGearboxPlanetaryCategory.BalancedLine,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Converts a persisted gearbox record by copying its two enable flags and mapping its four
        /// enum fields through the coupling, category, output-direction and planetary-category
        /// mappers above.
        /// </summary>
        public static GearboxPortfolio ToDomain(this PersistedGearboxPortfolio source)
        {
            // Throws ArgumentNullException for a null record. The selection-data mapper avoids
            // this by calling through ?., so a missing gearbox stays null there.
            ArgumentNullException.ThrowIfNull(source);

            // The initializer runs top to bottom. If the stored coupling has no arm, the exception
            // is raised before the category, direction and planetary fields are read, and no
            // gearbox object is returned.
            return new GearboxPortfolio
            {
                IsEnabled = source.IsEnabled,
                IsPlanetaryEnabled = source.IsPlanetaryEnabled,
                Coupling = source.Coupling.ToDomain(),
                GearboxCategory = source.GearboxCategory.ToDomain(),
                GearboxOutputDirection = source.GearboxOutputDirection.ToDomain(),
                GearboxPlanetaryCategory = source.GearboxPlanetaryCategory.ToDomain(),
            };
        }

        public static PersistedGearboxPortfolio ToPersisted(this GearboxPortfolio source)
        {
            // Null check for direct callers; from the selection-data mapper a null gearbox never
            // gets here because of ?.
            ArgumentNullException.ThrowIfNull(source);

            // A new persisted record is built each time, so the domain gearbox and the stored one
            // are separate objects.
            return new PersistedGearboxPortfolio
            {
                IsEnabled = source.IsEnabled,
                IsPlanetaryEnabled = source.IsPlanetaryEnabled,
                Coupling = source.Coupling.ToPersisted(),
                GearboxCategory = source.GearboxCategory.ToPersisted(),
                GearboxOutputDirection = source.GearboxOutputDirection.ToPersisted(),
                GearboxPlanetaryCategory = source.GearboxPlanetaryCategory.ToPersisted(),
            };
        }

        /// <summary>
        /// Three installation members; AnyForMigration has its own arm and loads as itself.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.PortfolioInstallation ToDomain(this PersistedInstallation source)
            => source switch
            {
                PersistedInstallation.CentralCabinetMounted => PortfolioInstallation.CentralCabinetMounted,
                PersistedInstallation.DecentralDistributedSingleAxis => PortfolioInstallation.DecentralDistributedSingleAxis,
                PersistedInstallation.AnyForMigration => PortfolioInstallation.AnyForMigration,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse installation mapping with the same three arms.
        /// </summary>
        public static PersistedInstallation ToPersisted(this Shared.Common.DomainModel.Commons.Enums.PortfolioInstallation source)
            => source switch
            {
                PortfolioInstallation.CentralCabinetMounted => PersistedInstallation.CentralCabinetMounted,
                PortfolioInstallation.DecentralDistributedSingleAxis => PersistedInstallation.DecentralDistributedSingleAxis,
                PortfolioInstallation.AnyForMigration => PersistedInstallation.AnyForMigration,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Four line-module members, Irrelevant included, each mapped by name.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.LineModule ToDomain(this PersistedLineModule source)
            => source switch
            {
                PersistedLineModule.Irrelevant => LineModule.Irrelevant,
                PersistedLineModule.Active => LineModule.Active,
                PersistedLineModule.Smart => LineModule.Smart,
                PersistedLineModule.Basic => LineModule.Basic,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse line-module mapping; each of the four members, Irrelevant included, has a
        /// one-to-one counterpart.
        /// </summary>
        public static PersistedLineModule ToPersisted(this Shared.Common.DomainModel.Commons.Enums.LineModule source)
            => source switch
            {
                LineModule.Irrelevant => PersistedLineModule.Irrelevant,
                LineModule.Active => PersistedLineModule.Active,
                LineModule.Smart => PersistedLineModule.Smart,
                LineModule.Basic => PersistedLineModule.Basic,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Ten motor solutions map by name. Alien and ExtraLowVoltageBrushless are ordinary
        /// members, not fallbacks.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.MotorSolution ToDomain(this PersistedMotorSolution source)
            => source switch
            {
                PersistedMotorSolution.MainsMotorAtConverter => MotorSolution.MainsMotorAtConverter,
                PersistedMotorSolution.Servo => MotorSolution.Servo,
                PersistedMotorSolution.ConverterDutyMotor => MotorSolution.ConverterDutyMotor,
                PersistedMotorSolution.SpindleCompact => MotorSolution.SpindleCompact,
                PersistedMotorSolution.SpindleBuiltIn => MotorSolution.SpindleBuiltIn,
                PersistedMotorSolution.TorqueComplete => MotorSolution.TorqueComplete,
                PersistedMotorSolution.TorqueBuiltin => MotorSolution.TorqueBuiltin,
                PersistedMotorSolution.Linear => MotorSolution.Linear,
                PersistedMotorSolution.Alien => MotorSolution.Alien,
                PersistedMotorSolution.ExtraLowVoltageBrushless => MotorSolution.ExtraLowVoltageBrushless,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        public static PersistedMotorSolution ToPersisted(this Shared.Common.DomainModel.Commons.Enums.MotorSolution source)
            => source switch
            {
                MotorSolution.MainsMotorAtConverter => PersistedMotorSolution.MainsMotorAtConverter,
                MotorSolution.Servo => PersistedMotorSolution.Servo,
                MotorSolution.ConverterDutyMotor => PersistedMotorSolution.ConverterDutyMotor,
                MotorSolution.SpindleCompact => PersistedMotorSolution.SpindleCompact,
                MotorSolution.SpindleBuiltIn => PersistedMotorSolution.SpindleBuiltIn,
                MotorSolution.TorqueComplete => PersistedMotorSolution.TorqueComplete,
                MotorSolution.TorqueBuiltin => PersistedMotorSolution.TorqueBuiltin,
                MotorSolution.Linear => PersistedMotorSolution.Linear,
                MotorSolution.Alien => PersistedMotorSolution.Alien,
                MotorSolution.ExtraLowVoltageBrushless => PersistedMotorSolution.ExtraLowVoltageBrushless,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// A value may combine several certificates, so each known flag is tested on its own and
        /// added to the result. This keeps working even if the two enums give the same certificate
        /// different bit positions: a persisted CE | EAC yields a domain CE | EAC. Unlike the plain
        /// enum mappers, this never throws; bits that match none of the five flags are dropped.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.ProductCertificates ToDomain(this PersistedProductCertificates source)
        {
            // Starting from None means a persisted value with none of the five flags set loads as
            // None.
            var portfolio = ProductCertificates.None;
            // HasFlag is true only when every bit of the tested member is also set in source.
            if (source.HasFlag(PersistedProductCertificates.CE))
            {
                portfolio |= ProductCertificates.CE;
            }

            if (source.HasFlag(PersistedProductCertificates.ULR_CSA))
            {
                portfolio |= ProductCertificates.ULR_CSA;
            }

            if (source.HasFlag(PersistedProductCertificates.CCC_CEL))
            {
                portfolio |= ProductCertificates.CCC_CEL;
            }

            if (source.HasFlag(PersistedProductCertificates.EAC))
            {
                portfolio |= ProductCertificates.EAC;
            }

            // This is the last check. A certificate added to either enum needs its own test here
            // and in ToPersisted, or it is silently lost.
            if (source.HasFlag(PersistedProductCertificates.KC))
            {
                portfolio |= ProductCertificates.KC;
            }

            // The result holds exactly the recognised certificates found in source.
            return portfolio;
        }

        /// <summary>
        /// Save-direction certificate mapping with the same five checks. Unknown domain bits are
        /// dropped rather than rejected, so a round trip keeps exactly the five named flags.
        /// </summary>
        public static PersistedProductCertificates ToPersisted(this Shared.Common.DomainModel.Commons.Enums.ProductCertificates source)
        {
            // Starting from None means a domain value with no certificates is stored as None.
            var persisted = PersistedProductCertificates.None;
            if (source.HasFlag(ProductCertificates.CE))
            {
                persisted |= PersistedProductCertificates.CE;
            }

            if (source.HasFlag(ProductCertificates.ULR_CSA))
            {
                persisted |= PersistedProductCertificates.ULR_CSA;
            }

            if (source.HasFlag(ProductCertificates.CCC_CEL))
            {
                persisted |= PersistedProductCertificates.CCC_CEL;
            }

            if (source.HasFlag(ProductCertificates.EAC))
            {
                persisted |= PersistedProductCertificates.EAC;
            }

            if (source.HasFlag(ProductCertificates.KC))
            {
                persisted |= PersistedProductCertificates.KC;
            }

            return persisted;
        }

        public static ResultPortfolioState ToDomain(this PersistedResultPortfolioState source)
        {
            // This checks the record itself for null; its fields are converted below without a
            // separate check.
            ArgumentNullException.ThrowIfNull(source);

            // Any failing field conversion aborts the whole state, and no partially filled object
            // is returned.
            return new ResultPortfolioState
            {
                AxisDriveType = source.AxisDriveType.ToDomain(),
                Installation = source.Installation.ToDomain(),
                Mounting = source.Mounting.ToDomain(),
                MotorSolution = source.MotorSolution.ToDomain(),
                Gearbox = source.Gearbox.ToDomain(),
                LineModule = source.LineModule.ToDomain(),
            };
        }

        /// <summary>
        /// Inverse of the result-state mapping, field by field.
        /// </summary>
        public static PersistedResultPortfolioState ToPersisted(this ResultPortfolioState source)
        {
            // Same null guard on the record as in the load direction.
            ArgumentNullException.ThrowIfNull(source);

            // Each field goes through the ToPersisted overload for its domain type, so an unmapped
            // member in any of the six aborts the save.
            return new PersistedResultPortfolioState
            {
                AxisDriveType = source.AxisDriveType.ToPersisted(),
                Installation = source.Installation.ToPersisted(),
                Mounting = source.Mounting.ToPersisted(),
                MotorSolution = source.MotorSolution.ToPersisted(),
                Gearbox = source.Gearbox.ToPersisted(),
                LineModule = source.LineModule.ToPersisted(),
            };
        }

        /// <summary>
        /// Same bit-by-bit scheme as the certificate mapping, over fifteen safety functions from
        /// STO to SMT. A persisted STO | SLS | SBC becomes STO | SLS | SBC, and bits outside the
        /// fifteen are silently dropped.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.SafetyFunctions ToDomain(this PersistedSafetyFunctions source)
        {
            // None is the starting point, so a record with no safety functions loads as None.
            var portfolio = SafetyFunctions.None;
            // Each test only adds bits and never removes them, so the order of the checks does not
            // affect the result.
            if (source.HasFlag(PersistedSafetyFunctions.STO))
            {
                portfolio |= SafetyFunctions.STO;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SLS))
            {
                portfolio |= SafetyFunctions.SLS;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SDI))
            {
                portfolio |= SafetyFunctions.SDI;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SSM))
            {
                portfolio |= SafetyFunctions.SSM;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SS2))
            {
                portfolio |= SafetyFunctions.SS2;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SOS))
            {
                portfolio |= SafetyFunctions.SOS;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SLA))
            {
                portfolio |= SafetyFunctions.SLA;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SP))
            {
                portfolio |= SafetyFunctions.SP;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SLP))
            {
                portfolio |= SafetyFunctions.SLP;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SCA))
            {
                portfolio |= SafetyFunctions.SCA;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SBC))
            {
                portfolio |= SafetyFunctions.SBC;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SBT))
            {
                portfolio |= SafetyFunctions.SBT;
            }

            // SS1t and SS1ar are separate members with separate tests; setting one never sets the
            // other here.
            if (source.HasFlag(PersistedSafetyFunctions.SS1t))
            {
                portfolio |= SafetyFunctions.SS1t;
            }

            if (source.HasFlag(PersistedSafetyFunctions.SS1ar))
            {
                portfolio |= SafetyFunctions.SS1ar;
            }

            // This is the last of the fifteen checks. A new safety function needs a test both here
            // and in ToPersisted, or it is dropped without an error.
            if (source.HasFlag(PersistedSafetyFunctions.SMT))
            {
                portfolio |= SafetyFunctions.SMT;
            }

            return portfolio;
        }

        public static PersistedSafetyFunctions ToPersisted(this Shared.Common.DomainModel.Commons.Enums.SafetyFunctions source)
        {
            // Starting from None gives an empty persisted set for a domain value with no
            // functions.
            var persisted = PersistedSafetyFunctions.None;
            if (source.HasFlag(SafetyFunctions.STO))
            {
                persisted |= PersistedSafetyFunctions.STO;
            }

            if (source.HasFlag(SafetyFunctions.SLS))
            {
                persisted |= PersistedSafetyFunctions.SLS;
            }

            if (source.HasFlag(SafetyFunctions.SDI))
            {
                persisted |= PersistedSafetyFunctions.SDI;
            }

            if (source.HasFlag(SafetyFunctions.SSM))
            {
                persisted |= PersistedSafetyFunctions.SSM;
            }

            if (source.HasFlag(SafetyFunctions.SS2))
            {
                persisted |= PersistedSafetyFunctions.SS2;
            }

            if (source.HasFlag(SafetyFunctions.SOS))
            {
                persisted |= PersistedSafetyFunctions.SOS;
            }

            if (source.HasFlag(SafetyFunctions.SLA))
            {
                persisted |= PersistedSafetyFunctions.SLA;
            }

            if (source.HasFlag(SafetyFunctions.SP))
            {
                persisted |= PersistedSafetyFunctions.SP;
            }

            if (source.HasFlag(SafetyFunctions.SLP))
            {
                persisted |= PersistedSafetyFunctions.SLP;
            }

            if (source.HasFlag(SafetyFunctions.SCA))
            {
                persisted |= PersistedSafetyFunctions.SCA;
            }

            if (source.HasFlag(SafetyFunctions.SBC))
            {
                persisted |= PersistedSafetyFunctions.SBC;
            }

            if (source.HasFlag(SafetyFunctions.SBT))
            {
                persisted |= PersistedSafetyFunctions.SBT;
            }

            if (source.HasFlag(SafetyFunctions.SS1t))
            {
                persisted |= PersistedSafetyFunctions.SS1t;
            }

            if (source.HasFlag(SafetyFunctions.SS1ar))
            {
                persisted |= PersistedSafetyFunctions.SS1ar;
            }

            // This is the last check. Flags are written one by one, so a domain value holding SMT
            // alone is stored as SMT alone.
            if (source.HasFlag(SafetyFunctions.SMT))
            {
                persisted |= PersistedSafetyFunctions.SMT;
            }

            return persisted;
        }

        /// <summary>
        /// Rebuilds the full domain selection from a persisted record. Scalar fields are copied,
        /// three integer-coded quantities are wrapped in SZDouble, and enums and flags go through
        /// the mappers above. The three series lists become arrays of domain options, and the two
        /// integer-coded safety settings are decoded by ToSafetyActualValueSensing and ToSilLevel.
        /// </summary>
        public static PortfolioSelectionData ToDomain(this PersistedSelectionData source)
        {
            // A null record throws ArgumentNullException; null series lists and a null gearbox
            // inside it are tolerated below.
            ArgumentNullException.ThrowIfNull(source);

            // The initializer runs top to bottom, so the first member with no matching arm throws
            // and nothing is returned. Null series lists become empty arrays through ?? [], and a
            // null Gearbox stays null because ?. skips the call. CoolantTemperature is always
            // wrapped, so a stored 0 arrives as new SZDouble(0), the same value that ToPersisted
            // writes when the domain temperature has no value.
            return new PortfolioSelectionData
            {
                SupplySystemVoltageLevel = source.SupplySystemVoltageLevel.ToDomain(),
                StandardVoltageOfSupplySystem = new SZDouble(source.StandardVoltageOfSupplySystem),
                PermanentlyDivergentSupplyVoltage = new SZDouble(source.PermanentlyDivergentSupplyVoltage),
                Frequency = source.Frequency,
                Phases = source.Phases,
                ShortTermFluctoationEnabled = source.ShortTermFluctuationEnabled,
                FluctoationPercent = source.FluctuationPercent,
                IsAmbientTemperatureCombined = source.IsAmbientTemperatureCombined,
                Temperature4Motor = source.Temperature4Motor,
                Temperature4FrequencyConverter = source.Temperature4FrequencyConverter,
                IsInstallationAltitudeCombined = source.IsInstallationAltitudeCombined,
                Altitude4Motor = source.Altitude4Motor,
                Altitude4FrequencyConverter = source.Altitude4FrequencyConverter,
                CoolantTemperatureSelection = source.CoolantTemperatureSelection.ToDomain(),
                CoolantTemperature = new SZDouble(source.CoolantTemperature),
                ExplosionProtectionDust = source.ExplosionProtectionDust.ToDomain(),
                ExplosionProtectionGas = source.ExplosionProtectionGas.ToDomain(),
                SafetyFunctions = source.SafetyFunctions.ToDomain(),
                GearboxSeries = source.GearboxSeries?.ToDomainArray() ?? [],
                MotorSeries = source.MotorSeries?.ToDomainArray() ?? [],
                FrequencyConverterSeries = source.FrequencyConverterSeries?.ToDomainArray() ?? [],
                CountryId = source.CountryId,
                Gearbox = source.Gearbox?.ToDomain(),
                ProductCertificates = source.ProductCertificates.ToDomain(),
                RegenerativeBrake = source.RegenerativeBrake.ToDomain(),
                FieldBus = source.FieldBus.ToDomain(),
                Installation = source.Installation.ToDomain(),
                Mounting = source.Mounting.ToDomain(),
                AxisDriveType = source.AxisDriveType.ToDomain(),
                LineModule = source.LineModule.ToDomain(),
                MotionControl = source.MotionControl.ToDomain(),
                NumericalControlType = source.NumericalControlType.ToDomain(),
                SpeedControlMode = source.SpeedControlMode.ToDomain(),
                MotorSolution = source.MotorSolution.ToDomain(),
                ControlMode = source.ControlMode.ToDomain(),
                AlmRegulationMode = source.AlmRegulationMode.ToDomain(),
                SelectedSafetyActualValueSensing = ToSafetyActualValueSensing(source.SelectedSafetyActualValueSensing),
                SelectedSafetyIntegrityLevel = ToSilLevel(source.SelectedSafetyIntegrityLevel),
            };
        }

        /// <summary>
        /// Writes a domain selection back to its persisted record, the inverse of the mapping
        /// above. SZDouble quantities are cast to integers, enums and flags go through the
        /// ToPersisted overloads, and series arrays become persisted option arrays. The two safety
        /// settings are stored as integers.
        /// </summary>
        public static PersistedSelectionData ToPersisted(this PortfolioSelectionData source)
        {
            // Same null guard; null series lists and a null gearbox inside the selection are
            // handled below.
            ArgumentNullException.ThrowIfNull(source);

            // The voltage casts to int cut any fraction off toward zero, so a standard voltage of
            // 400.7 is stored as 400. A coolant temperature without a value is stored as 0 and
            // loads back as SZDouble(0), so its absence is not kept across a round trip. Null
            // series lists become empty arrays, which load back as empty rather than null. The
            // safety settings use the int-returning ToPersisted overloads, so SIL2 is stored as 2.
            return new PersistedSelectionData
            {
                SupplySystemVoltageLevel = source.SupplySystemVoltageLevel.ToPersisted(),
                StandardVoltageOfSupplySystem = (int)source.StandardVoltageOfSupplySystem.Value,
                PermanentlyDivergentSupplyVoltage = (int)source.PermanentlyDivergentSupplyVoltage.Value,
                Frequency = source.Frequency,
                Phases = source.Phases,
                ShortTermFluctuationEnabled = source.ShortTermFluctoationEnabled,
                FluctuationPercent = source.FluctoationPercent,
                IsAmbientTemperatureCombined = source.IsAmbientTemperatureCombined,
                Temperature4Motor = source.Temperature4Motor,
                Temperature4FrequencyConverter = source.Temperature4FrequencyConverter,
                IsInstallationAltitudeCombined = source.IsInstallationAltitudeCombined,
                Altitude4Motor = source.Altitude4Motor,
                Altitude4FrequencyConverter = source.Altitude4FrequencyConverter,
                CoolantTemperatureSelection = source.CoolantTemperatureSelection.ToPersisted(),
                CoolantTemperature = source.CoolantTemperature.HasValue ? (int)(double)source.CoolantTemperature.Value : 0,
                ExplosionProtectionDust = source.ExplosionProtectionDust.ToPersisted(),
                ExplosionProtectionGas = source.ExplosionProtectionGas.ToPersisted(),
                SafetyFunctions = source.SafetyFunctions.ToPersisted(),
                SelectedSafetyActualValueSensing = source.SelectedSafetyActualValueSensing.ToPersisted(),
                SelectedSafetyIntegrityLevel = source.SelectedSafetyIntegrityLevel.ToPersisted(),
                GearboxSeries = source.GearboxSeries?.ToPersistedArray() ?? [],
                MotorSeries = source.MotorSeries?.ToPersistedArray() ?? [],
                FrequencyConverterSeries = source.FrequencyConverterSeries?.ToPersistedArray() ?? [],
                CountryId = source.CountryId,
                Gearbox = source.Gearbox?.ToPersisted(),
                ProductCertificates = source.ProductCertificates.ToPersisted(),
                RegenerativeBrake = source.RegenerativeBrake.ToPersisted(),
                FieldBus = source.FieldBus.ToPersisted(),
                Installation = source.Installation.ToPersisted(),
                Mounting = source.Mounting.ToPersisted(),
                AxisDriveType = source.AxisDriveType.ToPersisted(),
                LineModule = source.LineModule.ToPersisted(),
                MotionControl = source.MotionControl.ToPersisted(),
                NumericalControlType = source.NumericalControlType.ToPersisted(),
                SpeedControlMode = source.SpeedControlMode.ToPersisted(),
                MotorSolution = source.MotorSolution.ToPersisted(),
                ControlMode = source.ControlMode.ToPersisted(),
                AlmRegulationMode = source.AlmRegulationMode.ToPersisted(),
            };
        }

        /// <summary>
        /// Decodes a persisted supply system, stored as voltage, phase count and frequency, into a
        /// single domain enum member by passing those three values to
        /// GetStandardSupplySystemEnumFromValues.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.StandardSupplySystem ToDomain(this PersistedStandardSupplySystem source)
        {
            // The persisted form is a reference type, and unlike the record mappers above, a
            // missing record loads as UNKNOWN instead of throwing.
            if (source is null)
            {
                return StandardSupplySystem.UNKNOWN;
            }

            // Which member a given voltage, phase and frequency triple maps to, including a triple
            // that matches no member, is decided by that helper and not here.
            return StandardSupplySystemExtensions.GetStandardSupplySystemEnumFromValues(source.Voltage, source.Phases, source.Frequency);
        }

        /// <summary>
        /// Splits a domain supply-system member into its three parts through the three
        /// Get...FromStandardSupplySystemEnum extensions and stores them in a new record.
        /// </summary>
        public static PersistedStandardSupplySystem ToPersisted(this Shared.Common.DomainModel.Commons.Enums.StandardSupplySystem source)
        {
            // The three getters are independent reads of the same member, so their call order does
            // not matter.
            var voltage = source.GetVoltageFromStandardSupplySystemEnum();
            var phases = source.GetPhasesFromStandardSupplySystemEnum();
            var frequency = source.GetFrequencyFromStandardSupplySystemEnum();

            return new PersistedStandardSupplySystem
            {
                Voltage = voltage,
                Phases = phases,
                Frequency = frequency,
            };
        }

        /// <summary>
        /// Two voltage levels, LowVoltage and ExtraLowVoltage; any other number throws.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.SupplySystemVoltageLevel ToDomain(this PersistedSupplySystemVoltageLevel source)
            => source switch
            {
                PersistedSupplySystemVoltageLevel.LowVoltage => SupplySystemVoltageLevel.LowVoltage,
                PersistedSupplySystemVoltageLevel.ExtraLowVoltage => SupplySystemVoltageLevel.ExtraLowVoltage,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse voltage-level mapping with the same two arms.
        /// </summary>
        public static PersistedSupplySystemVoltageLevel ToPersisted(this Shared.Common.DomainModel.Commons.Enums.SupplySystemVoltageLevel source)
            => source switch
            {
                SupplySystemVoltageLevel.LowVoltage => PersistedSupplySystemVoltageLevel.LowVoltage,
                SupplySystemVoltageLevel.ExtraLowVoltage => PersistedSupplySystemVoltageLevel.ExtraLowVoltage,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Eight fieldbus members, Any and IoControlled included, map by name.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus ToDomain(this PersistedTechnologyFieldbus source)
            => source switch
            {
                PersistedTechnologyFieldbus.Any => TechnologyFieldbus.Any,
                PersistedTechnologyFieldbus.Profinet => TechnologyFieldbus.Profinet,
                PersistedTechnologyFieldbus.Profibus_dp => TechnologyFieldbus.Profibus_dp,
                PersistedTechnologyFieldbus.AS_i => TechnologyFieldbus.AS_i,
                PersistedTechnologyFieldbus.USS_Modbus_RTU => TechnologyFieldbus.USS_Modbus_RTU,
                PersistedTechnologyFieldbus.IoControlled => TechnologyFieldbus.IoControlled,
                PersistedTechnologyFieldbus.CanOpen => TechnologyFieldbus.CanOpen,
                PersistedTechnologyFieldbus.EtherCat => TechnologyFieldbus.EtherCat,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        public static PersistedTechnologyFieldbus ToPersisted(this Shared.Common.DomainModel.Commons.Enums.TechnologyFieldbus source)
            => source switch
            {
                TechnologyFieldbus.Any => PersistedTechnologyFieldbus.Any,
                TechnologyFieldbus.Profinet => PersistedTechnologyFieldbus.Profinet,
                TechnologyFieldbus.Profibus_dp => PersistedTechnologyFieldbus.Profibus_dp,
                TechnologyFieldbus.AS_i => PersistedTechnologyFieldbus.AS_i,
                TechnologyFieldbus.USS_Modbus_RTU => PersistedTechnologyFieldbus.USS_Modbus_RTU,
                TechnologyFieldbus.IoControlled => PersistedTechnologyFieldbus.IoControlled,
                TechnologyFieldbus.CanOpen => PersistedTechnologyFieldbus.CanOpen,
                TechnologyFieldbus.EtherCat => PersistedTechnologyFieldbus.EtherCat,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Four motion-control members map by name, with Any as an ordinary member.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl ToDomain(this PersistedTechnologyMotionControl source)
            => source switch
            {
                PersistedTechnologyMotionControl.Any => TechnologyMotionControl.Any,
                PersistedTechnologyMotionControl.DriveControllerEpos => TechnologyMotionControl.DriveControllerEpos,
                PersistedTechnologyMotionControl.PlcBased => TechnologyMotionControl.PlcBased,
                PersistedTechnologyMotionControl.NumericalControl => TechnologyMotionControl.NumericalControl,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse motion-control mapping with the same four arms.
        /// </summary>
        public static PersistedTechnologyMotionControl ToPersisted(this Shared.Common.DomainModel.Commons.Enums.TechnologyMotionControl source)
            => source switch
            {
                TechnologyMotionControl.Any => PersistedTechnologyMotionControl.Any,
                TechnologyMotionControl.DriveControllerEpos => PersistedTechnologyMotionControl.DriveControllerEpos,
                TechnologyMotionControl.PlcBased => PersistedTechnologyMotionControl.PlcBased,
                TechnologyMotionControl.NumericalControl => PersistedTechnologyMotionControl.NumericalControl,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Three numerical-control types map by name, spelled exactly as declared on both enums,
        /// including MachineSolutuionCustomizedUserInterface.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType ToDomain(this PersistedTechnologyNumericalControlType source)
            => source switch
            {
                PersistedTechnologyNumericalControlType.CNCSolution => TechnologyNumericalControlType.CNCSolution,
                PersistedTechnologyNumericalControlType.MachineSolutuionCustomizedUserInterface => TechnologyNumericalControlType.MachineSolutuionCustomizedUserInterface,
                PersistedTechnologyNumericalControlType.HighlyProductiveMachineTools => TechnologyNumericalControlType.HighlyProductiveMachineTools,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse numerical-control-type mapping with the same three arms.
        /// </summary>
        public static PersistedTechnologyNumericalControlType ToPersisted(this Shared.Common.DomainModel.Commons.Enums.TechnologyNumericalControlType source)
            => source switch
            {
                TechnologyNumericalControlType.CNCSolution => PersistedTechnologyNumericalControlType.CNCSolution,
                TechnologyNumericalControlType.MachineSolutuionCustomizedUserInterface => PersistedTechnologyNumericalControlType.MachineSolutuionCustomizedUserInterface,
                TechnologyNumericalControlType.HighlyProductiveMachineTools => PersistedTechnologyNumericalControlType.HighlyProductiveMachineTools,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Three regenerative-brake options map by name, Any included.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.TechnologyRegenerativeBrake ToDomain(this PersistedTechnologyRegenerativeBrake source)
            => source switch
            {
                PersistedTechnologyRegenerativeBrake.Any => TechnologyRegenerativeBrake.Any,
                PersistedTechnologyRegenerativeBrake.FeedbackMainSupply => TechnologyRegenerativeBrake.FeedbackMainSupply,
                PersistedTechnologyRegenerativeBrake.DissipateBrakeResistor => TechnologyRegenerativeBrake.DissipateBrakeResistor,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse regenerative-brake mapping with the same three arms.
        /// </summary>
        public static PersistedTechnologyRegenerativeBrake ToPersisted(this Shared.Common.DomainModel.Commons.Enums.TechnologyRegenerativeBrake source)
            => source switch
            {
                TechnologyRegenerativeBrake.Any => PersistedTechnologyRegenerativeBrake.Any,
                TechnologyRegenerativeBrake.FeedbackMainSupply => PersistedTechnologyRegenerativeBrake.FeedbackMainSupply,
                TechnologyRegenerativeBrake.DissipateBrakeResistor => PersistedTechnologyRegenerativeBrake.DissipateBrakeResistor,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Six speed-control modes map by name. SpeedControlWithEncoder and its Vector and Servo
        /// variants are distinct members with their own arms.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.TechnologySpeedControlMode ToDomain(this PersistedTechnologySpeedControlMode source)
            => source switch
            {
                PersistedTechnologySpeedControlMode.Any => TechnologySpeedControlMode.Any,
                PersistedTechnologySpeedControlMode.FrequencyControlled => TechnologySpeedControlMode.FrequencyControlled,
                PersistedTechnologySpeedControlMode.SensorlessSpeedControl => TechnologySpeedControlMode.SensorlessSpeedControl,
                PersistedTechnologySpeedControlMode.SpeedControlWithEncoder => TechnologySpeedControlMode.SpeedControlWithEncoder,
                PersistedTechnologySpeedControlMode.SpeedControlWithEncoderVector => TechnologySpeedControlMode.SpeedControlWithEncoderVector,
                PersistedTechnologySpeedControlMode.SpeedControlWithEncoderServo => TechnologySpeedControlMode.SpeedControlWithEncoderServo,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        /// <summary>
        /// Reverse speed-control mapping with the same six arms.
        /// </summary>
        public static PersistedTechnologySpeedControlMode ToPersisted(this Shared.Common.DomainModel.Commons.Enums.TechnologySpeedControlMode source)
            => source switch
            {
                TechnologySpeedControlMode.Any => PersistedTechnologySpeedControlMode.Any,
                TechnologySpeedControlMode.FrequencyControlled => PersistedTechnologySpeedControlMode.FrequencyControlled,
                TechnologySpeedControlMode.SensorlessSpeedControl => PersistedTechnologySpeedControlMode.SensorlessSpeedControl,
                TechnologySpeedControlMode.SpeedControlWithEncoder => PersistedTechnologySpeedControlMode.SpeedControlWithEncoder,
                TechnologySpeedControlMode.SpeedControlWithEncoderVector => PersistedTechnologySpeedControlMode.SpeedControlWithEncoderVector,
                TechnologySpeedControlMode.SpeedControlWithEncoderServo => PersistedTechnologySpeedControlMode.SpeedControlWithEncoderServo,
                _ => throw new UnreachableException($"Unknown enum value: {source}"),
            };

        public static Shared.Common.DomainModel.Commons.Enums.SILLevel ToSilLevel(int source) => source switch
        {
            0 => SILLevel.None,
            2 => SILLevel.SIL2,
            3 => SILLevel.SIL3,
            _ => throw new UnreachableException($"Unable to convert value: {source}"),
        };

        /// <summary>
        /// Encodes a SIL level as the integer that ToSilLevel reads back, so the pair round-trips:
        /// SIL3 becomes 3, and 3 loads as SIL3. It shares the name ToPersisted with the enum
        /// mappers and is chosen by its receiver type; the selection-data ToPersisted stores its
        /// int result.
        /// </summary>
        public static int ToPersisted(this Shared.Common.DomainModel.Commons.Enums.SILLevel source) => source switch
        {
            SILLevel.None => 0,
            SILLevel.SIL2 => 2,
            SILLevel.SIL3 => 3,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };

        /// <summary>
        /// Decodes the stored integer for safety actual-value sensing: 0 is None, 1 is
        /// WithoutEncoder, 2 is SingleEncoderSystem and 3 is DoubleEncoderSystem. Any other value,
        /// such as 4 or -1, throws and stops the selection-data load.
        /// </summary>
        public static Shared.Common.DomainModel.Commons.Enums.SafetyActualValueSensing ToSafetyActualValueSensing(int source) => source switch
        {
            0 => SafetyActualValueSensing.None,
            1 => SafetyActualValueSensing.WithoutEncoder,
            2 => SafetyActualValueSensing.SingleEncoderSystem,
            3 => SafetyActualValueSensing.DoubleEncoderSystem,
            _ => throw new UnreachableException($"Unable to convert value: {source}"),
        };

        /// <summary>
        /// Inverse of ToSafetyActualValueSensing: each member is written as the integer that method
        /// maps back to it, so DoubleEncoderSystem is stored as 3 and reads back unchanged.
        /// </summary>
        public static int ToPersisted(this Shared.Common.DomainModel.Commons.Enums.SafetyActualValueSensing source) => source switch
        {
            SafetyActualValueSensing.None => 0,
            SafetyActualValueSensing.WithoutEncoder => 1,
            SafetyActualValueSensing.SingleEncoderSystem => 2,
            SafetyActualValueSensing.DoubleEncoderSystem => 3,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };
    }
}
