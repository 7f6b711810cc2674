using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Specific
{
    /// <summary>
    /// This class is used in <see cref="LoadGroupAlgorithm"/>. Hold a module with
    /// supply and the number of plugged in modules.
    /// </summary>
    public class LoadGroupModule
    {
        private readonly Module _moduleWithSupply;
        private readonly int _count;
        private IEnumerable<Module> _modules;
        /// <summary>
        /// Never set to true here; callers must mark the group full themselves.
        /// </summary>
        private bool _isFull;

        /// <summary>
        /// Constructor with <paramref name="moduleWithSupply"/> and <paramref name="count"/>.
        /// </summary>
        /// <param name="moduleWithSupply">The module with supply.</param>
        /// <param name="count">The number of plugged in modules.</param>
        public LoadGroupModule(Module moduleWithSupply, int count)
        {
            _moduleWithSupply = moduleWithSupply;
            _count = count;
            // Starts empty, so Modules is never null unless a caller assigns null.
            Modules = new List<Module>();
            _isFull = false;
        }
        
        /// <summary>
        /// Property for getting the number of plugged in modules. 
        /// </summary>
        public int Count => _count;

        /// <summary>
        /// An enumerable with the plugged in modules.
        /// </summary>
        public IEnumerable<Module> Modules
        {
            get => _modules;
            set => _modules = value;
        }

        /// <summary>
        /// Property for the moduleWithSupply.
        /// </summary>
        public Module ModuleWithSupply => _moduleWithSupply;

        /// <summary>
        /// Property for setting whether the loadgroup is full.
        /// </summary>
        public bool IsFull
        {
            get => _isFull;
            set => _isFull = value;
        }
    }
}
