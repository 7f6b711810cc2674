/*
 * Maps eight TerminalModule values to UI text resource identifiers, filling the table through an
 * override of CreateMap instead of a constructor argument.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using System.Collections.Generic;

namespace Desktop.CE.Infrastructure.Globalization
{
    public class TerminalModuleEnumMapper : EnumMapperBase<TerminalModule> 
    {
        /// <summary>
        /// The cast picks the base constructor overload that takes an IReadOnlyDictionary, and the
        /// table is supplied afterwards by CreateMap.
        /// </summary>
        public TerminalModuleEnumMapper() : base((IReadOnlyDictionary<TerminalModule, string>)null)
        {
            CreateMap();
        }

        protected override void CreateMap()
        {
            // Each call replaces uiTextValues with a new dictionary; the identifier suffix repeats
            // the enum name, so TM41_3 maps to ID_TerminalModule_TM41_3.
            uiTextValues = new Dictionary<TerminalModule, string>
            {
                { TerminalModule.TM15, "ID_TerminalModule_TM15" },
                { TerminalModule.TM31, "ID_TerminalModule_TM31" },
                { TerminalModule.TM41, "ID_TerminalModule_TM41" },
                { TerminalModule.TM41_3, "ID_TerminalModule_TM41_3" },
                { TerminalModule.TM54F, "ID_TerminalModule_TM54F" },
                { TerminalModule.TM120, "ID_TerminalModule_TM120" },
                { TerminalModule.TM150, "ID_TerminalModule_TM150" },
                { TerminalModule.TM15_DIDO, "ID_TerminalModule_TM15_DIDO" }
            };
        }
    }
}
