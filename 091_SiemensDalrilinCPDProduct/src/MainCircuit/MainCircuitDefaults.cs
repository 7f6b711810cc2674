/*
 * Exposes the IEC and UL feeder, load and infeed defaults by reading each one from a single
 * wrapped main-circuit environment.
 */
using Cyravex.Plugin.Product.ElectricalSettings;

namespace Siemens.Dalrilin.CPD.Product.MainCircuit
{
    public class MainCircuitDefaults : IMainCircuitDefaults
    {
        private readonly IMainCircuitEnvironment3 m_TstMainCircuitEnvironment;

        public MainCircuitDefaults(IMainCircuitEnvironment3 tstMainCircuitEnvironment)
        {
            m_TstMainCircuitEnvironment = tstMainCircuitEnvironment;
        }

        /// <summary>
        /// These properties are expression-bodied, so each read goes to the wrapped environment
        /// again and nothing is cached. A value changed there shows up on the next read.
        /// </summary>
        public IFeederDefaultsIec FeederDefaultsIec => m_TstMainCircuitEnvironment.FeederDefaultsIec;
        public ILoadDefaultsIec LoadDefaultsIec => m_TstMainCircuitEnvironment.LoadDefaultsIec;
        public IInfeedDefaultsIec InfeedDefaultsIec => m_TstMainCircuitEnvironment.InfeedDefaultsIec;

        public IFeederDefaultsUl FeederDefaultsUl => m_TstMainCircuitEnvironment.FeederDefaultsUl;
        public ILoadDefaultsUl LoadDefaultsUl => m_TstMainCircuitEnvironment.LoadDefaultsUl;
        public IInfeedDefaultsUl InfeedDefaultsUl => m_TstMainCircuitEnvironment.InfeedDefaultsUl;
    }
}
