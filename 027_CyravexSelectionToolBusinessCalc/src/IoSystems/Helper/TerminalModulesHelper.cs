/*
 * Classifies an article number by asking the product service about its article group membership;
 * members of both PseudoArticle and Terminalmodule count as pseudo articles, which the
 * actual-terminal-module and relay checks reject.
 */
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems.Helper;

public class TerminalModulesHelper
{
    private readonly IProductService _productService;

    public TerminalModulesHelper(IProductService productService)
    {
        _productService = productService;
    }

    public bool IsActualTerminalModule(string? mlfb)
    {
        return IsInTerminalModuleGroup(mlfb) && !IsPseudoArticle(mlfb);
    }

    public bool IsInTerminalModuleGroup(string? mlfb)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, "Terminalmodule");
    }

    public bool IsTerminalModuleRelay(string? mlfb)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, "TerminalModuleRelay") && !IsPseudoArticle(mlfb);
    }

    /// <summary>
    /// Needs both groups, so a PseudoArticle member outside Terminalmodule is not treated as pseudo
    /// here.
    /// </summary>
    public bool IsPseudoArticle(string? mlfb)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, "PseudoArticle")
               && _productService.IsMemberOfArticleGroup(mlfb, "Terminalmodule");
    }
}
