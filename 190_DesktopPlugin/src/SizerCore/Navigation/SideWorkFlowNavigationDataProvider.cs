/*
 * Supplies the side workflow's next-step navigation as a fixed lookup from a current module to its
 * follow-up module. IsNavigatable reports whether a module has an entry, and GetNext uses that
 * check to return the mapped target or null. The table is built once per instance and never
 * changes afterwards.
 */
using Desktop.Common.UI.Frontend;
using System.Collections.Generic;
using Shared.Common.PlugIn.Factories;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Plugin.SizerCore.Navigation
{
    internal class SideWorkFlowNavigationDataProvider : NavigationDataProviderBase
    {
        /// <summary>
        /// Keys are unique by Dictionary rules, and a duplicate key here would throw while the
        /// instance is constructed. Targets may repeat: DpsSingleMotorVoltageCalculation is reached
        /// from three different modules.
        /// </summary>
        readonly Dictionary<SizerModule, SizerModule> _jumptable = new Dictionary<SizerModule, SizerModule>
        {
            { SizerModule.DpsRectifierSelection,  SizerModule.DpsSingleMotorVoltageCalculation},
            { SizerModule.DpsVoltageCalculationOverview, SizerModule.DpsSingleMotorVoltageCalculation },

            { SizerModule.DcLinkModulesConfEdit, SizerModule.BusFilterCalculation },
            { SizerModule.DcLinkOverview, SizerModule.DcLinkConfSidebar },
            { SizerModule.DCLink_DimensioningCos, SizerModule.DCLink_DocumentationCos },

            { SizerModule.AC_MotorModules, SizerModule.AC_MotorModulesOverview },
            { SizerModule.AC_MotorModulesCLO, SizerModule.MotorModulesCLO_DocumentationOdX },
            { SizerModule.AC_Dclink, SizerModule.AC_DclinkOverview },

            { SizerModule.GC_DriveSelectionOverview, SizerModule.DServisorSelectionOverview},
            { SizerModule.ControlElectronicsConstinousOverview, SizerModule.DpsSingleMotorVoltageCalculation },
            { SizerModule.OverviewDocumentationMotor, SizerModule.DMotorSelectionDimensions },
            { SizerModule.DAlienMotorSelectionDimensions, SizerModule.DAlienMotorSelectionOverview },
            { SizerModule.DServisorSelectionDocumentation, SizerModule.DServisorSelectionAppendix },

            { SizerModule.DOperatorPanel, SizerModule.DProtectiveSwitch },
            { SizerModule.Load_RotaryMotion_DriveSelectionConfDD, SizerModule.DServisorSelectionDimensioning},

            { SizerModule.Load_Selection, SizerModule.Load_Movement },
            { SizerModule.DSizerPrintPreview, SizerModule.OverviewDocumentation }
        };

        /// <summary>
        /// Returns the mapped module, or null when the current module has no entry. For example,
        /// DOperatorPanel gives DProtectiveSwitch, but DProtectiveSwitch itself is not a key, so
        /// calling GetNext on it returns null.
        /// </summary>
        public SizerModule? GetNext(SizerModule current)
        {
            if (IsNavigatable(current))
            {
                return _jumptable[current];
            }
            return null;
        }

        /// <summary>
        /// True only for table keys; a module that appears only as a target counts as not
        /// navigatable here.
        /// </summary>
        public override bool IsNavigatable(SizerModule module)
        {
            return _jumptable.ContainsKey(module);
        }
    }
}
