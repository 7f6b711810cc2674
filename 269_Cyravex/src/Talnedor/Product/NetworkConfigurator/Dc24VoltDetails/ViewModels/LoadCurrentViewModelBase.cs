/*
 * Base class for editable load current view models. Value has no backing field: it is read and
 * written through GetLoadCurrent and SetLoadCurrent, which subclasses implement against the graph
 * and article given at construction. MaxValue is a separate notifying string.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    internal abstract class LoadCurrentViewModelBase : ViewModelBase
    {
        private string _maxValue;

        protected LoadCurrentViewModelBase(
            IDc24VoltCalculationService calculationService,
            ISolutionGraph graph,
            Article article)
        {
            CalculationService = calculationService;
            Graph = graph;
            Article = article;
        }

        protected Article Article { get; }
        protected IDc24VoltCalculationService CalculationService { get; }
        protected ISolutionGraph Graph { get; }

        public string MaxValue
        {
            get { return _maxValue; }
            set
            {
                if (_maxValue == value) return;
                _maxValue = value;
                RaisePropertyChanged(nameof(MaxValue));
            }
        }

        /// <summary>
        /// Each read recalculates through GetLoadCurrent. The setter compares against a fresh read,
        /// so setting an unchanged value calls neither SetLoadCurrent nor the change event.
        /// </summary>
        public double Value
        {
            get { return GetLoadCurrent(Graph, Article); }
            set
            {
                if (value.Equals(Value)) return;
                SetLoadCurrent(value, Graph, Article);
                RaisePropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Enabled by default; subclasses override this to lock editing.
        /// </summary>
        public virtual bool IsEnabled => true;

        protected abstract void SetLoadCurrent(double value, ISolutionGraph graph, Article article);

        protected abstract double GetLoadCurrent(ISolutionGraph graph, Article article);
    }
}
