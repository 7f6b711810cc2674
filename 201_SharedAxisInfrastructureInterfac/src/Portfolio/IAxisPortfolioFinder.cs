/*
 * Finds the axis whose portfolio was modified most recently, either among single axes or within a
 * given parent group.
 */
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Axis.Infrastructure.Interfaces.Portfolio;

public interface IAxisPortfolioFinder
{
    SizerAxis GetSingleAxisWithLastModifiedPortfolio();
    SizerAxis GetAxisWithLastModifiedPortfolio(SizerGroup parentGroup);
}
