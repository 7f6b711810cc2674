using Cyravex.Logging;
using Cyravex.SelectionTool.Program.Navigation.Persistence;

using Microsoft.Practices.Prism.Modularity;
