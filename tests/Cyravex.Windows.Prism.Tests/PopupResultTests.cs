/*
 * Tests the popup flow: a BasePopupViewModel subclass closes itself with a state and a result, and
 * the PopupRequest wrapping it completes its Task with them. A close requested through the request
 * goes through the view model, and only the first close counts. PopupManager tracks modal requests
 * until they close and asks the topmost one to close. AsyncCommand refuses a second run while one
 * is pending.
 */
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Xunit;

namespace Cyravex.Windows.Prism.Tests
{
    public class PopupResultTests
    {
        /// <summary>
        /// OK is enabled only once Choice is set; executing it closes with state Ok and the choice
        /// as the result.
        /// </summary>
        private sealed class ChooserViewModel : BasePopupViewModel
        {
            public string Choice { get; set; }

            protected override bool OnOkCommandCanExecute() => Choice != null;

            protected override void OnOkCommandExecute() => ClosePopup(PopupCloseStates.Ok, Choice);
        }

        [Fact]
        public async Task OkCommand_ClosesPopupWithStateAndResult()
        {
            var viewModel = new ChooserViewModel();
            var request = new PopupRequest(new object(), viewModel, isModal: true);
            PopupCloseStates? heard = null;
            viewModel.PopupClosed += (state, args) => heard = state;

            // Choice is still null, so OK cannot run yet.
            Assert.False(viewModel.OkCommand.CanExecute());
            viewModel.Choice = "6ES7 151";
            await viewModel.OkCommand.Execute();

            // The request's Task completes with the values the view model closed with; ResultInfos
            // holds the choice.
            var result = await request.Task;
            Assert.Equal(PopupCloseStates.Ok, result.ResultState);
            Assert.Equal("6ES7 151", result.ResultInfos);
            Assert.Equal(PopupCloseStates.Ok, heard);
        }

        [Fact]
        public async Task CloseFromOutside_GoesThroughViewModel_AndOnlyFirstCloseCounts()
        {
            var viewModel = new ChooserViewModel();
            var request = new PopupRequest(new object(), viewModel, isModal: false);
            var closedCount = 0;
            viewModel.Closed += (sender, state, args) => closedCount++;

            // The close starts at the request; the cancel that follows hits a view model that is
            // already closed, so the count stays 1 and the state stays Close.
            request.Close(PopupCloseStates.Close, null);
            await viewModel.CancelCommand.Execute();

            Assert.Equal(1, closedCount);
            Assert.Equal(PopupCloseStates.Close, (await request.Task).ResultState);
        }

        [Fact]
        public void Manager_TracksModalPopupsUntilClosed_AndAsksTopmostToClose()
        {
            var manager = new PopupManager();
            var first = new PopupRequest(new object(), new ChooserViewModel(), isModal: true);
            var second = new PopupRequest(new object(), new ChooserViewModel(), isModal: true);
            manager.Add(first);
            manager.Add(second);
            PopupRequest asked = null;
            manager.ModalPopupClosing += r => asked = r;

            // Both popups are modal, and the second was added last, so it is the one asked to
            // close.
            manager.RaiseModalPopupClosing();
            Assert.Same(second, asked);

            // Closing both requests removes them from the manager's modal tracking.
            second.Close(PopupCloseStates.Cancel, null);
            first.Close(PopupCloseStates.Cancel, null);
            Assert.False(manager.HasActiveModalPopups());
        }

        [Fact]
        public async Task AsyncCommand_CannotRunTwiceAtOnce()
        {
            var gate = new TaskCompletionSource();
            var runs = 0;
            // The gate keeps the first run pending until the test releases it.
            var command = new AsyncCommand(async () => { runs++; await gate.Task; });

            // This call is not awaited, so the first run stays inside the command while the checks
            // below run.
            var running = command.ExecuteAsync();
            Assert.False(command.CanExecute(null));
            // The second call returns without running the delegate; the run count still ends at 1.
            await command.ExecuteAsync();
            gate.SetResult();
            await running;

            Assert.Equal(1, runs);
            // After the first run completes, the command can run again.
            Assert.True(command.CanExecute(null));
        }
    }
}
