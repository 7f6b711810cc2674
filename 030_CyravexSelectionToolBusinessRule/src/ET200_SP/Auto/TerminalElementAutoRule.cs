/*
 * For ET200_SP devices, adds or removes the terminal element accessory on modules depending on the
 * device's "TerminalElement" property. When() combines the base check with a device iteration
 * filtered to that type. OnDeviceSelected chooses add or remove. If anything changed, it replaces
 * the device sub graph so user interfaces refresh. It then records a constraint for the device
 * graph, and Then() inserts a passed fact for this rule.
 */
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public class TerminalElementAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Executes auto rule for each device exactly once.
        /// </summary>
        protected override void OnDeviceSelected( ISolutionGraph deviceGraph )
        {
            var device = GetDevice( deviceGraph );
            if( device == null )
            {
                throw new System.ArgumentException( "missing device" );
            }

            var details = device.GetArticlesAllWithOrderOnly<Module>( SolutionGraph );

            var hasChanged = false;
            // The property is compared as a string with bool.TrueString, so a missing property or
            // any other value takes the removal branch, which clears elements this rule created
            // earlier.
            if( device.GetProperty( "TerminalElement" )?.ToString() == bool.TrueString )
            {
                hasChanged = AddTerminalElements( deviceGraph, details );
            }
            else
            {
                hasChanged = RemoveTerminalElements( deviceGraph, details );
            }

            if( hasChanged )
            {
                // Replace is required to update the user interfaces
                RuleHelper.ReplaceDeviceSubGraph( deviceGraph, device, this, SolutionGraph, FactLocator );
            }

            WhenResults.Add( new RuleConstraint
            {
                Object = deviceGraph,
                Rule = this
            } );
        }
        private bool AddTerminalElements( ISolutionGraph deviceGraph, System.Collections.Generic.IEnumerable<Module> modules )
        {
            var bla = false;
            foreach( var module in modules )
            {
                var accessories = module.GetAccessories( deviceGraph ).ToList();

                // A module gets an element only if it carries a base unit accessory and has no
                // element marked as created by this rule, so repeated runs add no duplicates; an
                // element of the same MLFB without the marker does not block adding.
                if( !accessories.Any( accessory => accessory.Mlfb == "6ES7193-6SC20-1AM0" && ((accessory["CreatedByAutoRule"] as string) == bool.TrueString) ) &&
                    accessories.Any( accessory => ProductService.IsMemberOfArticleGroup( accessory.Mlfb, "BaseUnit" ) ) )
                {
                    // Servo drive modules always qualify; other modules qualify only when they
                    // belong to none of the digital module groups.
                    if( IsServoDrive( module.Mlfb ) || !IsDigitalModule( module.Mlfb ) )
                    {
                        var accessory = SolutionFactory.CreateAccessory( "6ES7193-6SC20-1AM0" );
                        // The marker lets RemoveTerminalElements take away only elements this rule
                        // added and leave other accessories of the same MLFB.
                        accessory.AddProperty( "CreatedByAutoRule", bool.TrueString );
                        module.Add( accessory, SolutionGraph );
                        bla = true;
                    }
                }
            }

            return bla;
        }

        private bool IsDigitalModule( string mlfb )
        {
            return ArticleGroup.DigitalModules.Any( item => ProductService.IsMemberOfArticleGroup( mlfb, item ) );
        }

        private bool IsServoDrive( string mlfb )
        {
            return ProductService.IsMemberOfArticleGroup( mlfb, "TechnologyModuleServoDrive" );
        }

        private bool RemoveTerminalElements( ISolutionGraph deviceGraph, System.Collections.Generic.IEnumerable<Module> modules )
        {
            var hasChanged = false;

            foreach( var module in modules )
            {
                // ToList takes a snapshot before removing, so the graph is not changed while the
                // query over it is still being read.
                var accessories = deviceGraph.GetAccessories( module ).Where( accessory => "6ES7193-6SC20-1AM0" == accessory.Mlfb && ((accessory["CreatedByAutoRule"] as string) == bool.TrueString) ).ToList();
                foreach( var accessory in accessories )
                {
                    SolutionGraph.Remove( accessory );
                    hasChanged = true;
                }
            }

            return hasChanged;
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert( new RulePassedFact<TerminalElementAutoRule>(), this );
        }

        public override bool When()
        {
            // The rule fires only when the base conditions hold and the device iteration filtered
            // to type id "ET200_SP" succeeds.
            return base.When() && IterateDevices( d => d.DeviceTypeId == "ET200_SP" );
        }
    }
}
