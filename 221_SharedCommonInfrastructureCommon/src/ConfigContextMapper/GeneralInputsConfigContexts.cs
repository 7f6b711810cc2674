/*
 * Translates domain selections into the integer codes of ConfigurationContexts used by the
 * configuration engine, plus two pipe-separated strings. Each method is a standalone switch over
 * its inputs: an Empty choice usually becomes null, a supported value becomes the cast code, and
 * anything else throws NotSupportedException, so callers must pass only listed values or handle
 * that exception. MotorTechnology breaks this pattern by returning null for unlisted values.
 * SafetyFunctions expands a flag combination into a list. The three-argument Installation combines
 * three inputs and throws ArgumentOutOfRangeException for an unlisted installation. No state is
 * kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;

namespace Shared.Common.Infrastructure.Commons.ConfigContextMapper 
    {
    using Enums = Shared.Common.DomainModel.Commons.Enums;

    public class GeneralInputsConfigContexts : IGeneralInputsConfigContexts 
        {
        /// <summary>
        /// Empty maps to null. Each other listed bus maps to the code of the same name, for example
        /// Profinet to FieldbusInterface.Profinet, and an unlisted value throws.
        /// </summary>
        public int? FieldbusInterface(TechnologyFieldbus technologyFieldbus) 
            {
            return technologyFieldbus switch 
                {
                TechnologyFieldbus.Empty => null,
                TechnologyFieldbus.Profibus => (int?)ConfigurationContexts.FieldbusInterface.Profibus,
                TechnologyFieldbus.Profinet => (int?)ConfigurationContexts.FieldbusInterface.Profinet,
                TechnologyFieldbus.EtherNetIPDLR => (int?)ConfigurationContexts.FieldbusInterface.EtherNetIPDLR,
                TechnologyFieldbus.SafetyIntegratedPFH => (int?)ConfigurationContexts.FieldbusInterface.SafetyIntegratedPFH,
                TechnologyFieldbus.SafeLinkPFH => (int?)ConfigurationContexts.FieldbusInterface.SafeLinkPFH,
                TechnologyFieldbus.USSRS232 => (int?)ConfigurationContexts.FieldbusInterface.USSRS232,
                TechnologyFieldbus.AnalogIODI32 => (int?)ConfigurationContexts.FieldbusInterface.AnalogIODI32,
                _ => throw new NotSupportedException("The FieldbusInterface input not supported by Configuration Engine")
                };
            }

        /// <summary>
        /// Category 3D maps to Zone22, category 2D to Zone21, and Empty to null.
        /// </summary>
        public int? MinimalExplosionProtectionDust(ExplosionProtectionDustPortfolio explosionProtectionDust) 
            {
            return explosionProtectionDust switch 
                {
                ExplosionProtectionDustPortfolio.Empty => null,
                ExplosionProtectionDustPortfolio.Use_Zone_22_equipment_category_3D => (int?)ConfigurationContexts.MinimalExplosionProtectionDust.Zone22,
                ExplosionProtectionDustPortfolio.Use_Zone_21_equipment_category_2D => (int?)ConfigurationContexts.MinimalExplosionProtectionDust.Zone21,
                _ => throw new NotSupportedException("The MinimalExplosionProtectionDust input not supported by Configuration Engine")
                };
            }

        /// <summary>
        /// Follows the same pattern as dust: category 3 G maps to Zone2, category 2 G to Zone1, and
        /// Empty to null.
        /// </summary>
        public int? MinimalExplosionProtectionGas(ExplosionProtectionGasPortfolio explosionProtectionGas) 
            {
            return explosionProtectionGas switch 
                {
                ExplosionProtectionGasPortfolio.Empty => null,
                ExplosionProtectionGasPortfolio.Use_Zone_2_equipment_category_3_G => (int?)ConfigurationContexts.MinimalExplosionProtectionGas.Zone2,
                ExplosionProtectionGasPortfolio.Use_Zone_1_equipment_category_2_G => (int?)ConfigurationContexts.MinimalExplosionProtectionGas.Zone1,
                _ => throw new NotSupportedException("The MinimalExplosionProtectionGas input not supported by Configuration Engine")
                };
            }

        /// <summary>
        /// No arm returns null. Any value other than the four listed throws, and SINAMICSG130 maps
        /// to the SINAMICSG13G150 code.
        /// </summary>
        public int? MotionControlRequirements(TechnologyMotionControl technologyMotionControl) 
            {
            return technologyMotionControl switch 
                {
                TechnologyMotionControl.T400 => (int?)ConfigurationContexts.MotionControlRequirements.T400,
                TechnologyMotionControl.SINAMICSG130 => (int?)ConfigurationContexts.MotionControlRequirements.SINAMICSG13G150,
                TechnologyMotionControl.SINAMICSS120 => (int?)ConfigurationContexts.MotionControlRequirements.SINAMICSS120,
                TechnologyMotionControl.SINAMICSS150 => (int?)ConfigurationContexts.MotionControlRequirements.SINAMICSS150,
                _ => throw new NotSupportedException("The MotionControlRequirements input not supported by Configuration Engine")
                };
            }

        /// <summary>
        /// Returns a plain int because every accepted level has a code: SILCL2 maps to SIL2 and
        /// SILCL3 to SIL3. Any other level throws.
        /// </summary>
        public int SafetyIntegrityLevel(SILLevel value) 
            {
            return value switch 
                {
                SILLevel.SILCL2 => (int)ConfigurationContexts.SafetyIntegrityLevel.SIL2,
                SILLevel.SILCL3 => (int)ConfigurationContexts.SafetyIntegrityLevel.SIL3,
                _ => throw new NotSupportedException("The SafetyIntegrityLevel input not supported by Configuration Engine")
                };
            }

        /// <summary>
        /// All four listed values, including notSelected, map to a code rather than null.
        /// Available_With_Pre_Selection maps to the AvailableTripping code.
        /// </summary>
        public int SafetyActualValueSensing(SafetyActualValueSensing value) 
            {
            return value switch 
                {
                Enums.SafetyActualValueSensing.notSelected => (int)ConfigurationContexts.SafetyActualValueSensing.notSelected,
                Enums.SafetyActualValueSensing.NotAvailable => (int)ConfigurationContexts.SafetyActualValueSensing.NotAvailable,
                Enums.SafetyActualValueSensing.Available => (int)ConfigurationContexts.SafetyActualValueSensing.Available,
                Enums.SafetyActualValueSensing.Available_With_Pre_Selection => (int)ConfigurationContexts.SafetyActualValueSensing.AvailableTripping,
                _ => throw new NotSupportedException("The SafetyActualValueSensing input not supported by Configuration Engine")
                };
            }

        /// <summary>
        /// Splits a flag combination into one engine code per contained member; for example, an
        /// input of STO|SLS yields the STO and SLS codes. Empty returns an empty list instead of
        /// throwing.
        /// </summary>
        public List<int> SafetyFunctions(SafetyFunctions safetyFunction)
            {
            if (safetyFunction == Enums.SafetyFunctions.Empty)
                {
                return [];
                }

            var listSafetyFunctions = new List<int>();

            // Empty is excluded because HasFlag(Empty) is true for every input. Enum.GetValues
            // orders members by value, so the output follows that order, not the order in which
            // flags were combined.
            var singleSafetyFunctions = Enum.GetValues(typeof(SafetyFunctions)).Cast<SafetyFunctions>().Where(
                r => safetyFunction.HasFlag(r) && r != Enums.SafetyFunctions.Empty);

            // Each contained member adds exactly one code: the ConfigurationContexts code of the
            // same name.
            foreach (var item in singleSafetyFunctions)
                {
                switch (item)
                    {
                    case Enums.SafetyFunctions.STO:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.STO);
                        break;
                    case Enums.SafetyFunctions.SBT:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SBT);
                        break;
                    case Enums.SafetyFunctions.SLS:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SLS);
                        break;
                    case Enums.SafetyFunctions.SSR:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SSR);
                        break;
                    case Enums.SafetyFunctions.SQR:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SQR);
                        break;
                    case Enums.SafetyFunctions.SMS:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SMS);
                        break;
                    case Enums.SafetyFunctions.SSM:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SSM);
                        break;
                    case Enums.SafetyFunctions.SOS:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SOS);
                        break;
                    case Enums.SafetyFunctions.SMM:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SMM);
                        break;
                    case Enums.SafetyFunctions.SSS:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SSS);
                        break;
                    case Enums.SafetyFunctions.SSE:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SSE);
                        break;
                    case Enums.SafetyFunctions.SLP:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SLP);
                        break;
                    case Enums.SafetyFunctions.SLA:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SLA);
                        break;
                    case Enums.SafetyFunctions.SDO:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SDO);
                        break;
                    case Enums.SafetyFunctions.SBC:
                        listSafetyFunctions.Add((int)ConfigurationContexts.SafetyFunctions.SBC);
                        break;
                    // Any contained member not listed above throws, discarding the partial list.
                    // This includes a combined member whose bits are all set in the input, because
                    // HasFlag matched it.
                    default:
                        throw new NotSupportedException("The SafetyFunctions input not supported by Configuration Engine");
                    }
                }

            return listSafetyFunctions;
            }

        /// <summary>
        /// EPMBasic and EPMExtended share the SensorVectorControl code with SensorVectorControl
        /// itself, so the result cannot tell these three inputs apart.
        /// </summary>
        public int? SpeedControlMode(TechnologySpeedControlMode technologySpeedControlMode) 
            {
            return technologySpeedControlMode switch 
                {
                TechnologySpeedControlMode.Empty => null,
                TechnologySpeedControlMode.U_f_control => (int?)ConfigurationContexts.SpeedControlMode.U_f_control,
                TechnologySpeedControlMode.SensorlessVectorcontrol => (int?)ConfigurationContexts.SpeedControlMode.SensorlessVectorcontrol,
                TechnologySpeedControlMode.SensorVectorControl => (int?)ConfigurationContexts.SpeedControlMode.SensorVectorControl,
                TechnologySpeedControlMode.EPMBasic => (int?)ConfigurationContexts.SpeedControlMode.SensorVectorControl,
                TechnologySpeedControlMode.EPMExtended => (int?)ConfigurationContexts.SpeedControlMode.SensorVectorControl,
                _ => throw new NotSupportedException("The SpeedControlMode input not supported by Configuration Engine")
                };
            }

        /// <summary>
        /// Picks a supply code by phases first, then frequency, then voltage, and throws at any
        /// level with no match. Phases 0 is treated as DC and ignores frequency, so (24, 0, 60)
        /// still gives DC24. Single phase accepts only 230 V at 50 Hz or 240 V at 60 Hz. Three
        /// phase has its own voltage list for each frequency, so (400, 3, 50) gives Volt3AC50Hz400,
        /// while (230, 3, 60) throws because 230 is listed only for 50 Hz. A phase count such as 2
        /// throws.
        /// </summary>
        public int StandardSupplySystem(int voltage, int phases, int frequency) 
            {
            return phases switch 
                {
                0 => voltage switch     // DC:
                    {
                    24 => (int)ConfigurationContexts.StandardSupplySystem.DC24,
                    48 => (int)ConfigurationContexts.StandardSupplySystem.DC48,
                    _ => throw new NotSupportedException("The StandardSupplySystem input not supported by Configuration Engine"),
                    },
                1 => frequency switch       // 1AC:
                    {
                    50 => voltage switch
                        {
                        230 => (int)ConfigurationContexts.StandardSupplySystem.Volt1AC50Hz230,
                        _ => throw new NotSupportedException("The StandardSupplySystem input not supported by Configuration Engine"),
                        },
                    60 => voltage switch
                        {
                        240 => (int)ConfigurationContexts.StandardSupplySystem.Volt1AC60Hz240,
                        _ => throw new NotSupportedException("The StandardSupplySystem input not supported by Configuration Engine"),
                        },
                    _ => throw new NotSupportedException("The StandardSupplySystem input not supported by Configuration Engine"),
                    },
                3 => frequency switch       // 3AC:
                    {
                    50 => voltage switch
                        {
                        230 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC50Hz230,
                        380 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC50Hz380,
                        400 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC50Hz400,
                        415 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC50Hz415,
                        480 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC50Hz480,
                        500 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC50Hz500,
                        690 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC50Hz690,
                        _ => throw new NotSupportedException("The StandardSupplySystem input not supported by Configuration Engine"),
                        },
                    60 => voltage switch
                        {
                        240 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC60Hz240,
                        380 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC60Hz380,
                        400 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC60Hz400,
                        440 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC60Hz440,
                        460  => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC60Hz460,
                        480 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC60Hz480,
                        600 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC60Hz600,
                        690 => (int)ConfigurationContexts.StandardSupplySystem.Volt3AC60Hz690,
                        _ => throw new NotSupportedException("The StandardSupplySystem input not supported by Configuration Engine"),
                        },
                    _ => throw new NotSupportedException("The StandardSupplySystem input not supported by Configuration Engine"),
                    },
            _ => throw new NotSupportedException("The StandardSupplySystem input not supported by Configuration Engine"),
            };
            }

        /// <summary>
        /// Joins the names of the set certificate flags with "|" and drops the zero value. For
        /// example, two set flags A and B give "A|B", and an input with no bits set gives an empty
        /// string.
        /// </summary>
        public string Certificates(ProductCertificates productCertificates) 
            {
            return CommonUIPrinting.EnumHelpers.ValuesAsString(productCertificates, true, "|");
            }

        /// <summary>
        /// Joins each element's enum name with "|" in list order, so [Profibus, Profinet] gives
        /// "Profibus|Profinet". Duplicates are kept, an empty list gives an empty string, and a
        /// null list throws from string.Join.
        /// </summary>
        public string FieldbusInterfaces(IList<TechnologyFieldbus> fieldbusInterfaces) 
            {
            return string.Join("|", fieldbusInterfaces);
            }

        /// <summary>
        /// Unlike the other mappers, any value other than the three listed returns null instead of
        /// throwing.
        /// </summary>
        public int? MotorTechnology(MotorTechnology motorTechnology)
        {
            return motorTechnology switch
            {
                Enums.MotorTechnology.Standard => (int?)ConfigurationContexts.MotorTechnology.Standard,
                Enums.MotorTechnology.PMSM => (int?)ConfigurationContexts.MotorTechnology.PMSM,
                Enums.MotorTechnology.Reluctance => (int?)ConfigurationContexts.MotorTechnology.Reluctance,
                _ => null,
            };
        }
        /// <summary>
        /// The return type is nullable, but both arms give a code and everything else throws, so no
        /// input yields null.
        /// </summary>
        public int? GearboxMotorCoupling(GearboxCoupling coupling) => coupling switch
            {
            GearboxCoupling.ErsatzModelClassical => (int?)ConfigurationContexts.ErsatzModelGearboxDirectAttach.ErsatzModel,
            GearboxCoupling.ErsatzModelMCC => (int?)ConfigurationContexts.ErsatzModelGearboxDirectAttach.ErsatzModelWithMCC,
            _ => throw new NotSupportedException("The GearboxMotorCoupling input not supported by Configuration Engine"),
            };

        /// <summary>
        /// Single-input form without a drive type. Empty gives null, and the two cabinet choices
        /// give ServoInstallation codes.
        /// </summary>
        public int? Installation(PortfolioInstallation portfolioInstallation) => portfolioInstallation switch
            {
            PortfolioInstallation.Empty => null,
            PortfolioInstallation.ControlCabinet => (int?)ConfigurationContexts.ServoInstallation.ControlCabinet,
            PortfolioInstallation.MCCControlCabinet => (int?)ConfigurationContexts.ServoInstallation.MCCControlCabinet,
            _ => throw new NotSupportedException("The PortfolioInstallation input not supported by Configuration Engine"),
            };

        /// <summary>
        /// The drive type is checked first. Independent returns the MasterDrive code whatever the
        /// installation and mounting are. Servo, ModularDrive, Hydrostatic and Spindle go on to the
        /// installation, where only ControlCabinet looks at mounting. Embedded and stand-alone
        /// cabinets share the ControlCabinet code, and FreeStanding returns null. MCCControlCabinet
        /// returns the code named Empty, which is a value, not null. An unlisted installation
        /// throws ArgumentOutOfRangeException rather than NotSupportedException, so a handler
        /// catching only NotSupportedException does not see it.
        /// </summary>
        public int? Installation(PortfolioInstallation portfolioInstallation, PortfolioFcMounting mounting, AxisDriveType axisDriveType) => axisDriveType switch
            {
            AxisDriveType.Servo or
            AxisDriveType.ModularDrive or
            AxisDriveType.Hydrostatic or
            AxisDriveType.Spindle => portfolioInstallation switch
                {
                PortfolioInstallation.Empty => null,
                PortfolioInstallation.ControlCabinet => mounting switch
                    {
                    PortfolioFcMounting.ControlCabinetEmbedded or PortfolioFcMounting.ControlCabinetStandAlone => (int?)ConfigurationContexts.FrequencyConvertorInstallation.ControlCabinet,
                    PortfolioFcMounting.WallMounting => (int?)ConfigurationContexts.FrequencyConvertorInstallation.WallMounting,
                    PortfolioFcMounting.FreeStanding => null, // not supported
                    _ => throw new NotSupportedException("The PortfolioInstallation input not supported by Configuration Engine"),
                    },
                PortfolioInstallation.MCCControlCabinet => (int?)ConfigurationContexts.FrequencyConvertorInstallation.Empty,
                _ => throw new ArgumentOutOfRangeException(nameof(portfolioInstallation), portfolioInstallation, null),
                },
            AxisDriveType.Independent => (int?)ConfigurationContexts.FrequencyConvertorInstallation.MasterDrive,
            _ => throw new NotSupportedException("The AxisDriveType input not supported by Configuration Engine"),
            };
    }
}
