/*
 * Exposes the 24 V DC link device type with one module. Both fields are initialised inline, and,
 * unlike the other providers, modules are registered on the device type inside Configure, so the
 * device type has no modules until Configure runs. Arguments are not checked; a null resolver
 * fails at the Resolve call.
 */
using Cyravex.Plugin;

using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Desktop.Plugin.Modules.DcLink24V;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Globalization;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    public sealed class DcLink24VModuleProvider : IDeviceModuleProvider
    {
        private readonly DcLinkTst24VModule _configure = new DcLinkTst24VModule();
        private readonly DCLink24VDeviceType _deviceType = DCLink24VDeviceType.GetInstance();

        public IEnumerable<PluginModule> GetProgramModules()
        {
            // Builds a new one-element array on each call rather than iterating, holding the
            // single module field.
            return new PluginModule[] { _configure };
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            _deviceType.Resolver = resolver;
            _deviceType.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();

            // Registration reuses GetProgramModules, so the device type and the host see the same
            // module instance.
            _deviceType.SetModules((IEnumerable<ProgramModule>)GetProgramModules());

            // Program Modules
            _configure.Resolver = resolver;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }
    }
}
