namespace Shared.Common.UI.Resources {
    public partial class UITexts {
        
        /// <summary>
        ///   Looks up a localized string similar to Gantry axis with unsupported axis type.
        /// </summary>
        public static string Sizer_ID_Validation_GantryUnsupportedAxisType_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_Validation_GantryUnsupportedAxisType_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The calculated power values for line module &apos;{0}&apos;, DC-Link Voltage {1} {2} and Line Voltage {3} {2}, exceed its rating power value of {4} {5}..
        /// </summary>
        public static string Sizer_ID_Validation_LineModulePowerOverload_Msg {
            get {
                return ResourceManager.GetString("Sizer_ID_Validation_LineModulePowerOverload_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line module power overload.
        /// </summary>
        public static string Sizer_ID_Validation_LineModulePowerOverload_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_Validation_LineModulePowerOverload_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portfolio settings safety setting cannot be greater than the drive system safety setting..
        /// </summary>
        public static string Sizer_ID_ValidationDriveSystemVsPortfolioSettingsSafety {
            get {
                return ResourceManager.GetString("Sizer_ID_ValidationDriveSystemVsPortfolioSettingsSafety", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Line Module Against Assigned Axes.
        /// </summary>
        public static string Sizer_ID_ValidationLineModuleAgainstAssignedAxes {
            get {
                return ResourceManager.GetString("Sizer_ID_ValidationLineModuleAgainstAssignedAxes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validate Line Module Against Combi Dmm.
        /// </summary>
        public static string Sizer_ID_ValidationLineModuleValidateAgainstCombiDmm {
            get {
                return ResourceManager.GetString("Sizer_ID_ValidationLineModuleValidateAgainstCombiDmm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portfolio settings safety setting cannot be greater than the motor/encoder system safety setting..
        /// </summary>
        public static string Sizer_ID_ValidationMotorEncoderVsPortfolioSettingsSafety {
            get {
                return ResourceManager.GetString("Sizer_ID_ValidationMotorEncoderVsPortfolioSettingsSafety", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis without frequency converter baseType cannot be assigned..
        /// </summary>
        public static string Sizer_ID_ValidationOfAxisWithoutFreqConvBasetype_Tooltip_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_ValidationOfAxisWithoutFreqConvBasetype_Tooltip_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis without motor option cannot have motor assigned..
        /// </summary>
        public static string Sizer_ID_ValidationOfAxisWithoutMomoBasetype_Tooltip_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_ValidationOfAxisWithoutMomoBasetype_Tooltip_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DC-Link Check.
        /// </summary>
        public static string Sizer_ID_ValidationOfDcLink_Rule_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_ValidationOfDcLink_Rule_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DC-Link power regenerative cabinet and axis power combination.
        /// </summary>
        public static string Sizer_ID_ValidationOfEmptyDcLink_Rule_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_ValidationOfEmptyDcLink_Rule_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID_Value.
        /// </summary>
        public static string Sizer_ID_Value {
            get {
                return ResourceManager.GetString("Sizer_ID_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Velocity at max force.
        /// </summary>
        public static string Sizer_ID_VelocityAtMaxForce {
            get {
                return ResourceManager.GetString("Sizer_ID_VelocityAtMaxForce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Velocity at rated force.
        /// </summary>
        public static string Sizer_ID_VelocityAtRatedForce {
            get {
                return ResourceManager.GetString("Sizer_ID_VelocityAtRatedForce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Velocity limit max induced voltage.
        /// </summary>
        public static string Sizer_ID_VelocityLimitMaxInducedVoltage {
            get {
                return ResourceManager.GetString("Sizer_ID_VelocityLimitMaxInducedVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage constant at cold motor.
        /// </summary>
        public static string Sizer_ID_VoltageConstantAtColdMotor {
            get {
                return ResourceManager.GetString("Sizer_ID_VoltageConstantAtColdMotor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V/(m/s).
        /// </summary>
        public static string Sizer_ID_VoltageConstantAtColdMotor_Unit_Linear {
            get {
                return ResourceManager.GetString("Sizer_ID_VoltageConstantAtColdMotor_Unit_Linear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arms/kAmin^-1.
        /// </summary>
        public static string Sizer_ID_VoltageConstantAtColdMotor_Unit_Rotary {
            get {
                return ResourceManager.GetString("Sizer_ID_VoltageConstantAtColdMotor_Unit_Rotary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Option module SMC10 centric control or SMC20 central safety control cannot be assigned when a cabinet has an Axis Control Unit..
        /// </summary>
        public static string Sizer_ID_WarningCabinetOptionSmc {
            get {
                return ResourceManager.GetString("Sizer_ID_WarningCabinetOptionSmc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Including integrated voltage sensing module.
        /// </summary>
        public static string Sizer_ID_With_Integrated_Vsm {
            get {
                return ResourceManager.GetString("Sizer_ID_With_Integrated_Vsm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motion Profile module.
        /// </summary>
        public static string SIZER_MotionProfileConfigureModule {
            get {
                return ResourceManager.GetString("SIZER-MotionProfileConfigureModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motion Profile module.
        /// </summary>
        public static string SIZER_MotorDimensionModule {
            get {
                return ResourceManager.GetString("SIZER-MotorDimensionModule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Portfolio settings module.
        /// </summary>
        public static string SIZER_PortfolioSettingsModule {
            get {
                return ResourceManager.GetString("SIZER-PortfolioSettingsModule", resourceCulture);
            }
        }
    }
}
