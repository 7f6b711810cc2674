namespace HydraForSizerApi
{
    /// <summary>
    /// Representa os resultados calculados pelo Hydra.
    /// </summary>
    public class ResultsHydra : IResultsHydra
    {
        /// <summary>
        /// Utilização Mecânica (Entrada)
        /// </summary>
        /// <value>The mechanical utilization.</value>
        public double? MechanicalUtilization { get; internal set; }

        /// <summary>
        /// Estado da Utilização Mecânica (Entrada)
        /// </summary>
        /// <value>The status.</value>
        public IResultsHydra.GearboxStatus StatusMechanicalUtilization { get; internal set; }

        /// <summary>
        /// Utilização Mecânica (Saída)
        /// </summary>
        /// <value>The mechanical utilization output shaft.</value>
        public double? MechanicalUtilizationOutputShaft { get; internal set; }

        /// <summary>
        /// Estado da Utilização Mecânica (Saída)
        /// </summary>
        /// <value>The status.</value>
        public IResultsHydra.GearboxStatus StatusMechanicalUtilizationOutputShaft { get; internal set; }

        /// <summary>
        /// Vida dos Rolamentos (Entrada)
        /// </summary>
        /// <value>The bearing lifetime.</value>
        public double? BearingLifetime { get; set; }

        /// <summary>
        /// Estado da Vida dos Rolamentos (Entrada)
        /// </summary>
        /// <value>The status.</value>
        public IResultsHydra.GearboxStatus StatusBearingLifetime { get; internal set; }

        /// <summary>
        /// Vida dos Rolamentos (Saída)
        /// </summary>
        /// <value>The bearing lifetime output shaft.</value>
        public double? BearingLifetimeOutputShaft { get; set; }

        /// <summary>
        /// Estado da Vida dos Rolamentos (Saída)
        /// </summary>
        /// <value>The status.</value>
        public IResultsHydra.GearboxStatus StatusBearingLifetimeOutputShaft { get; internal set; }

        /// <summary>
        /// Temperatura do Óleo
        /// </summary>
        /// <value>The oil temperature.</value>
        public double? OilTemperature { get; internal set; }

        /// <summary>
        /// Temperatura Limite do Óleo
        /// </summary>
        /// <value>The oil limit temperature.</value>
        public double? OilLimitTemperature { get; internal set; }

        /// <summary>
        /// Utilização Térmica
        /// </summary>
        /// <value>The thermal utilization.</value>
        public double? ThermalUtilization { get; set; }

        /// <summary>
        /// Estado da Utilização Térmica
        /// </summary>
        /// <value>The status.</value>
        public IResultsHydra.GearboxStatus StatusThermalUtilization { get; internal set; }
    }
}
