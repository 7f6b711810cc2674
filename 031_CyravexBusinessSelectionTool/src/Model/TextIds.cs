/*
 * Builds hierarchical text identifiers as string constants in nested structs that mirror the
 * dot-separated key path. Each struct's Self holds its prefix and members append a suffix, so
 * TextIds.DeviceSettings.Installation.Vertical is "DeviceSettings.Installation.Vertical".
 * Concatenating constants is folded at compile time, so every value stays a constant and can be
 * used where C# requires one, such as switch labels or attribute arguments.
 */
namespace Cyravex.Business.SelectionTool.Model
{
    public struct TextIds
    {
        public struct CpuSettings
        {
            public const string Self = "CpuSettings";
            public const string Counter = Self + ".Counter";

            public struct CpuCount
            {
                /// <summary>
                /// Inside this struct a plain Self names this constant itself, a circular
                /// definition the compiler rejects, so the parent prefix is reached through the
                /// full path TextIds.CpuSettings.Self.
                /// </summary>
                public const string Self = TextIds.CpuSettings.Self + ".CpuCount";

                /// <summary>
                /// Resolves to "CpuSettings.CpuCount.Count".
                /// </summary>
                public const string Count = Self + ".Count";
            }

            public struct Failsafe
            {
                public const string Self = TextIds.CpuSettings.Self + ".Failsafe";
                /// <summary>
                /// The suffix repeats the struct's segment, so the value is
                /// "CpuSettings.Failsafe.Failsafe".
                /// </summary>
                public const string FailsafeValue = Self + ".Failsafe";
            }
            public struct HighlyAvailable
            {
                public const string Self = TextIds.CpuSettings.Self + ".HighlyAvailableCpu";
                /// <summary>
                /// Also doubled: "CpuSettings.HighlyAvailableCpu.HighlyAvailableCpu"; the segment
                /// text differs from the struct name HighlyAvailable.
                /// </summary>
                public const string HighlyAvailableValue = Self + ".HighlyAvailableCpu";
            }
        }

        public struct DeviceSettings
        {
            public const string Self = "DeviceSettings";

            /// <summary>
            /// These three sit directly under the root, e.g. Profinet is "DeviceSettings.Profinet".
            /// </summary>
            public const string AsInterface = Self + ".AsInterface";
            public const string Profibus = Self + ".Profibus";
            public const string Profinet = Self + ".Profinet";

            public struct ConnectionTechnology
            {
                /// <summary>
                /// Qualified like the CpuSettings children, here with the DeviceSettings prefix;
                /// PushIn resolves to "DeviceSettings.ConnectionTechnology.PushIn".
                /// </summary>
                public const string Self = TextIds.DeviceSettings.Self + ".ConnectionTechnology";

                public const string Screw = Self + ".Screw";
                public const string Flute = Self + ".Flute";
                public const string Crimp = Self + ".Crimp";
                public const string PushIn = Self + ".PushIn";
            }

            public struct ExtensionRack
            {
                public const string Self = TextIds.DeviceSettings.Self + ".ExtensionRack";

                public const string Distance = Self + ".Distance";
            }

            public struct ExternalPowerSupply
            {
                public const string Self = TextIds.DeviceSettings.Self + ".ExternalPowerSupply";

                /// <summary>
                /// An identifier cannot start with a digit, so the names are V24 and V230 while the
                /// key segments are "24V" and "230V", giving
                /// "DeviceSettings.ExternalPowerSupply.24V".
                /// </summary>
                public const string V24 = Self + ".24V";
                public const string V230 = Self + ".230V";
            }

            public struct Installation
            {
                public const string Self = TextIds.DeviceSettings.Self + ".Installation";

                public const string Horizontal = Self + ".Horizontal";
                public const string Vertical = Self + ".Vertical";
            }

            public struct Step7TiaPortal
            {
                public const string Self = TextIds.DeviceSettings.Self + ".Step7TiaPortal";

                public const string Step7Classic = Self + ".Step7Classic";
                public const string Step7Tia = Self + ".Step7Tia";
            }

            public struct Temperature
            {
                public const string Self = TextIds.DeviceSettings.Self + ".Temperature";

                /// <summary>
                /// Only key texts; no numeric temperature limits are kept here.
                /// </summary>
                public const string Maximum = Self + ".Maximum";
                public const string Minimum = Self + ".Minimum";
            }

            public struct TemperatureExtended
            {
                public const string Self = TextIds.DeviceSettings.Self + ".TemperatureExtended";

                public const string Siplus = Self + ".Siplus";
                public const string Standard = Self + ".Standard";
            }
        }

        public struct InputOutput
        {
            public const string Self = "InputOutput";

            /// <summary>
            /// Resolves to "InputOutput.VoltageType".
            /// </summary>
            public const string VoltageType = Self + ".VoltageType";

            public struct InputAnalog
            {
                /// <summary>
                /// This Self is "Input.Analog" and is not a prefix of the members below; they are
                /// built from TextIds.InputOutput.Self, so Count resolves to "InputOutput.Count",
                /// not to a path under "Input.Analog".
                /// </summary>
                public const string Self = "Input.Analog";

                public const string Count = TextIds.InputOutput.Self + ".Count";
                public const string Failsafe = TextIds.InputOutput.Self + ".Failsafe";
                public const string InputSize = TextIds.InputOutput.Self + ".InputSize";
                public const string Redundancy = TextIds.InputOutput.Self + ".Redundancy";
                public const string Resolution = TextIds.InputOutput.Self + ".Resolution";
            }

            public struct InputDigital
            {
                /// <summary>
                /// Same pattern: Self is "Input.Digital", while PotentialGroupSize resolves to
                /// "InputOutput.PotentialGroupSize".
                /// </summary>
                public const string Self = "Input.Digital";

                public const string Count = TextIds.InputOutput.Self + ".Count";
                public const string Failsafe = TextIds.InputOutput.Self + ".Failsafe";
                public const string PotentialGroupSize = TextIds.InputOutput.Self + ".PotentialGroupSize";
                public const string Redundancy = TextIds.InputOutput.Self + ".Redundancy";
            }

            public struct OutputAnalog
            {
                /// <summary>
                /// Self is "Output.Analog"; InputDelay, like its siblings, takes the InputOutput
                /// prefix and resolves to "InputOutput.InputDelay".
                /// </summary>
                public const string Self = "Output.Analog";

                public const string Count = TextIds.InputOutput.Self + ".Count";
                public const string Failsafe = TextIds.InputOutput.Self + ".Failsafe";
                public const string InputDelay = TextIds.InputOutput.Self + ".InputDelay";
                public const string Redundancy = TextIds.InputOutput.Self + ".Redundancy";
                public const string Resolution = TextIds.InputOutput.Self + ".Resolution";
            }

            public struct OutputDigital
            {
                /// <summary>
                /// Self is "Output.Digital"; OutputCurrent resolves to "InputOutput.OutputCurrent".
                /// </summary>
                public const string Self = "Output.Digital";

                public const string Count = TextIds.InputOutput.Self + ".Count";
                public const string Failsafe = TextIds.InputOutput.Self + ".Failsafe";
                public const string OutputCurrent = TextIds.InputOutput.Self + ".OutputCurrent";
                public const string PotentialGroupSize = TextIds.InputOutput.Self + ".PotentialGroupSize";
                public const string Redundancy = TextIds.InputOutput.Self + ".Redundancy";
            }
        }
    }
}
