// Translation ids of the motion profile print rows (their keys only; the texts come from the translation service).
namespace Desktop.Load.UI.PrintingNewGen
{
    /// <summary>
    /// Each constant holds its own identifier as its value through nameof; for example,
    /// ID_Torque_Nm holds "ID_Torque_Nm". Renaming a constant therefore changes the key that is
    /// looked up, so the constant and its translation entry must be renamed together.
    /// </summary>
    internal static class Resources
    {
        internal const string ID_Frequency_Hz = nameof(ID_Frequency_Hz);
        internal const string ID_MaximumSpeed = nameof(ID_MaximumSpeed);
        internal const string ID_MomentOfInertia_External = nameof(ID_MomentOfInertia_External);
        internal const string ID_MomentOfInertia_Internal = nameof(ID_MomentOfInertia_Internal);
        internal const string ID_MomentOfInertia_kgxSqrCentiMeter = nameof(ID_MomentOfInertia_kgxSqrCentiMeter);
        internal const string ID_MomentOfInertia_kgxSqrMeter = nameof(ID_MomentOfInertia_kgxSqrMeter);
        /// <summary>
        /// The ID_MotionProfile_Print_ prefix is part of the key string itself, so it must match
        /// the translation entries exactly. The keys above it carry no such prefix.
        /// </summary>
        internal const string ID_MotionProfile_Print_FrictionalTorque = nameof(ID_MotionProfile_Print_FrictionalTorque);
        internal const string ID_MotionProfile_Print_GravitationalTorque = nameof(ID_MotionProfile_Print_GravitationalTorque);
        internal const string ID_MotionProfile_Print_Load_MomentOfInertia = nameof(ID_MotionProfile_Print_Load_MomentOfInertia);
        internal const string ID_MotionProfile_Print_OpFreq = nameof(ID_MotionProfile_Print_OpFreq);
        internal const string ID_MotionProfile_Print_StaticDynamicTorque_Gearbox = nameof(ID_MotionProfile_Print_StaticDynamicTorque_Gearbox);
        internal const string ID_MotionProfile_Print_StaticDynamicTorque_Motor = nameof(ID_MotionProfile_Print_StaticDynamicTorque_Motor);
        internal const string ID_MotionProfile_Print_StaticDynamic_Electrical_Torque = nameof(ID_MotionProfile_Print_StaticDynamic_Electrical_Torque);
        internal const string ID_RotationalSpeed_min = nameof(ID_RotationalSpeed_min);
        internal const string ID_Torque_Nm = nameof(ID_Torque_Nm);
    }
}
