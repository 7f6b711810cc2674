/*
 * Builds the display strings for an article overview page from a fuse device. The strings are the
 * Mlfb and count of the device's first article, and the same pair for the first article in the
 * fuse holder accessory container. The Show flags hide a module whose Mlfb was not found. The
 * expand flags are kept in session storage per device and default to expanded.
 */
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Common;
using Constants = Siemens.Dalrilin.CPD.Common.Constants;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    internal class FuseIecArticleOverviewViewModel : ConfigPageViewModel
    {
        private readonly IReadOnlyDevice m_FuseDevice;

        public bool ExpandMainModule
        {
            get => GetBooleanSessionKey(Constants.ExpandMainModule, true, m_FuseDevice);
            set => SetBooleanSessionKey(Constants.ExpandMainModule, value, m_FuseDevice);
        }

        public bool ExpandFuseAccessories
        {
            get => GetBooleanSessionKey(Constants.ExpandFuseAccessories, true, m_FuseDevice);
            set => SetBooleanSessionKey(Constants.ExpandFuseAccessories, value, m_FuseDevice);
        }

        public string FuseMlfb { get; set; }

        public string FuseCount { get; set; }

        public string FuseHolderMlfb { get; set; }

        public string FuseHolderCount { get; set; }

        public bool ShowFuseHolderModule => FuseHolderMlfb != null;
        public bool ShowFuseModule => FuseMlfb != null;

        public FuseIecArticleOverviewViewModel(IReadOnlyDevice fuseDevice, ICpdServiceContainer services)
            : base(services?.Backend.CultureProvider.GetCurrentCulture(), services?.Backend.SessionStorage)
        {
            m_FuseDevice = fuseDevice;
            // Setup runs only here, so later changes to the device are not reflected.
            Setup();
        }

        private void Setup()
        {
            FuseMlfb = m_FuseDevice?.GetArticles()?.FirstOrDefault()?.Mlfb;
            FuseCount = GetFuseCount(FuseMlfb);
            FuseHolderMlfb = m_FuseDevice?.GetArticleContainer(Constants.FuseHolderAccessoryContainerKey)?.GetArticles()?.FirstOrDefault()?.Mlfb;
            FuseHolderCount = GetFuseHolderCount(FuseHolderMlfb);
        }

        /// <summary>
        /// When the device, article or count is null, the interpolation yields an empty string
        /// rather than null. The search finds the first article whose Mlfb matches, which is the
        /// same article Setup took the Mlfb from.
        /// </summary>
        private string GetFuseCount(string mlfb) => $"{m_FuseDevice?.GetArticles()?.FirstOrDefault(x => x.Mlfb == mlfb)?.Count}";

        /// <summary>
        /// This follows the same rule as GetFuseCount, applied to the fuse holder accessory
        /// container.
        /// </summary>
        private string GetFuseHolderCount(string mlfb) => $"{m_FuseDevice?.GetArticleContainer(Constants.FuseHolderAccessoryContainerKey)?.GetArticles()?.FirstOrDefault(x => x.Mlfb == mlfb)?.Count}";
    }
}
