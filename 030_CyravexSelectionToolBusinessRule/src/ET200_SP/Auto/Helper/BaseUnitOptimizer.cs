#nullable enable

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.Helper
{
    /// <summary>
    /// This helper class provides a mechanism to
    /// build optimal base unit lists for ET 200 SP the devices.
    /// </summary>
    /// <remarks>
    /// Using this class the process of finding an optimal base unit list can be split into:<br/>
    /// - <see cref="CanOptimize"/>: Checks if an optimization is possible.<br/>
    /// - <see cref="Optimize"/>: Extracts the unoptimized base unit list of the device,
    ///                           tries to find a shorter equivalent list and
    ///                           synchronizes the result with the device graph
    ///                           if the new list isn't equal to the original list.
    /// </remarks>
    public class BaseUnitOptimizer
    {
        #region Public API

        public BaseUnitOptimizer( IProductService productService )
        {
            _productService = productService;
        }

        /// <summary>
        /// Adds a dummy base unit behind every real two slot base unit
        /// that is not yet followed by one.
        /// Empty slots behind a two slot base unit get a module first.
        /// </summary>
        /// <param name="device">Current device</param>
        /// <param name="graph">Current graph</param>
        /// <returns>Amount of added or replaced dummy base units</returns>
        public int AddBaseUnitCovers( Device device, ISolutionGraph graph )
        {
            var addedCount = 0;

            var racks = device.GetArticlesUnplugged<Rack>( graph ).ToList();
            foreach( var rack in racks )
            {
                // Slots are walked in rack order because a two-slot base unit's partner is always
                // the slot directly after it; the last slot has no successor and is never a left
                // side.
                var slots = rack.GetOrderedSlots( graph ).ToList();
                for( var index = 0; index < slots.Count - 1; index++ )
                {
                    var module = slots[index].PluggedModule( graph );
                    var baseUnit = ExtractBaseUnit( module, graph );
                    // Dummy base units are excluded here because the two-slot set also contains
                    // the dummy.
                    if( IsTwoSlotBaseUnit( baseUnit ) && !IsDummyBaseUnit( baseUnit ) )
                    {
                        var nextSlot = slots[index + 1];
                        var nextModule = nextSlot.PluggedModule( graph );
                        var nextBaseUnit = ExtractBaseUnit( nextModule, graph );
                        if( !IsDummyBaseUnit( nextBaseUnit ) )
                        {
                            // An empty slot after a two-slot base unit gets a module first, so the
                            // dummy has a parent.
                            if( nextModule == null )
                            {
                                nextModule = new Module( "6ES7133-6CV15-1AM0" ) { IsOrder = device.IsOrder };
                                nextSlot.Add( nextModule, graph );
                            }

                            if( nextBaseUnit == null )
                            {
                                nextBaseUnit = new Accessory( "TST_0000027-ET-200-SP" );
                                nextModule.Add( nextBaseUnit, graph );
                                UpdateOrderProperties( graph, nextBaseUnit );
                            }
                            else
                            {
                                // An existing base unit in the following slot is reused by
                                // changing its MLFB, not replaced.
                                nextBaseUnit.Mlfb = "TST_0000027-ET-200-SP";
                                UpdateOrderProperties( graph, nextBaseUnit );
                            }

                            // Counts both newly added dummies and converted base units.
                            addedCount++;
                        }
                    }
                }
            }

            return addedCount;
        }

        /// <summary>
        /// Checks if a device contains base units that can be replaced
        /// with cheaper double base units.<br/>
        /// See <see cref="Optimize"/> for details.
        /// </summary>
        public bool CanOptimize( Device device, ISolutionGraph graph )
        {
            // use unoptimized base units
            var oldMlfbs = ExtractBaseUnits( device, graph );
            // The current list is compared with an optimization of the unoptimized list, so this
            // also returns true when the device is already optimized differently from what a fresh
            // run would produce.
            var currentMlfbs = ExtractUnoptimizedBaseUnits( device, graph );
            // To see if there are optimizations possible, run the optimization on the extracted list
            var optimizedBaseUnits = OptimizeBaseUnitList( currentMlfbs ).ToList();
            return !oldMlfbs.SequenceEqual( optimizedBaseUnits );
        }

        /// <summary>
        /// Replaces sequences of base units with two slot base units
        /// followed by the dummy base unit
        /// and synchronizes the resulting list with the device.
        /// </summary>
        /// <param name="device">Current device</param>
        /// <param name="graph">Current graph</param>
        /// <returns>
        /// The amount of changed base units,<br/>
        /// <c>0</c> if there were no optimizations.
        /// </returns>
        public int Optimize( Device device, ISolutionGraph graph )
        {
            // use unoptimized base units
            var currentMlfbs = ExtractUnoptimizedBaseUnits( device, graph );
            var optimizedBaseUnits = OptimizeBaseUnitList( currentMlfbs ).ToList();
            // The comparison uses the base units currently in the device, so restoring original
            // base units from dummies also counts as a change.
            if( ExtractBaseUnits( device, graph ).SequenceEqual( optimizedBaseUnits ) )
            {
                return 0;
            }

            // synchronize with graph
            return SynchronizeMlfbList( optimizedBaseUnits, device, graph );
        }

        /// <summary>
        /// Find orphaned dummyBaseUnits and replace them with the original BaseUnit
        /// </summary>
        /// <param name="device">Current device</param>
        /// <param name="graph">Current graph</param>
        /// <returns> Amount of replaced base units</returns>
        public int ReplaceOrphanedDummyBaseUnits( Device device, ISolutionGraph graph )
        {
            var iterator = 0;

            var baseUnits = GetBaseUnitList( device, graph );

            for( var index = 0; index < baseUnits.Count; index++ )
            {
                var baseUnit = baseUnits[index];
                if( IsDummyBaseUnit( baseUnit ) )
                {
                    // A dummy in the first slot, or one not preceded by a two-slot base unit, is
                    // orphaned and reverted.
                    if( index > 0 )
                    {
                        var baseUnitPredecessor = baseUnits[index - 1];
                        if( IsTwoSlotBaseUnit( baseUnitPredecessor ) )
                        {
                            // skip valid base unit
                            continue;
                        }
                    }

                    // Without an OriginalBaseUnit property the MLFB stays unchanged and isn't
                    // counted, but its order properties are still updated.
                    if( ReplaceWithOriginalBaseUnit( baseUnit, graph ) )
                    {
                        iterator++;
                    }
                }
            }

            return iterator;
        }

        /// <summary>
        /// Find orphaned MultiSlot BaseUnits and replace them back.
        /// On beforehand it is assured that there will be
        /// no MultiSlot BaseUnit left when replacing incompatible BaseUnit with <see cref="ReplaceMultiSlotBaseUnitsForIncompatibleModules" />
        /// </summary>
        /// <param name="device">Current device</param>
        /// <param name="graph">Current graph</param>
        /// <returns> Amount of replaced MultiSlot BaseUnits </returns>
        public int ReplaceOrphanedMultiSlotBaseUnits( Device device, ISolutionGraph graph )
        {
            var iterator = 0;

            var baseUnits = GetBaseUnitList( device, graph );

            for( var index = 0; index < baseUnits.Count; index++ )
            {
                var baseUnit = baseUnits[index];
                if( IsLeftSideOfBaseUnit( baseUnit ) )
                {
                    // check that no more components are following otherwise it is a orphaned BaseUnit
                    if( index < baseUnits.Count - 1
                        && IsDummyBaseUnit( baseUnits[index + 1] ) )
                    {
                        // skip valid base unit
                        continue;
                    }

                    if( ReplaceWithOriginalBaseUnit( baseUnit, graph ) )
                    {
                        iterator++;
                    }
                }
            }

            return iterator;
        }

        /// <summary>
        /// Replaces all TwoSlotBaseUnits for incompatible modules
        /// with a comparable base unit that can be used with the module to make
        /// sure the right component can be attached to right component MLFB
        /// </summary>
        /// <param name="device">Current device</param>
        /// <param name="graph">Current graph</param>
        /// <returns>The amount of replace incompatible BaseUnits</returns>
        public int ReplaceMultiSlotBaseUnitsForIncompatibleModules( Device device, ISolutionGraph graph )
        {
            var possibleRightComponents = GetPossibleRightComponents().ToList();
            var iterator = 0;

            var baseUnits = GetBaseUnitList( device, graph );

            // The last entry is skipped because it has no right neighbour.
            for( var index = 0; index < baseUnits.Count - 1; index++ )
            {
                var currentBaseUnit = baseUnits[index];
                if( IsTwoSlotBaseUnit( currentBaseUnit ) )
                {
                    // find corresponding right component
                    var rightComponent = baseUnits[index + 1];

                    // some right components do not exist in article library
                    if( rightComponent != null
                        && !possibleRightComponents.Contains( rightComponent.Mlfb ) )
                    {
                        // Counted even when no original base unit exists and nothing actually
                        // changed.
                        ReplaceWithOriginalBaseUnit( currentBaseUnit!, graph );
                        iterator++;
                    }
                }
            }

            return iterator;
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Extracts a list of all BaseUnits
        /// that are connected to  module from a graph without crashing
        /// for empty slots
        /// </summary>
        /// <param name="device">Top level device</param>
        /// <param name="graph">Current graph</param>
        /// <returns>A list of all connected base units</returns>
        private List<Accessory?> GetBaseUnitList( Device device, ISolutionGraph graph )
        {
            // Empty slots are kept as null so the indices stay aligned with slot positions across
            // all racks, which SynchronizeMlfbList depends on.
            var baseUnits = new List<Accessory?>();
            var racks = device.GetArticlesUnplugged<Rack>( graph );
            foreach( var rack in racks )
            {
                var slots = rack.GetOrderedSlots( graph );
                foreach( var slot in slots )
                {
                    var module = slot.PluggedModule( graph );
                    if( module == null )
                    {
                        baseUnits.Add( null );
                        continue;
                    }

                    var baseUnit = ExtractBaseUnit( module, graph );
                    baseUnits.Add( baseUnit );
                }
            }

            return baseUnits;
        }

        /// <summary>
        /// Extract the used backplane bus components as a list.
        /// </summary>
        /// <param name="device">Top level device</param>
        /// <param name="graph">Current graph</param>
        /// <returns>The "used base units" list.</returns>
        private List<string> ExtractBaseUnits( Device device,
                                               ISolutionGraph graph )
        {
            var baseUnitList = GetBaseUnitList( device, graph );

            // Empty slots and modules without a base unit both become an empty string.
            return baseUnitList.Select( a => a?.Mlfb ?? string.Empty ).ToList();
        }

        /// <summary>
        /// Extract the used backplane bus components as a list.
        /// </summary>
        /// <param name="device">Top level device</param>
        /// <param name="graph">Current graph</param>
        /// <returns>The "used base units" list.</returns>
        private List<string> ExtractUnoptimizedBaseUnits( Device device,
                                                          ISolutionGraph graph )
        {
            var baseUnitList = GetBaseUnitList( device, graph );

            var unoptimizedBaseUnits = new List<string>();
            foreach( var baseUnit in baseUnitList )
            {
                // Each optimized base unit is mapped back to its OriginalBaseUnit so optimization
                // always starts from the plain layout.
                var originalBaseUnit = GetOriginalBaseUnit( baseUnit );
                if( originalBaseUnit != null )
                {
                    unoptimizedBaseUnits.Add( originalBaseUnit );
                }
                else
                {
                    unoptimizedBaseUnits.Add( baseUnit?.Mlfb ?? string.Empty );
                }
            }

            return unoptimizedBaseUnits;
        }

        private int CandidatePriority( string candidateMlfb )
        {
            // candidates with infeed have an extra 100 points so that they take precedence over candidates
            // with equal slot width but no infeed
            return ( HasInfeed( candidateMlfb ) ? 100 : 0 ) + GetSlotWidth( candidateMlfb );
        }

        /// <summary>
        /// Extracts the relevant BaseUnit from a module.<br/>
        /// The <see cref="ArticleExtensions.GetAccessories"/>  method also returns covers
        /// and other unimportant accessories,
        /// which need to be filtered.
        /// </summary>
        /// <param name="module">Module.</param>
        /// <param name="graph">Current graph</param>
        /// <returns>The BaseUnit connected to the module if there is one.</returns>
        private Accessory? ExtractBaseUnit( Module? module, ISolutionGraph graph )
        {
            if( module == null )
            {
                return null;
            }

            // Only the first accessory in the BaseUnit group is used.
            return module.GetAccessories( graph ).FirstOrDefault( IsBaseUnit );
        }

        private IEnumerable<int> FindComponent( IReadOnlyList<string> baseUnitList, string component )
        {
            for( int i = 0; i < baseUnitList.Count; i++ )
            {
                if( baseUnitList[i] == component )
                {
                    yield return i;
                }
            }
        }

        /// <summary>
        /// Retrieves all MLFBs of all base units that <b>can</b>
        /// be used as right components modules.
        /// This includes single-slot and, in the case of
        /// the dummy base unit, single-slot and two-slot base units.
        /// </summary>
        /// <returns>A list of all base unit MLFBS that are potential right components.</returns>
        private IEnumerable<string> GetPossibleRightComponents()
        {
            var twoSlotBaseUnits = GetTwoSlotBaseUnits().ToList();
            var potentialRightComponents = twoSlotBaseUnits.Select( RightComponent );

            // Distinct drops duplicates, since a two-slot MLFB can also be another candidate's
            // right component.
            return twoSlotBaseUnits.Concat( potentialRightComponents ).Distinct();
        }

        /// <summary>
        /// Retrieves all MLFBs of all base units that occupy <b>two slots</b>
        /// but may be used as <b>right side base units</b>.
        /// This excludes the dummy base unit.
        /// </summary>
        /// <returns>A list of all base unit MLFBS that are real two slot base units.</returns>
        private IEnumerable<string> GetRealTwoSlotBaseUnits()
        {
            return _productService.GetArticleGroupMembers(
                                                          "ET200_SP",
                                                          EditionsFilterMode.None,
                                                          "TwoSlotBaseUnit" );
        }

        /// <summary>
        /// Retrieves the slot width for a given base unit.
        /// </summary>
        /// <param name="baseUnit">MLFB number of the base unit.</param>
        /// <returns>The amount of slot the base unit occupies.</returns>
        private int GetSlotWidth( string baseUnit )
        {
            return _productService.GetArticlePropertyValue(
                                                           baseUnit,
                                                           "BaseUnitSlotWidth" )
                                  .AsInt();
        }

        /// <summary>
        /// Retrieves all MLFBs of all base units that occupy <b>two slots</b>
        /// but may be used as <b>right side base units</b>.
        /// This includes the dummy base unit.
        /// </summary>
        /// <returns>A list of all base unit MLFBS that occupy two slots.</returns>
        private IEnumerable<string> GetTwoSlotBaseUnits()
        {
            var dummyList = Collections.EnumerableExtensions.Yield( "TST_0000027-ET-200-SP" );
            return GetRealTwoSlotBaseUnits().Concat( dummyList );
        }

        /// <summary>
        /// Determines if the base unit has an infeed.
        /// </summary>
        /// <param name="baseUnit">MLFB number of the base unit.</param>
        /// <returns>If the base unit has an infeed.</returns>
        private bool HasInfeed( string baseUnit )
        {
            return _productService.GetArticlePropertyValue(
                                                           baseUnit,
                                                           "Einspeisung" )
                                  .AsString() == "Mit";
        }

        /// <summary>
        /// Checks if an <see cref="Accessory"/> is a base unit.
        /// </summary>
        /// <param name="accessory"></param>
        /// <returns>If the accessory is a base unit, <c>false</c> otherwise.</returns>
        private bool IsBaseUnit( Accessory accessory )
        {
            return _productService.IsMemberOfArticleGroup( accessory.Mlfb, "BaseUnit" );
        }

        /// <summary>
        /// Checks if an <see cref="Accessory"/> is the dummy base unit
        /// used as right side of a two slot base unit.
        /// </summary>
        /// <param name="accessory">The accessory to check.</param>
        /// <returns>True, if the accessory is the dummy base unit</returns>
        private bool IsDummyBaseUnit( [NotNullWhen( true )] Accessory? accessory )
        {
            return accessory?.Mlfb == "TST_0000027-ET-200-SP";
        }

        /// <summary>
        /// Checks if an <see cref="Accessory"/> is a valid left side base unit candidate,
        /// which is a member of the TwoSlotBaseUnit article group.
        /// This excludes the dummy base unit.
        /// </summary>
        /// <param name="accessory">The accessory to check.</param>
        /// <returns>True, if the accessory is a left side base unit for multi-slot modules</returns>
        private bool IsLeftSideOfBaseUnit( [NotNullWhen( true )] Accessory? accessory )
        {
            return GetRealTwoSlotBaseUnits().Contains( accessory?.Mlfb );
        }

        /// <summary>
        /// Checks if an <see cref="Accessory"/> is a pseudo article.
        /// </summary>
        /// <param name="baseUnit">The accessory to check.</param>
        /// <returns><c>true</c> if the accessory is a pseudo article, <c>false</c> otherwise.</returns>
        private bool IsPseudoArticle( Accessory baseUnit )
        {
            return _productService.IsMemberOfArticleGroup( baseUnit.Mlfb, "PseudoArticle" );
        }

        /// <summary>
        /// Checks if a candidate can be inserted
        /// based on slot width and compatibility.
        /// </summary>
        /// <param name="slotWidth">Slot width of the candidate.</param>
        /// <param name="componentIndex">Index of at which the candidate should be inserted.</param>
        /// <param name="mlfbList">List of components where the candidate is supposed to be inserted.</param>
        /// <param name="component">MLFB of the current component.</param>
        /// <returns><c>true</c> if candidate can be inserted, <br/><c>false</c> otherwise.</returns>
        private static bool IsReplacementPossible( int slotWidth, int componentIndex, List<string> mlfbList, string component )
        {
            // skip first, since we already found it
            for( int remainingIndex = 1; remainingIndex < slotWidth; remainingIndex++ )
            {
                var currentIndex = componentIndex + remainingIndex;

                // out of range or compoment is incompatible
                if( currentIndex >= mlfbList.Count || mlfbList[currentIndex] != component )
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsTwoSlotBaseUnit( Accessory? accessory )
        {
            return GetTwoSlotBaseUnits().Contains( accessory?.Mlfb );
        }

        private string? LeftComponent( string candidate )
        {
            return _productService.GetArticlePropertyValue( candidate, "LeftComponentMlfb" )
                                  .AsString();
        }

        private IEnumerable<string> OptimizeBaseUnitList( IEnumerable<string> mlfbs )
        {
            var replacedComponents = mlfbs.ToList();
            // Candidates are applied in priority order to one shared list, so a higher-priority
            // candidate claims a position first and later candidates no longer match it.
            var replacementCandidates = GetRealTwoSlotBaseUnits();

            // sort to prioritize candiates with an infeed over others
            foreach( var candidate in replacementCandidates.OrderByDescending( CandidatePriority ) )
            {
                var candidateLeftComponent = LeftComponent( candidate );
                var candidateSlotWidth = GetSlotWidth( candidate );
                var candidateRightComponent = RightComponent( candidate );

                // repeatedly apply candidate to find finds all
                // components that can be replaced
                foreach( var currentComponentIndex in FindComponent( replacedComponents, candidateLeftComponent! ) )
                {
                    if( IsReplacementPossible( candidateSlotWidth, currentComponentIndex, replacedComponents, candidateRightComponent! ) )
                    {
                        // The candidate's actual right component is used only to check the match;
                        // the slots it covers are always written as the dummy.
                        ReplaceMultiSlotBaseUnit(
                                                 replacedComponents,
                                                 currentComponentIndex,
                                                 candidate,
                                                 candidateSlotWidth,
                                                 "TST_0000027-ET-200-SP" );
                    }
                }
            }

            return replacedComponents;
        }

        /// <summary>
        /// Removes dummy properties (i.e: pseudo article, isOrder, minimalOrderQuantity)
        /// from an accessory.
        /// </summary>
        /// <param name="graph">The solution graph the accessory is part of.</param>
        /// <param name="baseUnit">Base unit for which dummy properties are removed.</param>
        private void RemoveDummyProperties( ISolutionGraph graph, Accessory baseUnit )
        {
            var parentModule = graph.GetParent<Module>( baseUnit );
            // The base unit takes the order flag of its parent module.
            if( baseUnit.IsOrder != parentModule.IsOrder )
            {
                baseUnit.IsOrder = parentModule.IsOrder;
            }

            // A zero quantity left from a dummy is raised to 1 so a real article is ordered again.
            if( baseUnit.ProposedOrderQuantity == 0 )
            {
                baseUnit.ProposedOrderQuantity = 1;
            }
        }

        private static void ReplaceMultiSlotBaseUnit( List<string> mlfbList, int componentIndex, string leftComponent, int slotWidth, string rightComponent )
        {
            // set left compooment
            mlfbList[componentIndex] = leftComponent;

            // set remaining slots starting from second, since we already used the first.
            for( int remainingIndex = 1; remainingIndex < slotWidth; remainingIndex++ )
            {
                var currentIndex = componentIndex + remainingIndex;
                // The caller has already ensured currentIndex is in range through
                // IsReplacementPossible.
                mlfbList[currentIndex] = rightComponent;
            }
        }

        /// <summary>
        /// Replaces a dummyBaseUnit with the original BaseUnit under the module.
        /// </summary>
        /// <param name="baseUnit">Dummy base unit</param>
        /// <param name="graph">Current graph</param>
        /// <returns>True if the base unit was replaced</returns>
        private bool ReplaceWithOriginalBaseUnit( Accessory baseUnit, ISolutionGraph graph )
        {
            var wasReplaced = false;
            var originalBaseUnit = GetOriginalBaseUnit( baseUnit );
            if( originalBaseUnit != null )
            {
                baseUnit.Mlfb = originalBaseUnit;
                wasReplaced = true;
            }

            UpdateOrderProperties( graph, baseUnit );
            return wasReplaced;
        }

        /// <summary>
        /// Retrieves the MLFB of a base unit's right component for a given candidate.
        /// </summary>
        /// <param name="candidate">MLFB number of the base unit candidate.</param>
        /// <returns>MLFB number of its right component.</returns>
        private string? RightComponent( string candidate )
        {
            return _productService.GetArticlePropertyValue( candidate, "RightComponentsMlfb" )
                                  .AsString();
        }

        private string? GetOriginalBaseUnit( Accessory? baseUnit )
        {
            if( baseUnit == null )
            {
                return null;
            }

            // Both a missing value and a null value count as having no original base unit.
            ValueWithUnit originalBaseUnit = _productService.GetArticlePropertyValue( baseUnit.Mlfb, "OriginalBaseUnit" );
            if( originalBaseUnit == null || originalBaseUnit.IsNull )
            {
                return null;
            }

            return originalBaseUnit.AsString();
        }

        private int SynchronizeMlfbList( List<string> mlfbList, Device device, ISolutionGraph graph )
        {
            var replaceCount = 0;

            var baseUnits = GetBaseUnitList( device, graph );

            for( int index = 0; index < baseUnits.Count; index++ )
            {
                var baseUnit = baseUnits[index];
                // mlfbList has to come from a base unit list read in the same slot order; indices
                // are matched one to one.
                var newMlfb = mlfbList[index];
                // Empty slots are skipped even if the optimized list holds an MLFB there.
                if( baseUnit != null && baseUnit.Mlfb != newMlfb )
                {
                    baseUnit.Mlfb = newMlfb;
                    UpdateOrderProperties( graph, baseUnit );
                    replaceCount++;
                }
            }

            return replaceCount;
        }

        /// <summary>
        /// Either setting or removing dummy properties of a base unit.
        /// </summary>
        /// <param name="graph">The solution graph the accessory is part of.</param>
        /// <param name="baseUnit">The accessory for which the dummy properties are updated.</param>
        private void UpdateOrderProperties( ISolutionGraph graph, Accessory baseUnit )
        {
            // Pseudo articles such as the dummy get dummy properties; real articles get the
            // parent's order flag and at least quantity 1.
            if( IsPseudoArticle( baseUnit ) )
            {
                RuleHelper.SetDummyProperties( baseUnit );
            }
            else
            {
                RemoveDummyProperties( graph, baseUnit );
            }
        }

        #endregion

        #region private members

        private readonly IProductService _productService;

        #endregion
    }
}
