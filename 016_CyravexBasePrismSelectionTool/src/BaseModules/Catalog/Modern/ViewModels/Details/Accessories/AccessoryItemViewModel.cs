namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Accessories
{
	using Cyravex.Graph;
	using Cyravex.Windows.Prism;
	using System.Diagnostics;
	using Business.Model;
	using ServiceLocation;
	using Base.Services;
	using Base.ValueObjects.ModuleAccessories;
	using Windows.Prism;

	/// <summary>
	/// Base class of the ViewModel for the accessory item (option and option value)
	/// </summary>
	[DebuggerDisplay("Name={Name}, IsActiv={IsActiv}, IsVisible={IsVisible}")]
	internal class AccessoryItemViewModel : ViewModelBase
	{
		#region Fields

		internal IAccessoryTypeService AccessoryTypeService;
		internal IBusinessObject AccessoryItem;
		internal AccessoryTypeItem AccessoryTypeItem;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="accessoryItem">Accessory item business object</param>
		/// <param name="accessoryTypeItem">Accessory type item</param>
		protected AccessoryItemViewModel(IBusinessObject accessoryItem, AccessoryTypeItem accessoryTypeItem)
		{
			AccessoryItem = accessoryItem;
			AccessoryTypeItem = accessoryTypeItem;
			// The service is resolved once per instance through the global service locator.
			AccessoryTypeService = ServiceLocator.Current.GetInstance<IAccessoryTypeService>();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Description of the accessory item
		/// </summary>
		public virtual string Description => AccessoryTypeService.GetLocaleText(AccessoryItem, Base.Services.TextTypes.Description);

		/// <summary>
		/// Indicates whether the accessory item can be selected
		/// </summary>
		public bool IsActiv => AccessoryItem.GetPropertyValue<bool>("Active");

		/// <summary>
		/// Indicates whether the accessory item is visible or not
		/// </summary>
		public bool IsVisible => AccessoryItem.GetPropertyValue<bool>("Visible");

		/// <summary>
		/// Name of the accessory item
		/// </summary>
		public virtual string Name => AccessoryTypeService.GetLocaleText(AccessoryItem, Base.Services.TextTypes.Value);

		#endregion Properties

		#region Methods

		public override void Dispose()
		{
			base.Dispose();
			AccessoryItem = null;
			AccessoryTypeItem = null;
		}

		public override void Refresh()
		{
			base.Refresh();
			RaisePropertyChanged(nameof(IsActiv));
			RaisePropertyChanged(nameof(IsVisible));
			RaisePropertyChanged(nameof(Description));
			RaisePropertyChanged(nameof(Name));
		}

		#endregion Methods
	}
}
