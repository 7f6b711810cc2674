/*
 * Leaf node of the import tree for one Device: it has no children and adds only an IsConfigured
 * flag that notifies on change.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Program.Modules.DeviceImport.ViewModel
{
    public class DeviceViewModel : BaseViewModel
    {
        private bool _isConfigured;

        public DeviceViewModel(ISolutionGraph solutionGraph, Device device)
            : base(solutionGraph, device)
        {
        }

        /// <summary>
        /// The cast holds for items set by the constructor, which accepts only a Device.
        /// </summary>
        public Device Device => (Device)Item;

        public bool IsConfigured
        {
            get => _isConfigured;
            set
            {
                if (value.Equals(_isConfigured))
                {
                    return;
                }

                _isConfigured = value;
                RaisePropertyChanged("IsConfigured");
            }
        }

        protected override IEnumerable<BaseViewModel> GetChildren()
        {
            yield break;
        }
    }
}
