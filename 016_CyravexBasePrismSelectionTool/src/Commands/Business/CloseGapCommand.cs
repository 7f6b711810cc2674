/*
 * Closes a run of empty slots in a rack by moving the modules above the selected Slot down to
 * lower positions. CanExecuteInternal requires Slot to be set and empty, with an occupied slot
 * somewhere at or after its position. ExecuteInternal measures the gap width around Slot and
 * shifts each module between the first and last occupied slots by that width. It then updates the
 * owning device's write time and returns that device as the only fact. Slot positions are used
 * directly as indices into the list from BusinessCommandHelper.GetSlots, so positions and list
 * indices must match.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	/// <summary>
	/// Implementation of <see cref="BusinessCommand"/> which closes the gap between modules.
	/// </summary>
	public class CloseGapCommand : BusinessCommand
	{
		private const string GapClose = "SGA.GapClose";

		/// <summary>
		/// The <see cref="Slot"/> to close the gap for <see cref="Module"/>.
		/// </summary>
		public Slot Slot { get; set; }

		protected override string CommandActionContext => "CloseGap";

		protected override void ActionAfterTransactionContextAction()
		{
		}

		protected override bool CanExecuteInternal( object parameter )
		{
			if ( null == Slot )
			{
				return false;
			}

			if ( Slot.GetArticlesAll( SolutionGraph ).Any() )
			{
				return false;
			}

			var slots = BusinessCommandHelper.GetSlots( SolutionGraph, Slot ).ToList();
			// Scans upward from the selected slot's position; the first occupied slot found means
			// there is something to shift down into the gap.
			for ( var index = Slot.SlotPositionInRack; index < slots.Count; index++ )
			{
				var slotWithArticles = slots[index].GetArticlesAll( SolutionGraph ).Any();
				if ( true == slotWithArticles )
				{
					return true;
				}
			}

			return false;
		}

		protected override bool CheckExecuteParameter( object parameter )
		{
			if ( null == Slot )
			{
				throw new CommandException( "Slot is null" );
			}

			var slots = BusinessCommandHelper.GetSlots( SolutionGraph, Slot ).ToList();
			// Execution proceeds only when an occupied slot exists at or after Slot and at least
			// one occupied slot exists in the whole rack.
			return null != GetFirstSlotWithArticle( Slot, slots ) && null != GetLastSlotWithArticle( slots );
		}

		protected override CommandResult ExecuteInternal( object parameter )
		{
			var slots = BusinessCommandHelper.GetSlots( SolutionGraph, Slot ).ToList();
			var firstShiftSlot = GetFirstSlotWithArticle( Slot, slots );
			var lastShiftSlot = GetLastSlotWithArticle( slots );
			var shiftSteps = GetShiftSteps( Slot, slots );

			MoveModuleToCloseGap( shiftSteps, firstShiftSlot, lastShiftSlot, slots );

			var rack = SolutionGraph.GetRack( Slot );
			// The device is the first node with an edge into the rack; its write time is updated
			// and it is the only fact returned.
			var device = SolutionGraph.GetNodesFromIncomingEdges<Device>( rack ).FirstOrDefault();
			BusinessCommandHelper.UpdateLastWriteTime( SolutionGraph, device );

			var transactionContext = new TransactionContext( GapClose, null, null );
			return new CommandResult
			{
				TransactionContext = transactionContext,
				Facts = new Device[] { device }
			};
		}

		private int GapCountLeftOfSlot( int startSlotPosition, IList<Slot> slots )
		{
			var gaps = 0;
			// Counts consecutive empty slots moving upward from startSlotPosition, the start slot
			// included, and stops at the first occupied one.
			for ( var i = startSlotPosition; i < slots.Count; i++ )
			{
				if ( slots[i].GetArticlesAll( SolutionGraph ).Any() )
				{
					break;
				}

				gaps++;
			}

			return gaps;
		}

		private int GapCountRightOfSlot( int startSlotPosition, IList<Slot> slots )
		{
			var gaps = 0;

			// Counts consecutive empty slots moving downward towards position 0, the start slot
			// included.
			for ( var i = startSlotPosition; i >= 0; i-- )
			{
				if ( slots[i].GetArticlesAll( SolutionGraph ).Any() )
				{
					break;
				}

				gaps++;
			}

			return gaps;
		}

		private Slot GetFirstSlotWithArticle( Slot startSlot, IList<Slot> slots )
		{
			for ( var i = startSlot.SlotPositionInRack; i < slots.Count; i++ )
			{
				if ( slots[i].GetArticlesAll( SolutionGraph ).Any() )
				{
					return slots[i];
				}
			}

			return null;
		}

		private Slot GetLastSlotWithArticle( IList<Slot> slots )
		{
			// The highest position of any occupied slot is used directly as an index into slots.
			var index = slots.Where( slot => slot.GetArticlesAll( SolutionGraph ).Any() )
				.Max( slot => slot.SlotPositionInRack );
			return slots[index];
		}

		private int GetShiftSteps( Slot startSlot, IEnumerable<Slot> slots )
		{
			var slotsWithOrder = slots.ToList();

			var moveSlotPosition = startSlot.SlotPositionInRack;
			var gapCountRight = GapCountRightOfSlot( moveSlotPosition, slotsWithOrder );
			var gapCountLeft = GapCountLeftOfSlot( moveSlotPosition, slotsWithOrder );

			// Both helpers count the start slot, hence the minus one. Example: slots 0, 1 and 4
			// are occupied and 2 and 3 are empty, with the start at 3. The downward count is 2
			// (slots 3 and 2) and the upward count is 1 (slot 3), so 1 - 1 + 2 = 2, the width of
			// the gap.
			return gapCountLeft - 1 + gapCountRight;
		}

		private void MoveModuleToCloseGap( int shiftSteps, Slot firstShiftSlot, Slot lastShiftSlot, IEnumerable<Slot> slots )
		{
			if ( shiftSteps == 0 )
			{
				return;
			}

			var mySlots = slots.OrderBy( slot => slot.SlotPositionInRack ).ToList();
			var shiftedSlots = new HashSet<Slot>();

			for ( var slotPosition = firstShiftSlot.SlotPositionInRack;
				slotPosition <= lastShiftSlot.SlotPositionInRack;
				slotPosition++ )
			{
				// Positions below the highest slot already recorded as a source or destination
				// belong to a module that has already moved, so they are skipped.
				var maxShiftedSlotPosition = shiftedSlots.OrderBy( s => s.SlotPositionInRack ).LastOrDefault();
				if ( null != maxShiftedSlotPosition && slotPosition < maxShiftedSlotPosition.SlotPositionInRack )
				{
					//do not shift articles if they has been already shift
					continue;
				}

				var module = SolutionGraph.GetModule( mySlots[slotPosition] );
				if ( null == module )
				{
					continue;
				}

				// The module's slots are read before UnPlug, because each of them is re-plugged
				// one by one below.
				var modulSlots = module.GetSlotsIncoming( SolutionGraph ).ToList();
				SolutionGraph.UnPlug( module );

				for ( var modulSlotPosition = 0; modulSlotPosition < modulSlots.Count; modulSlotPosition++ )
				{
					var sourceSlotPosition = modulSlotPosition + slotPosition;
					var sourceSlot = mySlots[sourceSlotPosition];

					// The destination steps back by shiftSteps, then keeps moving down past slots
					// with empty names, stopping at position 0 at the lowest.
					var destinationSlotPosition = sourceSlotPosition - shiftSteps;
					for ( ; destinationSlotPosition > 0 &&
					        string.IsNullOrEmpty( mySlots[destinationSlotPosition].Name ); destinationSlotPosition-- )
					{
					}

					var destinationSlot = mySlots[destinationSlotPosition];

					SolutionGraph.Plug( destinationSlot, module );

					shiftedSlots.Add( sourceSlot );
					shiftedSlots.Add( destinationSlot );

					//Move name
					if ( string.IsNullOrEmpty( sourceSlot.Name ) )
					{
						// When the source slot has no name, it takes the destination's name and
						// the destination's name is cleared.
						sourceSlot.Name = destinationSlot.Name;
						destinationSlot.Name = string.Empty;
					}
				}
			}
		}
	}
}
