// The configurator's model (missing from the first commit), written from its users: the options and components that
// edit it, the corrections that Engine runs on it, the calculators, and Persistence, which stores it as JSON.
using System;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator
{
    /// <summary>
    /// The whole plant: its delivery mode, its areas and the software that is ordered once for all areas.
    /// </summary>
    public class BraumatModel
    {
        public DeliveryMode DeliveryMode { get; set; }
        public List<AreaModel> Areas { get; set; } = new();
        public SoftwareModel SoftwareModel { get; set; } = new();
    }

    /// <summary>
    /// One plant area: its name, infrastructure, hardware and the software ordered for it alone.
    /// </summary>
    public class AreaModel
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public InfrastructureModel InfrastructureModel { get; set; } = new();
        public HardwareModel HardwareModel { get; set; } = new();
        public SoftwareModel SoftwareModel { get; set; } = new();
    }

    /// <summary>
    /// The planned servers, clients and controller units of an area.
    /// </summary>
    public class InfrastructureModel
    {
        public ServerKind ServerKind { get; set; }

        /// <summary>
        /// The client budget that the single-area and the multi-area clients share.
        /// </summary>
        public int MaxNumberOfClients { get; set; } = 32;

        public int NumberClientsSingleArea { get; set; }
        public int NumberClientsMultiArea { get; set; }
        public int NumberPcus { get; set; }
        public int NumberPowerPacksPlus12 { get; set; }
    }

    /// <summary>
    /// The chosen hardware of an area; all-in-one bundles count as servers and as controller units.
    /// </summary>
    public class HardwareModel
    {
        public HardwareMode HardwareMode { get; set; }

        /// <summary>
        /// True while the hardware mode is Yes, the default.
        /// </summary>
        public bool IsHardwareOptionVisible { get; set; } = true;

        public List<ArticleModel> Servers { get; set; } = new();
        public List<ArticleModel> Clients { get; set; } = new();
        public List<ArticleModel> Pcus { get; set; } = new();
        public List<ArticleModel> AllInOneBundles { get; set; } = new();
    }

    /// <summary>
    /// The optional software selected by order number.
    /// </summary>
    public class SoftwareModel
    {
        public List<string> SelectedOptionalMlfbs { get; set; } = new();
    }

    public class ArticleModel
    {
        public string Mlfb { get; set; }
        public int Count { get; set; }
        public List<AccessoryModel> Accessories { get; set; } = new();
    }

    public class AccessoryModel
    {
        public string Mlfb { get; set; }
        public int Count { get; set; }
    }
}
