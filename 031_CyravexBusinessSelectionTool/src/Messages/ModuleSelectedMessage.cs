/*
 * Carries one or more selected modules through the article-selected base. Module casts the single
 * stored article and Modules filters the stored items down to modules.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    [DebuggerDisplay("Module={Module}")]
    public class ModuleSelectedMessage : ArticleSelectedMessage
    {
        public ModuleSelectedMessage(object sender, Module module) : base(sender, module)
        {
        }

        public ModuleSelectedMessage(object sender, IEnumerable<Module> modules)
            : base(sender, modules)
        {
        }

        public Module Module
        {
            get { return Article as Module; }
        }

        public IEnumerable<Module> Modules
        {
            // Filters again on every enumeration, and items that are not modules are skipped.
            get { return Identifiables.OfType<Module>(); }
        }
    }
}
