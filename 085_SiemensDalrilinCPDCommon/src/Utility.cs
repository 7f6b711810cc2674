/*
 * Collects general helpers: string and number checks, double parsing from mixed inputs, and
 * serialization wrappers over the shared Serializer.Instance. It also holds build-configuration
 * flags fixed to release values, project-tree building from a group, and a command-line switch
 * lookup that those flags gate.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
namespace Siemens.Dalrilin.CPD.Common
{
    public static class Utility
    {
        [DebuggerStepThrough]
        public static bool IsTrueString(this string s)
        {
            // Case-insensitive match against bool.TrueString ("True"); null yields false.
            return s?.Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase) ?? false;
        }
        public static bool IsNumber(object value)
        {
            return value is sbyte
                    || value is byte
                    || value is short
                    || value is ushort
                    || value is int
                    || value is uint
                    || value is long
                    || value is ulong
                    || value is float
                    || value is double
                    || value is decimal;
        }
        public static string MaxSubString(this string value, int startIndex, int length)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            // When the range runs past the end, the rest of the string is returned: "abcdef" with
            // 4 and 5 gives "ef". A startIndex beyond the length still throws from Substring.
            return startIndex + length <= value.Length ? value.Substring(startIndex, length) : value.Substring(startIndex);
        }
        public static bool TryReadDoubleValueFromObject(object value, out double doubleValue, IFormatProvider format)
        {
            doubleValue = 0;
            // Strings parse with NumberStyles.Float and the given provider, so signs, decimals and
            // exponents pass but thousands separators fail. Boxed numbers convert directly, and
            // anything else, null included, returns false with 0.
            if (value is string doubleString)
            {
                if (!double.TryParse(doubleString, NumberStyles.Float, format, out doubleValue))
                {
                    return false;
                }
            }
            else if (IsNumber(value))
            {
                doubleValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            else
            {
                return false;
            }
            return true;
        }
        public static string SerializeToString<T>(this T toSerialize) where T : class
        {
            return Serializer.Instance.Serialize(toSerialize);
        }
        public static string SerializeToString<T>(this T toSerialize, bool enumsAsStrings) where T : class
        {
            return Serializer.Instance.Serialize(toSerialize, enumsAsStrings);
        }
        public static T DeserializeFromString<T>(this string toDeserialize) where T : class
        {
            return Serializer.Instance.Deserialize<T>(toDeserialize);
        }
        public static T DeserializeFromString<T>(this string toDeserialize, bool enumsAsStrings) where T : class
        {
            return Serializer.Instance.Deserialize<T>(toDeserialize, enumsAsStrings);
        }
        public static bool IsSerializationException(this Exception ex)
        {
            return Serializer.Instance.IsSerializationException(ex);
        }
        public static bool GuidEqualsString(Guid guid, string s)
        {
            // Guid.ToString() gives the hyphenated form without braces, so only strings in that
            // form match, in any letter case.
            return string.Equals(s, guid.ToString(), StringComparison.InvariantCultureIgnoreCase);
        }
        public static bool ContainsExactlyOnce(this string source, string value)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            // Removing every occurrence shortens the string by the count times value.Length, so
            // exactly one occurrence shortens it by value.Length: "a-b" with "-" gives 3-2=1,
            // true; "a-b-c" gives 5-3=2, false. An empty value makes Replace throw.
            return source.Length - source.Replace(value, "", StringComparison.Ordinal).Length == value.Length;
        }
        public static string GetCurrentCultureText(this ITextProvider textProvider, string textId)
        {
            // A null provider yields an empty string, not null.
            var text = string.Empty;
            if (textProvider != null)
            {
                text = textProvider.GetText(textId);
            }
            return text;
        }
        public static string BuildConfiguration
        {
            get
            {
                return "RELEASE";
            }
        }
        /// <summary>
        /// Both flags are constant false, which shuts off HasCommandLineArg unless disableInRTM and
        /// debugOnly are both false.
        /// </summary>
        public static bool IsDebug
        {
            get
            {
                return false;
            }
        }
        public static bool IsReleaseWithLogging
        {
            get
            {
                return false;
            }
        }
        public static string EmptyStringIfNull(string s)
        {
            return string.IsNullOrEmpty(s) ? string.Empty : s;
        }
        public static void RemoveControlsGroupFromGraph(IGraph graph, IReadOnlyGroup loadFeederGroup)
        {
            // The first child group is taken as the controls group; nothing happens when either
            // argument is null or there are no child groups.
            IReadOnlyGroup controlsGroup = loadFeederGroup?.GetGroups().FirstOrDefault();
            if (controlsGroup != null && graph != null)
            {
                graph.Remove(controlsGroup);
            }
        }
        public static IEnumerable<IProjectTreeItem> GetProjectTreeItems(this IReadOnlyGroup group, IReadOnlyGraph graph)
        {
            var projectTreeItems = new List<IProjectTreeItem>();
            if (group != null)
            {
                // Devices of the hybrid starter navigation type are left out; the rest become tree
                // entries ahead of all child groups.
                foreach (ProjectTreeDevice deviceItem in group.GetDevices()
                    .Where(d => !Utility.GuidEqualsString(Constants.HybridStarterNavigationDeviceTypeId, d.DeviceType.DeviceTypeId))
                    .Select(device => new ProjectTreeDevice(device)))
                {
                    projectTreeItems.Add(deviceItem);
                }
                //Get all groups (e.g. Hybrid starter, conveyor)
                foreach (IReadOnlyGroup childGroup in group.GetGroups())
                {
                    // Groups the graph knows as extensible get the extensible wrapper; with a null
                    // graph, every child group becomes a plain group item.
                    ProjectTreeGroup groupItem = graph?.GetExtensibleGroup(childGroup.Id) != null
                        ? new ProjectTreeExtensibleGroup(graph.GetExtensibleGroup(childGroup.Id))
                        : new ProjectTreeGroup(childGroup);
                    projectTreeItems.Add(groupItem);
                }
            }
            return projectTreeItems;
        }
        public static IEnumerable<PropertyInfo> GetPublicProperties(this System.Type type)
        {
            ArgumentValidator.AssertNotNull(() => type);
            // Type.GetProperties on an interface omits members of its base interfaces, so the
            // interface and all its inherited interfaces are queried.
            return !type.IsInterface ? type.GetProperties()
                : (new Type[] { type }).Concat(type.GetInterfaces()).SelectMany(i => i.GetProperties());
        }
        public static bool HasCommandLineArg(string name, bool debugOnly, bool disableInRTM = true)
        {
            string[] cmdArgs = Environment.GetCommandLineArgs();
            bool res = false;
            // With both flags false, the default disableInRTM returns false at once; only
            // disableInRTM false with debugOnly false reaches the scan.
            if ((disableInRTM && !IsDebug && !IsReleaseWithLogging) || (debugOnly && !IsDebug))
            {
                return false;
            }
            foreach (var t in cmdArgs)
            {
                // Case-sensitive exact match on each argument, including the first entry, which is
                // the program name.
                if (string.Equals(t, name, StringComparison.InvariantCulture))
                {
                    res = true;
                }
            }
            return res;
        }
    }
}
