// Missing type of this part, written from its callers (LoadFeederNameViewModel, InfeedBaseViewModel): the popup that
// renames a load feeder or an infeed.
using System;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Holds the name being edited; OK writes it to the group in one transaction and tells the caller, which reads the
    /// name again.
    /// </summary>
    public class RenameControlViewModel : PropertyChangedBase
    {
        private string m_Name;

        public RenameControlViewModel(string name)
        {
            m_Name = name;
        }

        public string Name
        {
            get => m_Name;
            set => SetAndNotify(ref m_Name, value);
        }

        public void Show(IPluginCommandFactory pluginCommandFactory, ICpdService cpdService, IReadOnlyGroup group,
            Action onRenamed, string displayNameTextId)
        {
            if (group == null || cpdService?.PopupService == null)
            {
                return;
            }

            cpdService.PopupService.Show(new PopupDefinition
            {
                Content = this,
                TitleTextId = displayNameTextId,
                Buttons = PopupFooterButtons.OkCancel,
                DefaultButton = PopupFooterButton.Ok,
                OkCommand = new DelegateCommand(() => Rename(pluginCommandFactory, group, onRenamed))
            });
        }

        /// <summary>
        /// An empty or unchanged name leaves the group as it is.
        /// </summary>
        internal void Rename(IPluginCommandFactory pluginCommandFactory, IReadOnlyGroup group, Action onRenamed)
        {
            string newName = Name?.Trim();
            if (string.IsNullOrEmpty(newName) || newName == group.GetName())
            {
                return;
            }

            pluginCommandFactory.Execute(graph => graph.GetGroup(group.Id)?.SetName(newName), "Rename");
            onRenamed?.Invoke();
        }
    }
}
