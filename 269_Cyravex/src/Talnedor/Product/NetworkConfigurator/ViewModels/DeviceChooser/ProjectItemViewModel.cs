namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.DeviceChooser
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
    using Cyravex.Windows.Prism;

    /// <summary>
    /// This class represents the grid objects from a given configuration project instance.
    /// </summary>
    public class ProjectItemViewModel : ViewModelBase
    {
        private Project _project;
        private ConfiguratorCore _configuratorCore;
        private bool _isCheckBoxSelected;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectItemViewModel"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="configuratorCore">The configurator core.</param>
        public ProjectItemViewModel(Project project, ConfiguratorCore configuratorCore)
        {
            this._project = project;
            this._configuratorCore = configuratorCore;
            // The initial check state is matched by Id against the current selection, without
            // writing to it.
            this._isCheckBoxSelected = this._configuratorCore.SelectedProjects.Any(item => item.Id == project.Id);
        }

        /// <summary>
        /// Gets the count of all devices within a project. Does not get sub projects.
        /// </summary>
        public int DeviceCount
        {
            get
            {
                if (null == this._project)
                {
                    return 0;
                }           

                // Counts only devices directly under the project, and it is recounted each time
                // the property is read.
                return ProjectHelper.GetDirectDevices(this._configuratorCore.SolutionGraph, this._project).Count();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected for the display.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is check box selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCheckBoxSelected
        {
            get
            {
                return this._isCheckBoxSelected;
            }
            set
            {
                // Ticking or unticking changes the shared selection, which makes the chooser list
                // rebuild through its CollectionChanged handler.
                this._isCheckBoxSelected = value;
                if (this._isCheckBoxSelected)
                {
                    // Ticking again while already ticked adds the project a second time, because
                    // no Contains check is made.
                    this._configuratorCore.SelectedProjects.Add(this._project);
                }
                else
                {
                    this._configuratorCore.SelectedProjects.Remove(this._project);
                }

                this.RaisePropertyChanged("IsCheckBoxSelected");
            }
        }

        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return this._project.Name;
            }
        }

        /// <summary>
        /// Resets all properties.
        /// </summary>
        public override void Reset()
        {
            // After Reset, DeviceCount returns 0, but ProjectName and IsCheckBoxSelected would
            // fail on the null fields.
            this._configuratorCore = null;
            this._project = null;
        }
    }
}
