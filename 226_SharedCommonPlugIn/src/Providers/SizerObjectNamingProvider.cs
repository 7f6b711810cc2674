/*
 * Resolves display names for sizer device and group types. Each enum value is mapped to a name id
 * collected from domain factories, and that id is passed with the parent group to
 * ISizerNameService.CreateName. The two mappings are static and are filled only by the first
 * instance constructed. Each method falls back to the enum's ToString, or to the given name, when
 * no mapping or no created name exists.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.PlugIn.Factories.DomainFactories;
using Shared.Common.PlugIn.Providers.Abstractions;

namespace Shared.Common.PlugIn.Providers
{
    public sealed class SizerObjectNamingProvider : ISizerObjectNamingProvider
    {
        private static Dictionary<SizerDeviceType, string>? _sizerDeviceTypeMapping;

        /// <summary>
        /// If no instance has been constructed yet, this returns a fresh empty dictionary, so
        /// lookups fall back to the enum name instead of throwing.
        /// </summary>
        private static Dictionary<SizerDeviceType, string> SizerDeviceTypeMapping =>
            _sizerDeviceTypeMapping ?? new Dictionary<SizerDeviceType, string>();

        private static Dictionary<SizerGroupType, string>? _sizerGroupTypeMapping;

        private static Dictionary<SizerGroupType, string> SizerGroupTypeMapping =>
            _sizerGroupTypeMapping ?? new Dictionary<SizerGroupType, string>();

        private ISizerNameService NameService { get; }

        public SizerObjectNamingProvider(IEnumerable<IDomainSizerObjectNamingFactory> factories, ISizerNameService nameService)
        {
            NameService = nameService;

            // The mappings are shared by all instances: later instances keep the first instance's
            // mappings and ignore their own factories, but each one still uses its own name
            // service.
            if (_sizerDeviceTypeMapping != null)
            {
                return;
            }

            _sizerDeviceTypeMapping = new Dictionary<SizerDeviceType, string>();
            _sizerGroupTypeMapping = new Dictionary<SizerGroupType, string>();

            foreach (var factory in factories)
            {
                // When several factories map the same key, the first factory enumerated wins, and
                // later entries are skipped rather than overwriting or throwing.
                foreach (var kvp in factory.GetSizerDeviceTypeMappingFromDomain()
                             .Where(kvp => !_sizerDeviceTypeMapping.ContainsKey(kvp.Key)))
                {
                    _sizerDeviceTypeMapping.Add(kvp.Key, kvp.Value);
                }

                foreach (var kvp in factory.GetSizerGroupTypeMappingFromDomain()
                             .Where(kvp => !_sizerGroupTypeMapping.ContainsKey(kvp.Key)))
                {
                    _sizerGroupTypeMapping.Add(kvp.Key, kvp.Value);
                }
            }
        }

        public string GetDeviceNameId(SizerDeviceType sizerDeviceType)
        {
            if (!SizerDeviceTypeMapping.TryGetValue(sizerDeviceType, out string? device))
            {
                return sizerDeviceType.ToString();
            }

            return device;
        }

        public string GetDeviceName(SizerGroup parentGroup, SizerDeviceType sizerDeviceType)
        {
            // The name service receives the mapped name id, not the enum value. If the service
            // returns null, the enum's ToString is returned instead.
            return NameService.CreateName(parentGroup, GetDeviceNameId(sizerDeviceType)) ?? sizerDeviceType.ToString();
        }

        public string GetGroupNameId(SizerGroupType sizerGroupType)
        {
            if (!SizerGroupTypeMapping.TryGetValue(sizerGroupType, out var value))
            {
                return sizerGroupType.ToString();
            }

            return value;
        }

        public string GetGroupName(SizerGroup parentGroup, SizerGroupType sizerGroupType)
        {
            return NameService.CreateName(parentGroup, GetGroupNameId(sizerGroupType)) ?? sizerGroupType.ToString();
        }

        public string CreateName(SizerGroup parentGroup, string name)
        {
            return NameService.CreateName(parentGroup, name) ?? name;
        }
    }
}
