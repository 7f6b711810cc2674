// Missing class of this part, written from its callers (CpdDesktopPlugin.InitDisclaimerService, cable dimensioning, main switch, load and feeder dialogs, reports): the designer's disclaimer service.
using System;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;

namespace Siemens.Dalrilin.CPD.Product
{
    /// <summary>
    /// Gives the disclaimer's texts, shows the IEC and UL disclaimer once per project and session (the flags sit in the
    /// user settings), and asks for acceptance of a technical-preview or beta feature once per session.
    /// </summary>
    public class CpdDisclaimerService : IDisclaimerService
    {
        private const string HeadlineTextId = "Disclaimer_Headline";
        private const string TextIdIec = "Disclaimer_Text";
        private const string TextIdUl = "Disclaimer_Text_Ul";
        private const string TechPreviewTextId = "TechPreview";
        private const string BetaTextId = "Beta";

        private readonly IPluginPopupService m_PopupService;
        private readonly ICpdUserSettings m_UserSettings;
        private readonly ITextProvider m_TextProvider;
        private readonly IPersistentStorage m_SessionStorage;
        private readonly Func<object, object> m_CreateMessageView;

        public CpdDisclaimerService(IPluginPopupService popupService, ICpdUserSettings userSettings, ICpdFeatureService featureService,
            ITextProvider textProvider, IPersistentStorage sessionStorage, Func<object, object> createMessageView)
        {
            m_PopupService = popupService;
            m_UserSettings = userSettings;
            m_TextProvider = textProvider;
            m_SessionStorage = sessionStorage;
            m_CreateMessageView = createMessageView;
        }

        public bool WasDisclaimerShownIec => m_UserSettings.WasDisclaimerShownForProject || m_UserSettings.WasDisclaimerShownInSession;

        public bool WasDisclaimerShownUl => m_UserSettings.WasDisclaimerShownForProjectUl || m_UserSettings.WasDisclaimerShownInSessionUl;

        public string GetDisclaimerHeadline() => m_TextProvider.GetText(HeadlineTextId);

        /// <summary>
        /// Text ids, as the host translates them through the plug-in's GetText.
        /// </summary>
        public DisclaimerInfo GetDisclaimerInfo() => new(HeadlineTextId, TextIdIec, null, DisclaimerInfoType.Disclaimer, 0);

        public string GetDisclaimerTextIec() => m_TextProvider.GetText(TextIdIec);

        public string GetDisclaimerTextUl() => m_TextProvider.GetText(TextIdUl);

        /// <summary>
        /// Frequency-converter (SINAMICS) loads are the technical preview: their acceptance text is
        /// "DisclaimerTechnicalPreviewFrequencyConverter".
        /// </summary>
        public bool IsLoadTypeTechPreview(CpdElectricalLoadType loadType) => loadType == CpdElectricalLoadType.MotorSinamicsControlled;

        public bool PromptForBetaAcceptance(string betaFeatureKey, string betaFeatureText) => PromptForAcceptance(BetaTextId, betaFeatureKey, betaFeatureText);

        public bool PromptForTechnicalPreviewAcceptance(string previewFeatureKey, string technicalPreviewFeatureText) =>
            PromptForAcceptance(TechPreviewTextId, previewFeatureKey, technicalPreviewFeatureText);

        public void ShowDisclaimerForIec()
        {
            m_PopupService.AskUserForDisclaimerAcceptance(GetDisclaimerHeadline(), GetDisclaimerTextIec(), TextIdIec, AcceptanceLifetime.EveryTime);
            m_UserSettings.WasDisclaimerShownForProject = true;
            m_UserSettings.WasDisclaimerShownInSession = true;
        }

        public void ShowDisclaimerForUl()
        {
            m_PopupService.AskUserForDisclaimerAcceptance(GetDisclaimerHeadline(), GetDisclaimerTextUl(), TextIdUl, AcceptanceLifetime.EveryTime);
            m_UserSettings.WasDisclaimerShownForProjectUl = true;
            m_UserSettings.WasDisclaimerShownInSessionUl = true;
        }

        /// <summary>
        /// An acceptance holds for the session (kept in the session storage under the feature's key); a rejection asks
        /// again next time.
        /// </summary>
        private bool PromptForAcceptance(string titleTextId, string featureKey, string featureTextId)
        {
            if (m_SessionStorage.HasValue(featureKey) && m_SessionStorage.GetValue<bool>(featureKey))
            {
                return true;
            }

            var accepted = false;
            var message = new DisclaimerFeatureMessage(m_TextProvider.GetText(titleTextId), m_TextProvider.GetText(featureTextId));
            m_PopupService.ShowModal(new PopupDefinition
            {
                Content = m_CreateMessageView(message),
                TitleTextId = titleTextId,
                Buttons = PopupFooterButtons.Yes | PopupFooterButtons.No,
                DefaultButton = PopupFooterButton.No,
                YesCommand = new DelegateCommand(() => accepted = true),
            });

            if (accepted)
            {
                m_SessionStorage.SetValue(featureKey, true);
            }

            return accepted;
        }
    }

    /// <summary>
    /// The data context of a <see cref="DisclaimerFeatureMessageView" />.
    /// </summary>
    public record DisclaimerFeatureMessage(string Headline, string Text);
}
