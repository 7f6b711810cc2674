/*
 * Holds the input for creating a load feeder or infeed group and, after creation, the groups that
 * were made. Callers pick the target group and navigation choice through a constructor, may set
 * Source and ElectricalLoadType, then pass the object to a creator and read OutputInfo once the
 * creator has called SetOutputInfo.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public class CreateLoadFeederGroupInfo
    {
        public CreateLoadFeederGroupInfo(IReadOnlyGroup groupToCreateIn)
        {
            GroupToCreateIn = groupToCreateIn;
            // With this constructor no navigation follows creation.
            NavigationTarget = NavigationTarget.None;
        }

        public CreateLoadFeederGroupInfo(IReadOnlyGroup groupToCreateIn, NavigationTarget navigationTarget)
        {
            GroupToCreateIn = groupToCreateIn;
            NavigationTarget = navigationTarget;
        }

        public string Source { get; set; }

        public CpdElectricalLoadType ElectricalLoadType { get; set; } = CpdElectricalLoadType.MotorDirectlySwitched;

        public IReadOnlyGroup GroupToCreateIn { get; }

        public NavigationTarget NavigationTarget { get; }

        /// <summary>
        /// Null until a creator calls SetOutputInfo; the creators read it back right after setting
        /// it.
        /// </summary>
        public Output OutputInfo { get; private set; }

        public void SetOutputInfo(IReadOnlyGroup infeedGroup, IReadOnlyGroup loadFeederGroup)
        {
            OutputInfo = new Output
            {
                InfeedGroup = infeedGroup,
                LoadFeederGroup = loadFeederGroup
            };
        }

        public class Output
        {
            public IReadOnlyGroup InfeedGroup { get; set; }

            public IReadOnlyGroup LoadFeederGroup { get; set; }
        }
    }
}
