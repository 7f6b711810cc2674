/*
 * Lays out a compact infeed diagram for a report page: a source and main circuit breaker feeding a
 * thick horizontal bar, with rows of compact feeder diagrams and a data table under each row.
 * InfeedComponentCreator is not assigned here and must be set before CreateInfeedComponents runs.
 * That method builds the source and breaker and sets CbToInfeedLine, InfeedLineLeft and the
 * starting Height. CreateInfeedView then splits the feeders into rows of three, stacks each row's
 * diagrams and table by advancing ComponentTop, and finally draws the bar and the lines down to
 * later rows. The first-page and last-page flags choose between end strokes and sheet-continuation
 * arrows.
 */
using System;
using System.Linq;
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;

public abstract class CompactInfeedBaseViewModel : SldConfigViewModel
{
    /// <summary>
    /// Left offset of the first feeder diagram in every row, and the fixed part of GetWidth.
    /// </summary>
    private const double m_FirstSldLeft = 120.0;
    private readonly bool m_IsFromMainCircuitModule;
    /// <summary>
    /// X where the horizontal infeed bar ends. It is set by AddEmptyInfeed or
    /// AddSldAndTableToInfeed and read by AddInfeedConnection.
    /// </summary>
    private double m_InfeedLineWidth;

    private protected readonly ICpdService CpdService;
    private protected bool IsFirstPage;
    private protected bool IsLastPage;
    /// <summary>
    /// X where the bar starts: 0 on the first page, or 10 on later pages to leave room for the
    /// previous-sheet arrow.
    /// </summary>
    private protected int InfeedLineLeft;
    /// <summary>
    /// Line from the breaker output down to the bar; its end point B.Y is the bar's vertical
    /// position and is used by every later drawing step.
    /// </summary>
    private protected ConnectionViewModel CbToInfeedLine;
    private protected IInfeedComponentCreator InfeedComponentCreator;
    /// <summary>
    /// Running vertical position where the next row of diagrams or the next table is placed.
    /// </summary>
    private protected double ComponentTop;

    protected CompactInfeedBaseViewModel(ICpdService cpdService, bool isFromMainCircuitModule, bool isFirstPage, bool isLastPage)
    {
        AutomationIdProperties = "InfeedProperties";
        AutomationIdSymbol = "InfeedView";
        CpdService = cpdService;
        m_IsFromMainCircuitModule = isFromMainCircuitModule;
        IsFirstPage = isFirstPage;
        IsLastPage = isLastPage;
    }

    private protected void CreateInfeedComponents()
    {
        // Equals the source width minus half of it, so the source is placed half its width from
        // the left edge.
        var sourceX = SldConstants.InfeedSourceWidth - SldConstants.InfeedSourceWidth / Constants.Const_Two;
        var infeedSourceViewModel =
            InfeedComponentCreator.GetInfeedSourceViewModel(sourceX, 0, m_IsFromMainCircuitModule);

        // Runs from the source output straight down to 1.5 connection lengths below the source
        // height; its end point is where the breaker is placed.
        var connectionSourceToCb = new ConnectionViewModel(
            infeedSourceViewModel.ConnectionPointOutput,
            new Point(infeedSourceViewModel.ConnectionPointOutput.X,
                infeedSourceViewModel.Height + SldConstants.ConnectionLength * 1.5));

        // Centres the breaker horizontally under the source.
        var cbX = infeedSourceViewModel.Left + (SldConstants.InfeedSourceWidth - SldConstants.CircuitBreakerWidth) / Constants.Const_Two;
        var cbY = connectionSourceToCb.B.Y;

        var cbViewModel = InfeedComponentCreator.GetMainSwitchCircuitBreaker(cbX, cbY, null);

        CbToInfeedLine = new ConnectionViewModel(
            cbViewModel.ConnectionPointOutput,
            cbViewModel.ConnectionPointOutput + new Vector(0.0,
                SldConstants.ConnectionLengthCircuitBreakerToBusBar));

        InfeedLineLeft = 0;

        // Only the first page adds the source and breaker. Later pages still compute them so that
        // the bar sits at the same height on every page.
        if (IsFirstPage)
        {
            ComponentCollection.Add(infeedSourceViewModel);
            ConnectionCollection.Add(connectionSourceToCb);
            ComponentCollection.Add(cbViewModel);
            ConnectionCollection.Add(CbToInfeedLine);

            // Short thick vertical stroke at x = 0, spanning 15 above and 15 below the bar, which
            // marks the bar's left end.
            var connectArrow = new ConnectionViewModel(new Point(0, CbToInfeedLine.B.Y - Constants.Const_Ten * Constants.Const_OneAndHalf),
                new Point(0, CbToInfeedLine.B.Y + Constants.Const_Ten * Constants.Const_OneAndHalf), strokeThickness: Constants.Const_Four);
            ConnectionCollection.Add(connectArrow);
        }
        else
        {
            InfeedLineLeft = Constants.Const_Ten;
            var arrowToPreviousSheetViewModel = new ArrowViewModel(ArrowType.ArrowToPreviousSheet)
            {
                Top = CbToInfeedLine.B.Y - Constants.Const_Ten
            };
            ComponentCollection.Add(arrowToPreviousSheetViewModel);
        }

        // Height stops at the bar; AddSldAndTableToInfeed starts stacking rows from here.
        Height = CbToInfeedLine.B.Y;
    }

    /// <summary>
    /// Must run after CreateInfeedComponents, because it reads CbToInfeedLine and Height. A null or
    /// empty list draws a bare bar one feeder slot wide. The final 20 is a bottom margin.
    /// </summary>
    private protected void CreateInfeedView(System.Collections.Generic.IList<IFeederGroup> loadFeederModels)
    {
        if (loadFeederModels != null && loadFeederModels.Any())
        {
            AddSldAndTableToInfeed(loadFeederModels);
        }
        else
        {
            AddEmptyInfeed();
        }

        AddInfeedConnection();
        Height += Constants.Const_Ten * Constants.Const_Two;
    }

    /// <summary>
    /// Row count; it stays 1 when there are no feeders, and AddInfeedConnection draws drop lines
    /// only for rows after the first.
    /// </summary>
    private int m_NoOfRows = 1;

    private void AddEmptyInfeed()
    {
        // One feeder slot is 120 plus one view box width; the bar ends 50 short of that.
        Width = GetWidth(Constants.Const_One);
        m_InfeedLineWidth = Width - Constants.Const_Ten * Constants.Const_Five;
        Height = SldConstants.StaticSldHeight;
    }

    private void AddInfeedConnection()
    {
        var connectionViewModel = new ConnectionViewModel(new Point(InfeedLineLeft, CbToInfeedLine.B.Y),
            new Point(m_InfeedLineWidth, CbToInfeedLine.B.Y), strokeThickness: Constants.Const_Four);

        ConnectionCollection.Add(connectionViewModel);

        // The right-end stroke is drawn only on the last page with a single row; with more rows
        // the bar continues downward from its right end instead.
        if (IsLastPage && m_NoOfRows == 1)
        {
            var signalArrowConnection = new ConnectionViewModel(
                new Point(m_InfeedLineWidth, CbToInfeedLine.B.Y - Constants.Const_Ten * Constants.Const_OneAndHalf),
                new Point(m_InfeedLineWidth, CbToInfeedLine.B.Y + Constants.Const_Ten * Constants.Const_OneAndHalf),
                strokeThickness: Constants.Const_Four);
            ConnectionCollection.Add(signalArrowConnection);
        }

        // For each later row, a vertical line drops from the bar's right end to the row's top,
        // then a horizontal line runs back across the row.
        for (var i = 1; i < m_NoOfRows; i++)
        {
            // Rows are added three diagrams at a time, and every row before the last holds exactly
            // three. Row i therefore begins at index 3*i among the compact diagrams; for example,
            // row 2 begins at index 6.
            var sldIndex = Constants.Const_Three * i;
            var compactViewModel = GetSldListFromCollection().ElementAt(sldIndex);

            var newConnectionViewModel =
                new ConnectionViewModel(new Point(m_InfeedLineWidth, CbToInfeedLine.B.Y),
                    new Point(m_InfeedLineWidth, compactViewModel.Top), strokeThickness: Constants.Const_Four);
            ConnectionCollection.Add(newConnectionViewModel);

            // On the last page the row line starts at 0 with an end stroke; otherwise it starts at
            // 10, after a next-sheet arrow.
            var rowLineLeft = 0;
            if (IsLastPage)
            {
                var rowArrowConnection = new ConnectionViewModel(
                    new Point(0, compactViewModel.Top - Constants.Const_Ten * Constants.Const_OneAndHalf),
                    new Point(0, compactViewModel.Top + Constants.Const_Ten * Constants.Const_OneAndHalf),
                    strokeThickness: Constants.Const_Four);
                ConnectionCollection.Add(rowArrowConnection);
            }
            else
            {
                rowLineLeft = Constants.Const_Ten;
                var arrowToNextSheetViewModel = new ArrowViewModel(ArrowType.ArrowToNextSheet)
                {
                    Top = compactViewModel.Top - Constants.Const_Ten
                };
                ComponentCollection.Add(arrowToNextSheetViewModel);
            }

            var newConnectionViewModel1 = new ConnectionViewModel(new Point(rowLineLeft, compactViewModel.Top),
                new Point(m_InfeedLineWidth, compactViewModel.Top), strokeThickness: Constants.Const_Four);
            ConnectionCollection.Add(newConnectionViewModel1);
        }
    }

    private System.Collections.Generic.IEnumerable<SldViewModelBase> GetSldListFromCollection()
    {
        // Compact feeder diagrams in insertion order, which AddInfeedConnection indexes by row.
        return ComponentCollection?.Where(x => x is CompactSldBaseViewModel);
    }

    private void AddSldAndTableToInfeed(System.Collections.Generic.IList<IFeederGroup> loadFeederModelList)
    {
        // Above the page maximum, nothing is added, and neither Width nor the bar width is set
        // here.
        if (loadFeederModelList?.Count > Constants.MaximumLoadfeedersInPage)
        {
            return;
        }

        // Rows begin directly below the bar.
        ComponentTop = Height;
        var loadFeedersDict = GetLoadFeedersPerRow(loadFeederModelList);

        if (loadFeedersDict == null || !loadFeedersDict.Any())
        {
            return;
        }

        m_NoOfRows = loadFeedersDict.Count;

        var index = 0;
        foreach (var loadFeederModels in loadFeedersDict)
        {
            var sldFeeders = loadFeederModels;
            // Rows after the first are reversed. For example, feeders 4, 5 and 6 appear as 6, 5, 4
            // from left to right, and the table gets the same order.
            if (index > 0)
            {
                sldFeeders = loadFeederModels.Reverse().ToList();
            }

            AddSld(sldFeeders, index == 0);
            // Taken after AddSld has moved ComponentTop past the row's diagrams, minus 15.
            var left = ComponentTop - Constants.Const_Ten * Constants.Const_OneAndHalf;
            var dataTableViewModel = InfeedComponentCreator.GetInfeedDataTableViewModel(0, left, sldFeeders.ToList());
            ComponentCollection.Add(dataTableViewModel);
            // The next row starts 20 below the table.
            ComponentTop += dataTableViewModel.Height + Constants.Const_Two * Constants.Const_Ten;
            Height = ComponentTop;
            index++;
        }

        // The first row has the most feeders, at most three. For example, 5 feeders form rows of 3
        // and 2, so the width is 120 plus 3 view box widths, and the bar ends 10 short of it.
        var feederCount = loadFeedersDict.FirstOrDefault()?.Count ?? Constants.Const_Zero;
        Width = GetWidth(feederCount);
        m_InfeedLineWidth = Width - Constants.Const_Ten;
    }

    /// <summary>
    /// Places diagrams left to right from 120; each next one is a view box width less 5 further
    /// right, so neighbours overlap by 5. If GetSld returns null, the rest of the row is skipped
    /// and ComponentTop is not advanced.
    /// </summary>
    private void AddSld(System.Collections.Generic.IEnumerable<IFeederGroup> loadFeedersInOneRow, bool isFirstRow)
    {
        var sldLeft = m_FirstSldLeft;
        CompactSldBaseViewModel sldViewModel = null;

        foreach (var feeder in loadFeedersInOneRow)
        {
            sldViewModel = GetSld(sldLeft, feeder, isFirstRow);

            if (sldViewModel == null)
            {
                return;
            }

            sldLeft += SldConstants.CompactSldViewBoxWidth - Constants.Const_Five;
            ComponentCollection.Add(sldViewModel);
        }

        // Row height is taken from the last diagram placed, or 0 for an empty row.
        var loadHeight = sldViewModel?.Height ?? 0;
        ComponentTop += loadHeight;
        Height = ComponentTop;
    }

    /// <summary>
    /// Splits the list in order into chunks of three; for example, 7 feeders give rows of 3, 3 and
    /// 1. Empty input gives an empty list.
    /// </summary>
    private static System.Collections.Generic.IList<System.Collections.Generic.IList<IFeederGroup>> GetLoadFeedersPerRow(System.Collections.Generic.IList<IFeederGroup> loadFeederModels)
    {
        var loadFeedersByRows =
            new System.Collections.Generic.List<System.Collections.Generic.IList<IFeederGroup>>();

        while (loadFeederModels.Any())
        {
            loadFeedersByRows.Add(loadFeederModels.Take(Constants.Const_Three).ToList());
            loadFeederModels = loadFeederModels.Skip(Constants.Const_Three).ToList();
        }

        return loadFeedersByRows;
    }

    /// <summary>
    /// Builds one feeder's compact diagram at the given left position; returning null stops the
    /// current row.
    /// </summary>
    protected abstract CompactSldBaseViewModel GetSld(double left, IFeederGroup loadFeederGroup, bool isFirstRow);

    /// <summary>
    /// For example, three feeders give 120 + 3 × CompactSldViewBoxWidth.
    /// </summary>
    private static double GetWidth(int loadFeederCount)
    {
        return m_FirstSldLeft + SldConstants.CompactSldViewBoxWidth * loadFeederCount;
    }
}
