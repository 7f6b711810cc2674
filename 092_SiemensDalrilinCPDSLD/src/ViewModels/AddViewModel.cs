/*
 * Places a square add button at the given diagram position. Its command only forwards to the
 * action passed in, so this view model opens no dialog itself.
 */
using System;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class AddViewModel : SldComponentViewModel
    {
        private readonly Action m_ShowAddFeederDialogAction;

        private DelegateCommand m_AddCommand;

        /// <summary>
        /// The command is created on first read and then reused; if the action is null, running the
        /// command does nothing.
        /// </summary>
        public ICommand AddCommand => m_AddCommand ??= new DelegateCommand(() => m_ShowAddFeederDialogAction?.Invoke());

        internal AddViewModel(double left, double top, Action showAddFeederDialogAction)
        {
            Left = left;
            Top = top;
            m_ShowAddFeederDialogAction = showAddFeederDialogAction;
            Height = SldConstants.AddButtonHeight;
            Width = SldConstants.AddButtonHeight;
            AutomationIdSymbol = "AddLoadFeederButtonSymbol";
            AutomationIdProperties = "AddLoadFeederButtonProperties";
        }
    }
}
