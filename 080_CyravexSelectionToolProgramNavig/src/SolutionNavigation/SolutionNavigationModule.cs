using Cyravex.Logging;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation
{
    /// <summary>
    /// Module which displays the current solution structure
    /// </summary>
    public class SolutionNavigationModule : IModule
    {
        #region Methods

        #region IModule Members

        /// <summary>
        /// Initializes the current module
        /// </summary>
        public void Initialize()
        {
            // Only logs; the module registers no views or services here, so the navigation tree
            // must be wired up elsewhere.
            GLog.Info(this, "SolutionNaviagation Initialize() starts");
        }

        #endregion

        #endregion
    }
}
