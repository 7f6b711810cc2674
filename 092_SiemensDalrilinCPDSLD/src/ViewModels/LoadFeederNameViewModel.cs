/*
 * Shows a load feeder's group name on the diagram and lets a double click open a rename dialog for
 * that group. The command is created on first access and then reused. After renaming, the dialog
 * calls back into Refresh.
 */
using System;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class LoadFeederNameViewModel : SldViewModelBase
    {
        #region Variables
        private readonly IReadOnlyGroup m_LoadFeederGroup;
        private readonly ICpdService m_CpdService;
        private DelegateCommand<MouseButtonEventArgs> m_RenameCommand;
        #endregion

        #region Properties
        /// <summary>
        /// The name is read from the group on every access, so a rename appears after the refresh;
        /// it is null when there is no group.
        /// </summary>
        public string LoadFeederName => (string)m_LoadFeederGroup?.GetName();
        public ICommand RenameCommand => m_RenameCommand ?? (m_RenameCommand = new DelegateCommand<MouseButtonEventArgs>(Rename));
        #endregion

        public LoadFeederNameViewModel(double left, double top, IReadOnlyGroup loadFeederGroup, ICpdService cpdService)
        {
            Left = left;
            Top = top;
            Height = 30;
            m_LoadFeederGroup = loadFeederGroup;
            m_CpdService = cpdService;
        }

        #region Private Methods
        /// <summary>
        /// MethodTo rename a load feeder on double click
        /// </summary>
        /// <param name="e"></param>
        private void Rename(MouseButtonEventArgs e)
        {
            // The click count must be 2 or more, so single clicks are ignored.
            if(e.ClickCount >= 2)
            {
                RenameLoadFeeder();
            }
        }
        private void RenameLoadFeeder()
        {
            Action refreshContent = () => Refresh();
            RenameControlViewModel renameControl = new RenameControlViewModel(LoadFeederName);
            // The dialog starts from the current name and works on the group given to the
            // constructor.
            renameControl.Show(new PluginCommandFactory(), m_CpdService, m_LoadFeederGroup, refreshContent, "Cpd_LoadFeeder");
        }
        #endregion
    }
}
