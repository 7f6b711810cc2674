/*
 * Turns one axis of the read-only project into an AxisTransformData record. The axis is looked up
 * by id, and its kind decides which group, DC link and multi-axis group ids are filled in.
 * Portfolio selection data is copied across, and an unknown id gives null.
 */
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Transformation;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public sealed class AxisTransformDataFactory : IAxisTransformDataFactory
    {
        private readonly IReadOnlyProject _project;

        public AxisTransformDataFactory(IReadOnlyProject project)
        {
            _project = project;
        }

        public AxisTransformData Create(string axisId)
        {
            var axis = _project.GetAxis(axisId);
            if (axis == null)
                return null;

            var kind = axis.GetAxisKind();

            string dcLinkId = null;
            string multiAxisGroupId = null;
            string groupId = null;

            // Gantry and main/sub axes use their parent as the group id and take their assigned DC
            // link id.
            if (kind.IsGantry || kind.IsMainSub)
            {
                groupId = axis.ParentId;
                dcLinkId = axis.GetAssignedDcLinkId();
            }

            if (kind.IsCoupledSingleOrMulti())
            {
                // Keeps a DC link id already set by the branch above; otherwise the parent id
                // serves as the DC link id.
                dcLinkId ??= axis.ParentId;
                // Stays null when no multi-axis has this DC link id as its child group.
                multiAxisGroupId = _project.GetMultiAxisByChildGroup(dcLinkId)?.Id;
            }

            return new AxisTransformData
            {
                Id = axis.Id,
                AxisKind = kind,
                Portfolio = axis.GetPortfolioSelectionData(),
                MultiAxisGroupId = multiAxisGroupId,
                DcLinkId = dcLinkId,
                GroupId = groupId
            };
        }
    }
}
