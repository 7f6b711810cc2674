/*
 * Shared base for ET200_SP_HA device rules. It classifies articles by their MLFB through
 * ProductService and Et200SpHaHelper, and finds carrier modules, terminal blocks and periphery
 * modules in the solution graph. It also marks articles that automatic rules created. Derived
 * rules call these helpers from their OnDeviceSelected and When logic. Most helpers read
 * SolutionGraph and ProductService inherited from BaseDeviceRule.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public abstract class BaseDeviceRuleEt200SpHa : Base.BaseDeviceRule
{
	#region ----------------------------------------------------- Properties -----

	/// <summary>
	/// Each read resolves the product service again and builds a new ET200_SP_HA device type, so
	/// keep the result in a local when it is used repeatedly.
	/// </summary>
	protected ICalculationService CalculationService
	{
		get
		{
			IProductService productService = FactLocator.ResolveGlobal<IProductService>();
			DeviceType deviceType = SolutionFactory.CreateDeviceType("ET200_SP_HA", "ET200_SP_HA");
			return CalculationServiceLocator.GetCalculationService(deviceType, productService);
		}
	}

	#endregion ----------------------------------------------- Properties -----


	#region --------------------------------------------------- Methods -----

	protected Accessory GetCarrierModule(Module module)
	{
		return Et200SpHaHelper.GetCarrierModule(SolutionGraph, ProductService, module);
	}

	/// <summary>
	/// MaxModuleCount includes the carrier's own slot: derived rules start the span at the
	/// carrier's position and end it at position plus count minus one.
	/// </summary>
	protected int GetCarrierModuleMaxModuleCount(string mlfb)
	{
		return ProductService.GetArticlePropertyValue(mlfb, "MaxModuleCount").AsInt();
	}

	/// <summary>
	/// Any other mode string falls to the default arm, AutoMinWidth; a null string matches none of
	/// the constants and ends there as well.
	/// </summary>
	internal Auto.Helper.CarrierModuleMode GetCarrierModuleMode(Device device)
	{
		return Et200SpHaHelper.GetCarrierModuleMode(device) switch
		{
			"CarrierModuleMode.Only2Wide" => Auto.Helper.CarrierModuleMode.OnlyTwoWide,
			"CarrierModuleMode.Only8Wide" => Auto.Helper.CarrierModuleMode.OnlyEightWide,
			"CarrierModuleMode.Only8WideNoPowerBus" => Auto.Helper.CarrierModuleMode.OnlyEightWideNoPowerBus,
			_ => Auto.Helper.CarrierModuleMode.AutoMinWidth
		};
	}

	protected Article GetModule(Slot slot)
	{
		return slot.PluggedModule(SolutionGraph);
	}

	/// <summary>
	/// Returns the plugged modules that IsNotAllowedOnCarrierModuleSlots accepts, that is the Ex
	/// modules, motor starters and base unit covers.
	/// </summary>
	protected IEnumerable<Module> GetModulesWithoutCarrierModules(Device device)
	{
		return device.GetArticlesPluggedInRacks<Module>(SolutionGraph).Where(IsNotAllowedOnCarrierModuleSlots);
	}

	protected bool IsNotAllowedOnCarrierModuleSlots(Module module)
	{
		return Et200SpHaHelper.IsExModule(ProductService, module.Mlfb)
			|| Et200SpHaHelper.IsMotorstarter(ProductService, module.Mlfb)
			|| Et200SpHaHelper.IsBaseUnitCover(ProductService, module.Mlfb);
	}

	/// <summary>
	/// Takes the first accessory of the module that is a periphery carrier module, or null when the
	/// module has none; callers filter out these nulls.
	/// </summary>
	protected Accessory GetPeripheryCarrierModule(Module module)
	{
		return module.GetAccessories(SolutionGraph).FirstOrDefault(IsPeripheryCarrierModule);
	}

	/// <summary>
	/// A module must be both a periphery module and an HA module to be returned.
	/// </summary>
	protected IEnumerable<Module> GetPeripheryModules(Device device)
	{
		return device.GetArticlesPluggedInRacks<Module>(SolutionGraph).Where(m => Et200SpHaHelper.IsPeriphery(ProductService, m.Mlfb) && Et200SpHaHelper.IsHaModule(ProductService, m.Mlfb));
	}

	/// <summary>
	/// Takes the first article in the slot that belongs to the Terminalblock group, or null when
	/// there is none.
	/// </summary>
	protected Article GetTerminalblock(Slot slot)
	{
		return slot.GetArticlesAll(SolutionGraph).FirstOrDefault(IsTerminalblock);
	}

	protected bool IsBaseUnit(Article article)
	{
		return IsMemberOfArticleGroup(article, "BaseUnit") ||
			   IsMemberOfArticleGroup(article, "BaseUnit");
	}

	/// <summary>
	/// Reads the marker written by SetCreatedByAutoRule. Only the exact string "True" counts, so a
	/// missing or non-string value gives false.
	/// </summary>
	protected bool IsCreatedByAutoRule(Article article)
	{
		return article.GetProperty("CreatedByAutoRule") as string == bool.TrueString;
	}

	/// <summary>
	/// Compares the Einspeisung property text with "Mit". If the property value is null, the
	/// null-conditional yields null, which gives false instead of throwing.
	/// </summary>
	protected bool IsInfeed(Article article)
	{
		return ProductService.GetArticlePropertyValue(article.Mlfb, "Einspeisung")?.AsString() == "Mit";
	}

	/// <summary>
	/// A null article passes a null Mlfb to the helper, and IsPeriphery and IsTerminalblockCover do
	/// the same. Helpers that read article.Mlfb directly need a non-null article.
	/// </summary>
	protected bool IsInterfaceModule(Article article)
	{
		return Et200SpHaHelper.IsInterfaceModule(ProductService, article?.Mlfb);
	}

	protected bool IsMemberOfArticleGroup(Article article, string groupName)
	{
		return ProductService.IsMemberOfArticleGroup(article.Mlfb, groupName);
	}

	protected bool IsPeriphery(Article article)
	{
		return Et200SpHaHelper.IsPeriphery(ProductService, article?.Mlfb);
	}

	protected bool IsValveTerminal(Article article)
	{
		return Et200SpHaHelper.IsValveTerminal(ProductService, article.Mlfb);
	}

	protected bool IsMotorstarter(Article article)
	{
		return Et200SpHaHelper.IsMotorstarter(ProductService, article.Mlfb);
	}

	protected bool IsExModule(Article article)
	{
		return Et200SpHaHelper.IsExModule(ProductService, article.Mlfb);
	}

	protected bool IsPeripheryCarrierModule(Article article)
	{
		return Et200SpHaHelper.IsPeripheryCarrierModule(ProductService, article);
	}

	protected bool IsMultipart(Article article)
	{
		return Et200SpHaHelper.IsMultipart(ProductService, article);
	}

	/// <summary>
	/// Dummy modules, as the helper classifies them, count as pseudo articles.
	/// </summary>
	protected bool IsPseudoArticle(Article article)
	{
		return Et200SpHaHelper.IsDummyModule(ProductService, article);
	}

	private bool IsTerminalblock(Article article)
	{
		return IsMemberOfArticleGroup(article, "Terminalblock");
	}

	protected bool IsTerminalblockCover(Article article)
	{
		return Et200SpHaHelper.IsTerminalModuleCover(ProductService, article?.Mlfb);
	}

	/// <summary>
	/// Stores the string "True" so that IsCreatedByAutoRule later recognises the article.
	/// </summary>
	protected void SetCreatedByAutoRule(Article article)
	{
		article.SetProperty("CreatedByAutoRule", bool.TrueString, true);
	}

	#endregion ------------------------------------------------ Methods -----
}
