/*
 * Records, for one device selection result, whether each selected device has the requested
 * connection type. The constructor stores the result and runs Init once, so later changes to the
 * result are not reflected. Each flag starts true when its device is absent, so a missing device
 * never fails the check. A present device copies its main-side flag, except an electronic overload
 * relay transformer, which uses its control-side flag. With a null result Init sets nothing, so
 * every flag keeps its default false and both summary properties return false.
 */
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Common;

internal class ConnectionTypeChecker
{
    private bool m_LimiterHasRequestedConnType;
    private bool m_BreakerHasRequestedConnType;
    private bool m_ContactorHasRequestedConnType;
    private bool m_WyeContactorHasRequestedConnType;
    private bool m_OverloadHasRequestedConnType;
    private readonly IDeviceSelectorResult m_Result;

    /// <summary>
    /// True only when all five devices match, including the limiter and the overload relay.
    /// </summary>
    public bool AllDevicesHaveSameConnectionType => m_LimiterHasRequestedConnType && m_BreakerHasRequestedConnType && m_ContactorHasRequestedConnType && m_WyeContactorHasRequestedConnType && m_OverloadHasRequestedConnType;
    /// <summary>
    /// Limiter and overload relay are ignored here; only the short circuit breaker, contactor and
    /// wye contactor must match.
    /// </summary>
    public bool AllBreakersAndContactorsHaveSameConnectionType => m_BreakerHasRequestedConnType && m_ContactorHasRequestedConnType && m_WyeContactorHasRequestedConnType;

    public ConnectionTypeChecker(IDeviceSelectorResult result)
    {
        m_Result = result;
        Init();
    }

    private void Init()
    {
        // A null result skips all initializers, leaving every flag false rather than true.
        if (m_Result != null)
        {
            InitLimiter();
            InitBreaker();
            InitContactor();
            InitWyeContactor();
            InitOverloadProtection();
        }
    }

    private void InitOverloadProtection()
    {
        m_OverloadHasRequestedConnType = true;
        if (m_Result.OverloadProtectionMlfb != null)
        {
            // A transformer-type electronic relay is judged on its control connection; any other
            // relay is judged on its main connection.
            if (OverloadRelayProvider.IsElectronicOverloadRelayTransformer(m_Result.OverloadProtectionMlfb.ArticleMlfb))
            {
                m_OverloadHasRequestedConnType = m_Result.OverloadProtectionMlfb.HasRequestedConnectionTypeControl;
            }
            else
            {
                m_OverloadHasRequestedConnType = m_Result.OverloadProtectionMlfb.HasRequestedConnectionTypeMain;
            }
        }
    }

    private void InitWyeContactor()
    {
        m_WyeContactorHasRequestedConnType = true;
        if (m_Result.SwitchingWyeMlfb != null)
        {
            m_WyeContactorHasRequestedConnType = m_Result.SwitchingWyeMlfb.HasRequestedConnectionTypeMain;
        }
    }

    private void InitContactor()
    {
        m_ContactorHasRequestedConnType = true;
        if (m_Result.SwitchingMlfb != null)
        {
            m_ContactorHasRequestedConnType = m_Result.SwitchingMlfb.HasRequestedConnectionTypeMain;
        }
    }

    private void InitBreaker()
    {
        m_BreakerHasRequestedConnType = true;
        if (m_Result.ShortCircuitProtectionMlfb != null)
        {
            m_BreakerHasRequestedConnType = m_Result.ShortCircuitProtectionMlfb.HasRequestedConnectionTypeMain;
        }
    }

    private void InitLimiter()
    {
        m_LimiterHasRequestedConnType = true;
        if (m_Result.ShortCircuitLimiterMlfb != null)
        {
            m_LimiterHasRequestedConnType = m_Result.ShortCircuitLimiterMlfb.HasRequestedConnectionTypeMain;
        }
    }
}
