/*
 * Holds three fixed device type identifiers, for mechanics, a movement profile and a consumer
 * type, and exposes them as one list for membership checks elsewhere.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer
{
    internal static class SizerDeviceTypes
    {
        private const string Mechanics = "6c3a48c1-66f1-11e7-9598-0800200c9a66";
        private const string MovementProfile = "6c3a48c0-66f1-11e7-9598-0800200c9a66";
        private const string S12024VConsumer = "6c3b0c11-66f1-11e7-9598-0800200c9a66";

        public static IEnumerable<string> DeviceTypes = new List<string> { Mechanics, MovementProfile, S12024VConsumer };
    }
}
