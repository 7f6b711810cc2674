using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    /// <summary>
    ///     Sent when a Module has been created.
    /// </summary>
    [DebuggerDisplay("Module={Module}")]
    public class ModuleCreatedMessage : ArticleCreatedMessage
    {
        public ModuleCreatedMessage(object sender, Module module) : base(sender, module)
        {
        }

        public ModuleCreatedMessage(object sender, IEnumerable<Module> modules) : base(sender, modules)
        {
        }

        /// <summary>
        ///     The created Module.
        /// </summary>
        public Module Module
        {
            // The as cast gives null instead of throwing when Article is not a Module.
            get { return Article as Module; }
        }

        /// <summary>
        ///     The created Modules.
        /// </summary>
        public IEnumerable<Module> Modules
        {
            // Only Module instances pass the filter, and nulls are skipped. Enumerating twice runs
            // the filter twice.
            get { return Identifiables.OfType<Module>(); }
        }
    }
}
