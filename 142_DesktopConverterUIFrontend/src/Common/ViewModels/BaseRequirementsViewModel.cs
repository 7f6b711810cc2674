using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using System.Collections.Generic;
using System;
using Desktop.Converter.UI.Backend.Common;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
	/// <summary>
	/// Base class for the <see cref="Desktop.Converter.UI.Frontend.SelectBaseType.ViewModels.RequirementsViewModel"/>
	/// </summary>
    public class BaseRequirementsViewModel : BindableBase, IViewModel
    {
        private bool _busyIndicatorIsVisible;
        private List<DetailModel> _requirementsCollectionLeft;
        private List<DetailModel> _requirementsCollectionCenter;
        private List<DetailModel> _requirementsCollectionRight;
        private bool _noRequirementsAvailable;
		private string _noRequirementsAvailableTextId;
		private string _requirementsHeaderTextId;

		/// <summary>
		/// Gets or sets a value indicating whether no requirements is available.
		/// </summary>
		public bool NoRequirementsAvailable
        {
            get
            {
                return _noRequirementsAvailable;
            }

            set
            {
                SetProperty(ref _noRequirementsAvailable, value);
            }
        }

		/// <summary>
		/// Gets or sets the no requirements available text identifier.
		/// </summary>
		public string NoRequirementsAvailableTextId
		{
			get
			{
				return _noRequirementsAvailableTextId;
			}

			set
			{
				SetProperty(ref _noRequirementsAvailableTextId, value);
			}
		}

		/// <summary>
		/// Gets or sets the requirements header text identifier.
		/// </summary>
		public string RequirementsHeaderTextId
		{
			get
			{
				return _requirementsHeaderTextId;
			}

			set
			{
				SetProperty(ref _requirementsHeaderTextId, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [busy indicator is visible].
		/// </summary>
		public bool BusyIndicatorIsVisible
        {
            get
            {
                return _busyIndicatorIsVisible;
            }

            set
            {
                SetProperty(ref _busyIndicatorIsVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the requirements collection left.
        /// </summary>
        /// <value>The requirements collection left.</value>
        public List<DetailModel> RequirementsCollectionLeft
        {
            get
            {
                return _requirementsCollectionLeft;
            }

            set
            {
                SetProperty(ref _requirementsCollectionLeft, value);
            }
        }

        /// <summary>
        /// Gets or sets the requirements collection center.
        /// </summary>
        /// <value>The requirements collection center.</value>
        public List<DetailModel> RequirementsCollectionCenter
        {
            get
            {
                return _requirementsCollectionCenter;
            }

            set
            {
                SetProperty(ref _requirementsCollectionCenter, value);
            }
        }

        /// <summary>
        /// Gets or sets the requirements collection right.
        /// </summary>
        /// <value>The requirements collection right.</value>
        public List<DetailModel> RequirementsCollectionRight
        {
            get
            {
                return _requirementsCollectionRight;
            }

            set
            {
                SetProperty(ref _requirementsCollectionRight, value);
            }
        }
        #region Fields

        /// <summary>
        /// The requirements controller
        /// </summary>
        protected IRequirementsController RequirementsController;

        /// <summary>
        /// The requirement factory
        /// </summary>
        protected IConverterAppRequirementFactory RequirementFactory;
        #endregion Fields

        #region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseRequirementsViewModel"/> class.
		/// </summary>
		/// <param name="requirementsController">The requirements controller.</param>
		/// <param name="requirementFactory">The requirement factory.</param>
		protected BaseRequirementsViewModel(IRequirementsController requirementsController, IConverterAppRequirementFactory requirementFactory)
            {
                RequirementsController = requirementsController;
                RequirementFactory = requirementFactory;
				NoRequirementsAvailableTextId = "ID_NoMotorAvailable";
			}

        #endregion Constructors and Destructors
        #region Methods

		/// <summary>
		/// Initializes the view model and the RequirementsController.
		/// </summary>
		public virtual void Initialize()
        {
            RequirementsController.RequirementsChanged += OnRequirementsInformationChanged;
            RequirementsController.Initialize();
            // This is read after Controller.Initialize, so it reflects whatever state
            // initialization produced. Initialize assumes RequirementsModel is not null.
            NoRequirementsAvailable = !RequirementsController.RequirementsModel.RequirementsAvailable;
        }

		/// <summary>
		/// Deinitializes the view model and the RequirementsController.
		/// </summary>
		public virtual void Deinitialize()
        {
            // Only Deinitialize checks for a null controller. Initialize and the event handler do
            // not.
            if (RequirementsController != null)
            {
                RequirementsController.RequirementsChanged -= OnRequirementsInformationChanged;
                RequirementsController.Deinitialize();
            }
        }

		/// <summary>
		/// Adapter changed event.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="eventArgs">Event args.</param>
		internal void OnRequirementsInformationChanged(object sender, EventArgs eventArgs)
        {
            // The busy indicator is cleared first and raised again only while the model is
            // pending. Completed and failed updates both end with it hidden.
            BusyIndicatorIsVisible = false;
            // Availability is read before FillCollections, so NoRequirementsAvailable reflects the
            // model as it was when this event arrived.
            bool oldRequirementsAvailable = RequirementsController.RequirementsModel.RequirementsAvailable;
            if (RequirementsController.RequirementsModel.Pending)
            {
                BusyIndicatorIsVisible = true;
                return;
            }

            // The collections are replaced only after the model has stopped pending, so partial
            // data is never shown.
            FillCollections();
            NoRequirementsAvailable = !oldRequirementsAvailable;
        }

		/// <summary>
		/// Fills collections of <see cref="Desktop.Common.UI.Frontend.DetailModel"/> based on requirements controller data.
		/// </summary>
		internal void FillCollections()
        {
            // The factory splits the requirements into three column lists. Each list is replaced
            // as a whole, and the UI reacts to the property change, not to items being added.
            RequirementsModelUI requirementsModel = RequirementFactory.GetRequirementsData(RequirementsController.RequirementsModel);
            RequirementsCollectionLeft = requirementsModel.Left;
            RequirementsCollectionCenter = requirementsModel.Center;
            RequirementsCollectionRight = requirementsModel.Right;

        }
		#endregion Methods
	}
}
