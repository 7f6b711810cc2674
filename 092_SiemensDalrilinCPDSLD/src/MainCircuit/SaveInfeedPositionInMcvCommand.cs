/*
 * Stores an infeed view model's canvas position as a "left,top" text property of a group.
 * CanExecute allows the command only when the formatted position differs from the value already
 * stored on the infeed's group. Execute writes the position and the infeed group's id through a
 * writer that the graph gives for the group passed to the constructor.
 */
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.MainCircuit;

/// <summary>
/// Saves the infeed position as string in a MCV
/// </summary>
internal class SaveInfeedPositionInMcvCommand : IPluginCommandAbstraction
{
    /// <summary>
    /// The group Execute writes to; CanExecute and the old-value lookup read the infeed's own group
    /// instead.
    /// </summary>
    private readonly IReadOnlyGroup m_Group;

        /// <summary>
        /// Gets the transaction text identifier.
        /// </summary>
        public string TransactionTextId { get; } = "InfeedPostitionChanged";

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveInfeedPositionInMcvCommand" /> class.
        /// </summary>
    /// <param name="group">The LoadFeeder group.</param>
    public SaveInfeedPositionInMcvCommand(IReadOnlyGroup group)
	{
        m_Group = group;
    }

		public bool CanExecute(IReadOnlyGraph accessor, object parameter)
		{
            if (parameter is InfeedBaseViewModel infeedVm)
            {
                var newPosition = GetPositionString(infeedVm);

                // Get old position
                var oldPositionInEngineeringTool = infeedVm.InfeedBase.Group.GetProperty(SldConstants.InfeedPostionInMcv);

                // A missing stored property also differs from the new string, so the command is
                // allowed.
                if (newPosition != oldPositionInEngineeringTool)
                {
                    return true;
                }
            }

            return false;
		}

        public void Execute(IGraph accessor, object parameter)
        {
            if (parameter is InfeedBaseViewModel infeedVm && accessor != null)
            {
                // If the graph gives no writer for the group, nothing is saved.
                var myGroup = accessor.GetWriter(m_Group);
                if (myGroup != null)
                {
                    var position = GetPositionString(infeedVm);
                    var oldPosition = infeedVm.InfeedBase.Group.GetProperty(SldConstants.InfeedPostionInMcv);
                    myGroup.SetProperty(SldConstants.InfeedPostionInMcv, position);
                    myGroup.SetProperty(SldConstants.InfeedGroupId, infeedVm.InfeedBase.Group.Id);
                    CPDLogger.Debug($"Saved infeed position {position} (old: {oldPosition})");
                }
            }
        }

        private static string GetPositionString(InfeedBaseViewModel infeedVm)
        {
            // Invariant culture fixes the decimal point, so Left 12.5 and Top 40 give "12.5,40" in
            // every culture and the comma stays an unambiguous separator.
            return $"{infeedVm.Left.ToString(CultureInfo.InvariantCulture)}," +
                   $"{infeedVm.Top.ToString(CultureInfo.InvariantCulture)}";
        }
}
