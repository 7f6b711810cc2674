/*
 * Builds the options shown for a SiplusRic device: the main article's text and description, the
 * controller linked through a software connection, and a memory card choice. Init does nothing
 * when Device is null; otherwise the steps run in order, because the memory card step reads
 * _services and LinkedController, which the earlier steps set. The memory card list comes from the
 * controller's device type, sorted descending by the value GetMemory reads. A "none" entry comes
 * first, and GetSelectedMemoryCardMlfb turns it into null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionEngine.Options;
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Predefined;
using Cyravex.SelectionTool.Product.SoftwareConnections.Model;
using Cyravex.Shared.Units;
using Cyravex.Base.SelectionEngine.Options.Text;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;

namespace Cyravex.Talnedor.Product.SiplusRic
{
	internal class SiplusRicConfiguration : BaseTstConfiguration
	{
		/// <summary>
		/// Same text as the Mlfb of the "none" entry, so a selection equal to it means no memory
		/// card.
		/// </summary>
		private const string NoneKey = "SiplusRic.MemoryCardSelection.None";
		private ITstServiceWrapper _services;

		public Device Device { get; set; }

		public Device LinkedController { get; private set; }

		public StringOption MainArticleTextOption { get; private set; }

		public StringOption MainArticleDescriptionOption { get; private set; }

		public MlfbSelectionOption MemoryCardSelectionOption { get; private set; }

		public string GetSelectedMemoryCardMlfb()
		{
			if (MemoryCardSelectionOption == null)
			{
				return null;
			}
			if (MemoryCardSelectionOption.SelectedMlfb == "SiplusRic.MemoryCardSelection.None")
			{
				return null;
			}
			return MemoryCardSelectionOption.SelectedMlfb;
		}

		public override void Init(ITstServiceWrapper tstServiceWrapper)
		{
			if (Device == null)
			{
				return;
			}
			base.Init(tstServiceWrapper);
			_services = tstServiceWrapper;
			InitializeMainArticle(tstServiceWrapper);
			InitializeAssociatedController(tstServiceWrapper);
			InitializeMemoryCard(tstServiceWrapper);
		}

		private void InitializeAssociatedController(ITstServiceWrapper services)
		{
			Device device = AssociatedController(services);
			LinkedController = device;
		}

		private void InitializeMainArticle(ITstServiceWrapper services)
		{
			Module mainArticle = GetMainArticle(services);
			CultureInfo currentCulture = services.LocaleAppComponent.CurrentCulture;
			string articleText = services.ProductService.GetArticleText(mainArticle.Mlfb, currentCulture);
			MainArticleTextOption = new StringOption(articleText);
			string description = services.ProductService.GetDescription(mainArticle.Mlfb, currentCulture);
			MainArticleDescriptionOption = new StringOption(description);
		}

		private void InitializeMemoryCard(ITstServiceWrapper services)
		{
			List<string> memoryCards = GetPossibleMemoryCards(services.ProductService, services).ToList();
			// Cards outside the SiplusRic device type count as conflicting.
			List<string> conflictingMemoryCards = memoryCards.Where((string x) => !services.ProductService.IsMemberOfDeviceType(x, "SiplusRic")).ToList();
			IEnumerable<string> possibleValues = memoryCards.Except(conflictingMemoryCards);
			// When a linked controller already has a memory card, all cards are offered,
			// conflicting ones included; otherwise only the non-conflicting ones are.
			MlfbSelectionOption mlfbSelectionOption = ((LinkedController != null && ControllerSelectedMemoryCard() != null) ? new MlfbSelectionOption(services, memoryCards)
			{
				DisplayName = "SiplusRic.MemoryCardSelection.Title"
			} : new MlfbSelectionOption(services, possibleValues)
			{
				DisplayName = "SiplusRic.MemoryCardSelection.Title"
			});
			mlfbSelectionOption.SetConflictingMlfbs(conflictingMemoryCards);
			PredefinedValue<ConflictingMlfbWrapper> predefinedValue = new PredefinedValue<ConflictingMlfbWrapper>(services.ProgramTextProvider.GetText("SiplusRic.MemoryCardSelection.None"), new ConflictingMlfbWrapper("SiplusRic.MemoryCardSelection.None", false));
			// The none entry goes first, and its label is the text looked up for the same key.
			mlfbSelectionOption.AvailableValues.Insert(0, predefinedValue);
			// Preselects the entry matching the controller's current card, or the none entry when
			// no entry matches.
			mlfbSelectionOption.Value = mlfbSelectionOption.AvailableValues.FirstOrDefault((PredefinedValue<ConflictingMlfbWrapper> x) => x.Value.Mlfb == ControllerSelectedMemoryCard()) ?? predefinedValue;
			MemoryCardSelectionOption = mlfbSelectionOption;
		}

		private string ControllerSelectedMemoryCard()
		{
			if (_services == null)
			{
				return null;
			}
			if (LinkedController == null)
			{
				// Without a linked controller, the first unplugged accessory of the device is
				// taken, whether or not it is in the MemoryCard group.
				return Device.GetArticlesUnplugged<Accessory>(_services.SolutionGraph).FirstOrDefault()?.Mlfb;
			}
			return LinkedController.GetArticlesAll<Accessory>(_services.SolutionGraph).Select((Accessory x) => x.Mlfb).FirstOrDefault(IsMemoryCard);
		}

		private bool IsMemoryCard(string mlfb)
		{
			// False while Init has not yet set _services.
			return _services?.ProductService.IsMemberOfArticleGroup(mlfb, "MemoryCard") ?? false;
		}

		private IEnumerable<string> GetPossibleMemoryCards(IProductService productService, ITstServiceWrapper services)
		{
			string controllerDeviceType = GetControllerDeviceType(services);
			return from a in productService.GetArticlesForDeviceType(controllerDeviceType).Where(delegate(string a)
				{
					return productService.IsMemberOfArticleGroup(a, "MemoryCard");
				})
				orderby GetMemory(productService, a) descending
				select a;
		}

		private Module GetMainArticle(ITstServiceWrapper services)
		{
			IEnumerable<Module> articlesUnplugged = Device.GetArticlesUnplugged<Module>(services.SolutionGraph);
			// Throws InvalidOperationException when the device has no unplugged module.
			return System.Linq.Enumerable.First(articlesUnplugged);
		}

		private static ValueWithUnit GetMemory(IProductService productService, string mlfb)
		{
			// The property value serves as the descending sort key in GetPossibleMemoryCards.
			return productService.GetPropertyValueById(mlfb, "PMD_AAF954_001_000", true);
		}

		private string GetControllerDeviceType(ITstServiceWrapper services)
		{
			Device device = AssociatedController(services);
			if (device != null)
			{
				return device.DeviceTypeId;
			}
			string mlfb = GetMainArticle(services).Mlfb;
			// Without a linked controller, the device type is read from the main article's
			// AssociatedDeviceType property.
			return services.ProductService.GetArticlePropertyValue(mlfb, "AssociatedDeviceType").AsString();
		}

		private Device AssociatedController(ITstServiceWrapper services)
		{
			// Null when the device has no software connection; when there are several, the first
			// one's software device is used.
			return SoftwareConnectionsHelper.GetConnections(Device, services.SolutionGraph, services.ProductService).Select((SoftwareConnection connection) => connection.SoftwareDevice).FirstOrDefault();
		}
	}
}
