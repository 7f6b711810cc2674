using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core
{
	/// <summary>
	///     Base for all implementations of a page view model.
	/// </summary>
	public abstract class IdentPageViewModel : PageViewModel
	{
		#region Fields

		/// <summary>
		/// Pages start out shown, so Visible depends only on the base until ShowPage is set to
		/// false.
		/// </summary>
		private bool _showPage = true;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="IdentPageViewModel"/> class.
		/// </summary>
		/// <param name="core">The core.</param>
		/// <param name="compositionModel">The composition model.</param>
		/// <param name="textIdPrefix">The text identifier prefix.</param>
		/// <param name="configuratorIconPath">The configurator icon path.</param>
		protected IdentPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string textIdPrefix, string configuratorIconPath)
			: base(core, compositionModel, textIdPrefix, configuratorIconPath)
		{
		}

		#endregion Constructors

		#region Properties

		/// <inheritdoc/>
		public override bool DisableIfInvisible => false;

		/// <summary>
		/// Gets or sets the <see cref="IdentPageType"/>.
		/// </summary>
		public virtual IdentPageType PageType { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the page should be shown.
		/// </summary>
		/// <value><c>true</c> if a page should be shown; otherwise, <c>false</c>.</value>
		public bool ShowPage
		{
			get => _showPage;
			set
			{
				// Setting the same value again raises no notification.
				if (_showPage == value)
				{
					return;
				}

				_showPage = value;
				// The notification is raised for Visible rather than ShowPage, because Visible is
				// derived from ShowPage and bindings observe Visible.
				RaisePropertyChanged(nameof(Visible));
			}
		}

		/// <inheritdoc/>
		public override bool Visible => base.Visible && ShowPage;

		#endregion Properties
	}
}
