/*
 * Pairs a module type string with a string-to-string property dictionary, and declares nested
 * structs of constant property names and boolean flag values for analog and digital modules.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model
{
    public class AccessoryImportPropertyData
    {
        /// <summary>
        /// Both arguments are stored as given, with no null check; the dictionary is kept by
        /// reference, so later changes the caller makes to it are visible through this object.
        /// </summary>
        public AccessoryImportPropertyData(string moduleType, Dictionary<string, string> dictionary)
        {
            ModuleType = moduleType;
            Dictionary = dictionary;
        }

        public string ModuleType { get; private set; }

        /// <summary>
        /// Unlike ModuleType, the dictionary can be replaced after construction.
        /// </summary>
        public Dictionary<string, string> Dictionary { get; set; }

        public struct Properties
        {
            public struct AnalogModule
            {
                public const string Name = "AnalogModule";

                public struct AuxTerminal
                {
                    public const string Name   = "AuxTerminal";

                    /// <summary>
                    /// These constants only give names to true and false; code that uses them
                    /// receives a plain bool.
                    /// </summary>
                    public const bool   HasAuxTerminal = true;
                    public const bool   HasNoAuxTerminal = false;
                }

                public struct TemperatureCapture
                {
                    public const string Name   = "TemperatureCapture";

                    public const bool   HasTemperatureCapture = true;
                    public const bool   HasNoTemperatureCapture = false;
                }
            }

            public struct DigitalModule
            {
                public const string Name  = "DigitalModule";

                public struct AuxTerminal
                {
                    public const string Name = "AuxTerminal";

                    /// <summary>
                    /// Uses the same key text as the analog AuxTerminal name, but its flags are
                    /// named Is and IsNot rather than Has and HasNo.
                    /// </summary>
                    public const bool IsAuxTerminal = true;
                    public const bool IsNotAuxTerminal = false;
                }

                public struct TemperatureCapture
                {
                    public const string Name   = "TemperatureCapture";

                    /// <summary>
                    /// Only the false flag is declared for the digital module.
                    /// </summary>
                    public const bool HasNoTemperatureCapture = false;
                }
            }
        }
    }
}
