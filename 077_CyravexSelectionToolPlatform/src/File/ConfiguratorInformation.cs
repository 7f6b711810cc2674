/*
 * Holds a configurator name, a version string and a property dictionary that is created empty on
 * first read, so Properties never returns null.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.File
{
    public class ConfiguratorInformation
    {
        private IDictionary<string, object> _properties;

        public string Configurator { get; set; }
        
        public string Version { get; set; }

        public IDictionary<string, object> Properties => _properties ?? (_properties = new Dictionary<string, object>());
    }
}
