namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    /// <summary>
    /// Fp1 migration model for <see cref="Common.ICpdCalculationProperties.RatedDiversityFactor"/>
    /// </summary>
    public class Fp1RatedDiversityFactorMigrationModel
    {
        /// <summary>
        /// The rated diversity factor
        /// </summary>
        public double RatedDiversityFactor { get; set; }
    }
}
