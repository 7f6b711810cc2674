/*
 * Immutable record of a DC link's id, name and project path, compared by value.
 */
namespace Shared.Common.DomainModel.Commons.ControlElectronics
{
    public sealed record DCLinkInfoForCu
    {
        /// <summary>
        /// Unset properties stay null despite default!.
        /// </summary>
        public string Id { get; init; } = default!;
        public string Name { get; init; } = default!;
        public string ProjectPath { get; init; } = default!;
    }
}
