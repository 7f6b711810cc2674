/*
 * Builds the editor view model for one group. The constructor resolves the group's model, its
 * parent function, the localized labels and the formatted safety values once, so most properties
 * are snapshots taken at construction. Only Name and Description write changes back and raise
 * notifications. The edit operations look up the group's article in the graph and either show the
 * safety values dialog or delegate to the safety layout. They then notify the explorer and select
 * either the group or its parent function, depending on whether the group's norm matches the
 * function's standard.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;
using SafetyStandard = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model.SafetyStandard;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
	using SafetyValues = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.SafetyValues;

	/// <summary>
	/// Represents the ViewModel of the editor view for a <see cref="Group"/>.
	/// Provides properties to show the safety values of a group
	/// and methods to update selected values.
	/// </summary>
	internal class EditGroupViewModel : BaseGroupViewModel
	{
		#region Fields

		/// <summary>
		/// Captured once from the group's safety values and passed to every database lookup in
		/// TranslateVdmaData; it is null when the group has no safety values.
		/// </summary>
		private readonly string _dbFileName;

		private readonly EditGroupModel _model;

		private readonly IReadOnlyGraph _graph;

		private readonly ISafetyValuesDialogService _safetyValuesDialog;

		private readonly IInsertSafetyArticlesModelFactory _insertSafetyArticlesModelFactory;

		private readonly Function _function;

		private readonly Group _group;

		private readonly ISelectionProvider _selection;

		private readonly ILocalization _localization;

		#endregion

		#region Constructor

		public EditGroupViewModel(Group group, ISafetyEvaluationExplorer explorer, NavigationViewModel navigation,
			ISelectionProvider selection, ILocalization localization, ISafetyValuesDialogService safetyValuesDialog,
			IUseCaseSelectionDialogService useCaseDialogService, IInsertSafetyArticlesModelFactory insertSafetyArticlesModelFactory,
			IReadOnlyGraph graph, ICultureProvider cultureProvider, IMessageViewer messageViewer) : base(explorer, navigation, cultureProvider)
		{
			_group = group;
			_selection = selection;
			_localization = localization;
			_graph = graph;
			_safetyValuesDialog = safetyValuesDialog;
			_insertSafetyArticlesModelFactory = insertSafetyArticlesModelFactory;
			// The model supplies the text keys, levels and values read by the rest of the
			// constructor, so it must be created before any of them are translated or formatted.
			_model = new EditGroupModel(explorer.VdmaCollection, explorer.Root, group);

			_dbFileName = _group.GetSafetyValues()?.VdmaDbFileName;

			DescriptionText = _localization.For("SafetyEvaluation.EditGroup.DescriptionText");

			HierarchyText = _localization.For("SafetyEvaluation.EditGroup.HierarchyText");

			MlfbText = _localization.For("SafetyEvaluation.EditGroup.MlfbText");

			NameText = _localization.For("SafetyEvaluation.EditGroup.GroupName");

			PfhdText = _localization.For("SafetyEvaluation.EditGroup.SpecificSafetyValues.Pfh");

			ProductGroupOption = TranslateVdmaData(_model.ProductGroup, "SafetyEvaluation.EditGroup.ProductGroup.NoSelection");

			ProductGroupText = _localization.For("SafetyEvaluation.EditGroup.ProductGroupText");

			ProductNameOption = TranslateVdmaData(_model.ProductName, "SafetyEvaluation.EditGroup.ProductGroup.NoSelection");

			MlfbOption = TranslateVdmaData(_model.Mlfb, "SafetyEvaluation.EditGroup.Mlfb.NoSelection", useIdAsFallback: true);

			var hierarchies = new List<string> {
				TranslateVdmaData(_model.Hierarchy1, "SafetyEvaluation.EditGroup.Hierarchy.NoSelection"),
				TranslateVdmaData(_model.Hierarchy2, "SafetyEvaluation.EditGroup.Hierarchy.NoSelection"),
				TranslateVdmaData(_model.Hierarchy3, "SafetyEvaluation.EditGroup.Hierarchy.NoSelection"),
				TranslateVdmaData(_model.Hierarchy4, "SafetyEvaluation.EditGroup.Hierarchy.NoSelection"),
				TranslateVdmaData(_model.Hierarchy5, "SafetyEvaluation.EditGroup.Hierarchy.NoSelection")
			};

			// TranslateVdmaData returns null for empty or placeholder keys, so only levels with
			// displayable text remain. For example, if just Hierarchy1 and Hierarchy2 yield text,
			// Hierarchies holds two entries and HierarchyAvailable is true.
			hierarchies.RemoveAll(x => x == null);
			Hierarchies = new ObservableCollection<string>(hierarchies);

			DisplaySafetyIntegrityLevel = _model.UseSafetyIntegrityLevels;

			// The visitor walks the explorer tree from the root to find the function containing
			// this group. This must happen before LevelIndicator and SafetyLayout are created,
			// because both receive _function, and the edit methods later compare against its
			// Standard.
			var visitor = new FindParentFunctionVisitor(group);
			Explorer.Root.Accept(visitor);
			_function = visitor.Parent;
			ProductNameText = _localization.For("SafetyEvaluation.EditGroup.ProductNameText");

			SpecificSafetyValuesText = _localization.For("SpecificSafetyValues");

			TmT1Text = _localization.For("SafetyEvaluation.EditGroup.SpecificSafetyValues.TmT1");

			TmT10dText = _localization.For("SafetyEvaluation.EditGroup.SpecificSafetyValues.TmT10d");

			LevelIndicator = new LevelIndicatorViewModel(messageViewer, _function);
			
			SafetyLayout = new SafetyLayoutViewModel(explorer, selection, navigation, _function, localization, _group, _safetyValuesDialog, 
				useCaseDialogService, graph, cultureProvider);

			// Formatted once with the current Culture; this property is not recomputed after later
			// edits in this class.
			Pfhd = _model.Pfhd.ToExponentialString(Culture);

			TmT1 = FormatTmT1();

			TmT10d = FormatTmT10d();

			// SIL and SIL claim values are shown only for IEC 62061 and PL only for ISO 13849-1.
			// Any other standard leaves both SafetyLevel and SafetyClaimLevel null.
			if (_model.Standard == SafetyStandard.Iec62061)
			{
				SafetyLevel = localization.For(_model.Sil).Text;
				SafetyClaimLevel = localization.For(_model.SilCl).Text;
			}
			else if (_model.Standard == SafetyStandard.Iso138491)
			{
				SafetyLevel = localization.For(_model.Pl).Text;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The resource key is built from the group's subsystem type, so each subsystem type
		/// resolves its own default name.
		/// </summary>
		public IProgramText DefaultGroupName => _localization.For($"SafetyEvaluation.EditGroup.{_group.SubsystemType}.DefaultGroupName");

		/// <summary>
		/// The getter reads from the model while the setter writes to the group itself. An
		/// unchanged value returns before any notification is raised.
		/// </summary>
		public string Description { get => _model.Description;
			set
			{
				if (_model.Description == value)
					return;

				_group.Description = value;
				OnPropertyChanged(nameof(Description));
			}
		}

		public IProgramText DescriptionText { get; }

		public bool DisplaySafetyIntegrityLevel { get; }

		public IProgramText EditSafetyValuesText => _localization.For("SafetyEvaluation.EditGroup.EditSafetyValues");

		public IProgramText EditSpecialValueText => _localization.For("SafetyEvaluation.EditGroup.EditSpecialValue");

		public ObservableCollection<string> Hierarchies { get; }

		public bool HierarchyAvailable => Hierarchies.Any();

		public IProgramText HierarchyText { get; }

		public string MlfbOption { get; }

		public IProgramText MlfbText { get; }

		/// <summary>
		/// An empty or null name is replaced by the localized default for the subsystem type.
		/// Explorer.Updated runs before the property notification so the tree shows the new name.
		/// </summary>
		public string Name { get => _model.Name;
			set
			{
				if (_model.Name == value)
					return;

				_model.Name = string.IsNullOrEmpty(value) ? DefaultGroupName.Text : value;

				Explorer.Updated();

				OnPropertyChanged(nameof(Name));
			}
		}

		public IProgramText NameText { get; }

		public string Pfhd { get; }

		public IProgramText PfhdText { get; }

		public string ProductGroupOption { get; }

		public IProgramText ProductGroupText { get; }

		public string ProductNameOption { get; }

		public IProgramText ProductNameText { get; }

		/// <summary>
		/// Child groups are labelled as devices to remove, while other groups use the general
		/// remove text.
		/// </summary>
		public IProgramText RemoveText => _localization.For(_group.IsChild ? "SafetyEvaluation.EditGroup.RemoveDevice" : "SafetyEvaluation.EditGroup.RemoveText");

		public IProgramText ConnectionText => _localization.For("SafetyEvaluation.EditGroup.Connection");

		public string SafetyClaimLevel { get; }

		public IProgramText SafetyClaimLevelText => _localization.For("SafetyEvaluation.EditGroup.SpecificSafetyClaimValues.Sil");

		/// <summary>
		/// Every standard other than IEC 62061 gets the PL label, matching the branch taken in the
		/// constructor.
		/// </summary>
		public IProgramText SafetyLevelText => _model.Standard == SafetyStandard.Iec62061
			? _localization.For("SafetyEvaluation.EditGroup.SpecificSafetyValues.Sil")
			: _localization.For("SafetyEvaluation.EditGroup.SpecificSafetyValues.Pl");

		public bool ShowSafetyClaimLevel => _model.Standard == SafetyStandard.Iec62061;

		/// <summary>
		/// This checks the raw T10d value rather than the formatted TmT10d string, which is built
		/// from the format text even when T10d is missing.
		/// </summary>
		public bool ShowTmT10d => !string.IsNullOrEmpty(Tm10d);

		public IProgramText SpecificSafetyValuesText { get; }

		public string TmT1 { get; }

		public IProgramText TmT1Text { get; }

		public string TmT10d { get; }

		public IProgramText TmT10dText { get; }

		/// <summary>
		/// Read live on each access. It is null when the group's safety values are not the
		/// calculation SafetyValues type.
		/// </summary>
		public string Tm10d => (_group.GetSafetyValues() as SafetyValues)?.T10d;

		#endregion

		#region Protected Members

		/// <summary>
		/// No device means no editing. Devices that are not "other" devices, or that are VDMA
		/// devices, also need a use case with DeviceType2 or DeviceType3 parameters. Any remaining
		/// "other" device with a device is always editable.
		/// </summary>
		protected override bool CanEditSafetyValues()
		{
			var device = _graph.GetArticle(_group.ArticleId)?.GetDevice();

			if (device == null)
				return false;

			if (!OtherDeviceAdapter.IsOtherDevice(device) || OtherDeviceAdapter.IsVdmaDevice(device))
			{
				if (_group.UseCase?.DeviceType2Parameters == null && _group.UseCase?.DeviceType3Parameters == null)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns whether the Hiararchy Level of the <see cref="_group"/> can be edited.
		/// </summary>
		internal override bool CanEditHierarchyLevelAndSafetyValues()
		{
			// Returns false without an article or device. Otherwise it builds a model from the
			// VDMA use cases for the group's Mlfb and subsystem type, and editing stays possible
			// only while not all of those use cases are plugged into the parent function.
			var article = _graph.GetArticle(_group.ArticleId);

			if (article?.GetDevice() == null)
				return false;

			var allUseCases = _insertSafetyArticlesModelFactory.Create(Explorer.VdmaCollection
				.GetUseCases(_group.Mlfb, _group.SubsystemType));
			
			return !allUseCases.AllUseCasesPlugged(_function, _group.SubsystemType, article);
		}

		/// <summary>
		/// Returns without action when the article is missing or the use case carries DeviceType1
		/// parameters.
		/// </summary>
		protected override void EditSafetyValues()
		{
			var article = _graph.GetArticle(_group.ArticleId);
			if (article == null)
				return;

			if (_group.UseCase?.DeviceType1Parameters != null)
				return;

			bool dialogResult;
			// The use case is handed to the dialog only when it has DeviceType2 or DeviceType3
			// parameters; otherwise null is passed in its place.
			if (_group.UseCase?.DeviceType2Parameters != null || _group.UseCase?.DeviceType3Parameters != null)
				dialogResult = _safetyValuesDialog.ShowSafetyValuesDialog(article, _group, _group.UseCase, _function.Standard, false);
			else
				dialogResult = _safetyValuesDialog.ShowSafetyValuesDialog(article, _group, null, _function.Standard, false);

			// A false dialog result leaves the explorer, selection and commands untouched.
			if (dialogResult == false)
				return;

			// For safety articles the values are reloaded from persistence and pushed into the
			// currently selected article, if one is selected.
			if (OtherDeviceAdapter.IsSafetyArticle(article))
			{
				var safetyValues = new Persistence().LoadSafetyValues(article).ToList();
				_selection.SelectedArticle?.UpdateSafetyValues(safetyValues);
			}

			Explorer.Updated();

			// The group stays selected only when its norm equals the function's standard. A group
			// without calculation safety values yields null here, so the function is selected
			// instead.
			if (_function.Standard == (_group.GetSafetyValues() as SafetyValues)?.Norm)
				Explorer.Select(_group);
			else
				Explorer.Select(_function);

			// The edit can change what the layout offers, so each group-creation command is told
			// to re-query whether it can execute.
			SafetyLayout.CreateDetectionGroupCommand?.RaiseCanExecuteChanged();
			SafetyLayout.CreateEvaluationGroupCommand?.RaiseCanExecuteChanged();
			SafetyLayout.CreateReactionGroupCommand?.RaiseCanExecuteChanged();
		}

		protected override void EditHierarchyLevelAndSafetyValues()
		{
			var article = _graph.GetArticle(_group.ArticleId);
			// Unlike EditSafetyValues, this path does not check the article for null before
			// handing it to the safety layout.
			SafetyLayout.TrySetHierarchyLevelsAndSafetyValues(_group, article, false, true);
			Explorer.Updated();

			if (_function.Standard == (_group.GetSafetyValues() as SafetyValues)?.Norm)
				Explorer.Select(_group);
			else
				Explorer.Select(_function);
		}

		/// <summary>
		/// Both TmT1 and TmT10d use the TmT1Format resource as their format string, filled with the
		/// model's TmT1 and the group's T10d respectively.
		/// </summary>
		private string FormatTmT1() => string.Format(_localization.For("SafetyEvaluation.EditGroup.SpecificSafetyValues.TmT1Format").Text, _model.TmT1);

		private string FormatTmT10d() => string.Format(_localization.For("SafetyEvaluation.EditGroup.SpecificSafetyValues.TmT1Format").Text, Tm10d);

		/// <summary>
		/// Returns null for empty keys and for the three placeholder keys, which callers treat as
		/// "nothing to show". When the database text is blank, a key equal to fallbackTextId yields
		/// the localized program text instead. Otherwise, useIdAsFallback makes the raw key itself
		/// the result, as used for the Mlfb option.
		/// </summary>
		private string TranslateVdmaData(string textKey, string fallbackTextId, bool useIdAsFallback = false)
		{
			if (string.IsNullOrEmpty(textKey))
				return null;

			if (textKey == "#NotApplicable" || textKey == "#ConstraintsNotAvailable" || textKey == "TST_0000028")
				return null;

			var translationFromDatabase = Explorer.VdmaCollection.LocalizeText(textKey, _dbFileName, Culture);

			if (string.IsNullOrWhiteSpace(translationFromDatabase) && textKey == fallbackTextId)
				return _localization.For(fallbackTextId).Text;

			if (string.IsNullOrWhiteSpace(translationFromDatabase) && useIdAsFallback)
				return textKey;

			return translationFromDatabase;
		}

		#endregion

		/// <summary>
		/// The safety layout is reset first, then the base reset runs.
		/// </summary>
		public override void Reset()
		{
			SafetyLayout.Reset();
			base.Reset();
		}
	}
}
