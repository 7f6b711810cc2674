/*
 * View model for the power supply assistant page where the user says whether redundancy is wanted
 * and picks a redundancy module, either from an article list or as typed text. Attribute-tagged
 * properties hold the option view models for this page. Whenever the article option or the text
 * option reports a change, the page raises a change for RedundancyArticle, which it builds from
 * the text option's selected value. It subscribes to culture changes in its constructor and
 * unsubscribes in Reset, so image names can follow the current language.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Redundancy
{
	internal class RedundancyPageViewModel : PsuPageViewModel
	{
		#region Members

		private TextOptionViewModel _redundancyModuleMlfb;
		private ShowMoreOptionViewModel _showMoreOption;
		private ArticleOptionViewModel _articleOption;

		#endregion
		
		public RedundancyPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
			: base(core, compositionModel, "PsuAssistant", null)
		{
			// This subscription is undone in Reset; until Reset runs, the locale component keeps a
			// reference to this page.
			Core.LocaleAppComponent.CultureChanged += OnCultureChanged;
		}
		
		#region Base

		public override string Description
		{
			get { return null; }
		}

		public override bool DisableIfInvisible
		{
			get { return false; }
		}

		#endregion

		#region Properties
		
		/// <summary>
		/// Returns the current redundancy module
		/// </summary>
		public Article RedundancyArticle
		{
			// A new Article is built on every read from the text option's selected value, and null
			// is returned when nothing is selected; RedundancyModuleMlfb must already be assigned.
			get { return RedundancyModuleMlfb.SelectedValue != null ? new Article(RedundancyModuleMlfb.SelectedValue) : null; }
		}

		/// <summary>
		/// Specifies how many redundancy modules are integrated within the system
		/// </summary>
		[UserSelectionIntegerOption("RedundancyModuleCount", NumberOptionDisplayTypes.TextWithUpAndDown)]
		public NumberOptionViewModel RedundancyArticleCount { get; set; }

		/// <summary>
		/// Provides an image depending on the current culture. 
		/// </summary>
		public string RedundancyImage
		{
			// Only a two-letter language name of "de" gives the German image; any other, such as
			// "fr", gives the _En variant.
			get { return Core.LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName == "de" ? "SitopRedundanceModules" : "SitopRedundanceModules_En" ; }
		}

		/// <summary>
		/// Provides an image depending on the current culture.
		/// </summary>
		public string DoubleRedundancyImage
		{
			get { return Core.LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName == "de" ? "SitopRedundanceTwoModules" : "SitopRedundanceTwoModules_En" ; }
		}

		/// <summary>
		/// Describes which types of redundancy modules exist
		/// </summary>
		[UserSelectionOptionData("SitopAccessoryConfigurator.RedundancyPage.Description")]
		public ShowMoreOptionViewModel ShowMoreOption
		{
			get
			{
				// The option is built on first read and then cached, so the image names in the
				// tuples are taken from the culture at that moment and are not rebuilt when the
				// culture changes later.
				return _showMoreOption ?? (_showMoreOption = new ShowMoreOptionViewModel(Core, CompositionModel, "ShowMoreOption")
					{
						AdditionalTextsHeader = "SitopAccessoryConfigurator.RedundancyPage.RedundantArticleTypes",
						AdditionalTexts = new List<string>
						{
							"SitopAccessoryConfigurator.RedundancyPage.RedundantArticles.Description",
							"SitopAccessoryConfigurator.RedundancyPage.RedundantExArticles.Description"
						},
						ImagesWithDescription = new List<Tuple<string, string>>
						{
							new Tuple<string, string>(RedundancyImage, "SitopAccessoryConfigurator.Redundancy.OneRedundantArticle.Description"),
							new Tuple<string, string>(DoubleRedundancyImage, "SitopAccessoryConfigurator.Redundancy.TwoRedundantArticles.Description")
						},
						VisibleText = "SitopAccessoryConfigurator.RedundancyPage.Description"
					});
			}
		}

		/// <summary>
		/// Gets whether the user wants redundancy or not
		/// </summary>
		[UserSelectionOptionData("PsuAssistant.PowerSupplies.ShouldHaveRedundancy", "PsuAssistant.PowerSupplies.ShouldHaveRedundancy.Description")]
		[UserSelectionBoolOption("Redundancy.RedundancyRequested")]
		public YesNoOptionViewModel RedundancyRequested { get; set; }

		/// <summary>
		/// Provides a place to select the redundancy module (article option)
		/// </summary>
		[UserSelectionArticleOption("Redundancy.RedundancyModuleList")]
		public ArticleOptionViewModel ArticleOption
		{
			get { return _articleOption; }
			set
			{
				// The old instance is unhooked before being replaced, so a discarded option stops
				// raising RedundancyArticle changes; the same handler as the text option is used,
				// since either may change the chosen module.
				if (_articleOption != null)
				{
					_articleOption.PropertyChanged -= RedundancyModuleMlfbOnPropertyChanged;
				}
				_articleOption = value;
				if (_articleOption != null)
				{
					_articleOption.PropertyChanged += RedundancyModuleMlfbOnPropertyChanged;
				}
			}
		}

		/// <summary>
		/// Provides a place to select the redundancy module (text option)
		/// </summary>
		[UserSelectionTextOption("RedundancyModuleMlfb", OptionStringDisplayTypes.NameWithEdit, false)]
		public TextOptionViewModel RedundancyModuleMlfb
		{
			get { return _redundancyModuleMlfb; }
			set
			{
				// Same unhook-then-hook pattern as ArticleOption, so at most one text option is
				// hooked at a time.
				if (_redundancyModuleMlfb != null)
				{
					_redundancyModuleMlfb.PropertyChanged -= RedundancyModuleMlfbOnPropertyChanged;
				}
				_redundancyModuleMlfb = value;
				if (_redundancyModuleMlfb != null)
				{
					_redundancyModuleMlfb.PropertyChanged += RedundancyModuleMlfbOnPropertyChanged;
				}
			}
		}

		#endregion

		#region Functions

		private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
		{
			// Bindings to RedundancyImage reread it and get the image name for the new language.
			RaisePropertyChanged("RedundancyImage");
		}

		private void RedundancyModuleMlfbOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any property change on either option, not only its selected value, raises this
			// notification.
			OnPropertyChanged("RedundancyArticle");
		}

		public override void Reset()
		{
			// Pairs with the subscription in the constructor and runs before the base reset.
			Core.LocaleAppComponent.CultureChanged -= OnCultureChanged;
			base.Reset();
		}

		#endregion
	}
}
