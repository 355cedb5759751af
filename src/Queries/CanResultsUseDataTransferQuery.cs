using System;
using System.Collections.Generic;
using System.Linq;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataModel.ProjectSystem.Queries;
using Ansys.ProjectSchematic;
using Ansys.ProjectSchematic.Queries;

namespace ACP.Queries
{
    /// <summary>
    /// Query that decides which offered data types the results of a linked system may take over;
    /// explicit analyses take none, every other analysis takes all of them.
    /// </summary>
    [Query("CanResultsUseDataTransferQuery")]
    public class CanResultsUseDataTransferQuery : IQuery
    {
        /// <summary>
        /// The cource component reference.
        /// </summary>
        [Parameter]
        public DataReference SourceComponentTemplate;
        /// <summary>
        /// The target component reference.
        /// </summary>
        [Parameter]
        public DataReference TargetComponentTemplate;
        /// <summary>
        /// The name of the transfer type.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string TransferName;
        /// <summary>
        /// A list of the source system properties.
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;
        /// <summary>
        /// A list of the target system properties.
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;
        /// <summary>
        /// The transfer data types
        /// </summary>
        [Parameter]
        public IEnumerable<string> TransferDataTypes;
        /// <summary>
        /// True if the transfer is allowed otherwise false.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        public void Execute(IQueryContext context)
        {
            // The match is a substring test on any value stored under the key, so any analysis
            // type containing "Explicit" counts. A source without an AnalysisType entry never
            // takes this branch and is given every offered type.
            if (SourceSystemProperties.ContainsKey("AnalysisType") && SourceSystemProperties["AnalysisType"].Contains("Explicit"))
            {
                // An empty list, not an unset output, tells the caller that no type may be
                // transferred.
                CanUseDataTypes.SetIfNotNull(new List<string>());
                return;
            }

            // Copies the offered types into a new list so that the result does not share the
            // caller's enumerable. A null TransferDataTypes would throw here.
            CanUseDataTypes.SetIfNotNull(new List<string>(TransferDataTypes));
        }

        /// <summary>
        /// Checks if source and target systems share the same underlying ACP Post Model
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="acpPostModelContainer">The current ACP Post Model</param>
        /// <param name="sharedComponentTemplateNames">Names of all components sharing this model</param>
        private static Boolean SharesModel(IQueryContext context, DataContainerReference acpPostModelContainer, IEnumerable<String> sharedComponentTemplateNames)
        {

            // With no names to compare against, the model is never treated as shared.
            if (sharedComponentTemplateNames == null)
                return false;

            var componentBlueprint = GetMasterComponentForContainerQuery.InvokeAndWait(context, acpPostModelContainer);
            var blueprintCompTemplate = DataModelHelper.GetProperty<DataReference>(context, componentBlueprint, "Template");

            // Matches on the template name only, so two different templates with the same name
            // both count as sharing.
            return sharedComponentTemplateNames.Contains(blueprintCompTemplate.Name);
        }

        /// <summary>
        /// Gets the system from system properties.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="systemProperties">The system properties.</param>
        private static DataReference GetSystemFromSystemProperties(IQueryContext context,
            SystemPropertyDictionary systemProperties)
        {
            DataReference systemReference = null;
            // The system name is stored under a key with the "VOLATILE:" prefix. Only the first
            // value is used when several are present.
            string uidKey = "VOLATILE:" + "SystemName";
            
            systemProperties.TryGetValue(uidKey, out var systemName);
            if (systemName != null && systemName.Count > 0)
            {
                try
                {
                    // Any failure of the lookup gives null, so callers must handle a null system
                    // rather than an exception.
                    systemReference = GetSystemQuery.InvokeAndWait(context, systemName[0]);
                }
                catch (Exception)
                {
                    systemReference = null;
                }
            }
            return systemReference;
        }

        /// <summary>
        /// Determines whether [can use enhanced model in system] [the specified system properties].
        /// </summary>
        /// <param name="systemProperties">The system properties.</param>
        private static bool CanUseEnhancedModelInSystem(SystemPropertyDictionary systemProperties)
        {
            // The invoked query writes its answer into this output through the argument
            // dictionary; it is read only after the wait returns.
            Output<bool> canUse = new Output<bool>();

            ArgumentDictionary arguments = new ArgumentDictionary
            {
                {"SystemProperties", systemProperties},
                {"CanUse", canUse}
            };

            try
            {
                // Blocks until the query finishes. Only NotSupportedException is caught and
                // answered with false; any other failure is passed on to the caller.
                CurrentContext.AsQueryContext.InvokeAsync("Mechanical.CanUseEnhancedModelInSystem", arguments).Wait();
            }
            catch (NotSupportedException)
            {
                return false;
            }

            return canUse.Get();
        }

        /// <summary>
        /// Determines whether the specified system contains enhanced model data.
        /// </summary>
        /// <param name="system">The system.</param>
        private static Boolean ContainsEnhancedModelDataInSystem(DataReference system)
        {
            return null != GetProviderComponentOfDataType(system, "EnhancedMechanicalModel");
        }


        /// <summary>
        /// Determines whether the specified system provides enhanced model data.
        /// </summary>
        /// <param name="system">The system.</param>
        private static Boolean ProvidesEnhancedModelDataInSystem(DataReference system)
        {
            return null != GetProviderComponentOfDataType(system, "EnhancedModelData");
        }


        /// <summary>
        /// Determines whether the specified components contains enhanced model.
        /// </summary>
        /// <param name="components">The components.</param>
        private static Boolean AnyContainingSystemContainsEnhancedModel(IEnumerable<DataReference> components)
        {
            // Runs one system lookup per component and stops at the first system that holds
            // enhanced model data. An empty sequence gives false.
            return components.Any(component => ContainsEnhancedModelDataInSystem(GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, component)));
        }

        /// <summary>
        /// Determines whether [any containing system provides enhanced model] [the specified components].
        /// </summary>
        /// <param name="components">The components.</param>
        private static Boolean AnyContainingSystemProvidesEnhancedModel(IEnumerable<DataReference> components)
        {
            return components.Any(component => ProvidesEnhancedModelDataInSystem(GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, component)));
        }

        /// <summary>
        /// Gets all upstream model container.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        private static IEnumerable<DataContainerReference> GetAllUpstreamModelContainer(IQueryContext context, DataContainerReference container)
        {
            var results = new List<DataContainerReference>();
            var sourceContainers = GetSourcesForContainerQuery.InvokeAndWait(context, container);

            // A container whose mesh sources are direct contributes them as they are, and the
            // search does not go further up that branch.
            foreach (var it in sourceContainers.Where(pair => pair.Key == "SimulationGeneratedMesh" && pair.Value.Count > 0))
            {
                results.AddRange(it.Value);
            }

            // Every other source, including a mesh key with an empty list, is followed
            // recursively. Only direct self-links are skipped, so a longer cycle would recurse
            // without end, and a container reached along two paths is added twice.
            foreach (var container1 in sourceContainers.Where(pair => pair.Key != "SimulationGeneratedMesh" || !(pair.Value.Count > 0)).SelectMany(pair => pair.Value))
            {
                if (container1 != container)
                {
                    results.AddRange(GetAllUpstreamModelContainer(context, container1));
                }
            }

            return results;
        }

        /// <summary>
        /// Gets the system model container.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="drSystem">The system.</param>
        private static DataContainerReference GetSystemModelContainer(IQueryContext context, DataReference drSystem)
        {
            if (drSystem == null)
                return null;

            DataContainerReference containerResult = null;
            // The model container is the container of the first component whose template outputs
            // "SimulationGeneratedMesh". It is null if the system has no such component.
            DataReference systemModelComponent = GetProviderComponentOfDataType(drSystem, "SimulationGeneratedMesh");

            if (systemModelComponent != null)
            {
                containerResult = GetContainerForComponentQuery.InvokeAndWait(context, systemModelComponent);
            }

            return containerResult;
        }

        /// <summary>
        /// Gets the upstream model container.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        private static DataContainerReference GetUpstreamModelContainer(IQueryContext context, DataContainerReference container)
        {
            var sourceContainers = GetSourcesForContainerQuery.InvokeAndWait(context, container);

            // Takes only the first container of the first non-empty mesh entry. Unlike
            // GetAllUpstreamModelContainer, it does not search beyond the direct sources.
            return sourceContainers.Where(pair => pair.Key == "SimulationGeneratedMesh" && pair.Value.Count > 0).Select(pair => pair.Value[0]).FirstOrDefault();
        }

        /// <summary>
        /// Gets the container with template.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="drSystem">The dr system.</param>
        /// <param name="template">The template.</param>
        private static DataContainerReference GetContainerWithTemplate(IQueryContext context, DataReference drSystem, DataReference template)
        {
            if (drSystem == null)
                return null;

            DataContainerReference containerResult = null;
            DataReference component = GetComponentWithTemplate(context, drSystem, template);

            if (component != null)
            {
                containerResult = GetContainerForComponentQuery.InvokeAndWait(context, component);
            }
            return containerResult;
        }

        /// <summary>
        /// Gets the component with template.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="drSystem">The dr system.</param>
        /// <param name="template">The template.</param>
        private static DataReference GetComponentWithTemplate(IQueryContext context, DataReference drSystem, DataReference template)
        {
            if (drSystem == null)
                return null;

            List<DataReference> drlComponents = DataModelHelper.GetProperty<List<DataReference>>(context, drSystem, "Components");

            // Templates are compared with ==, so the match depends on how DataReference defines
            // equality. Only the first matching component is returned.
            return
                drlComponents.Select(
                    component => new { component, componentTemplate = DataModelHelper.GetProperty<DataReference>(context, component, "Template") })
                    .Where(e => e.componentTemplate == template)
                    .Select(e => e.component)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Gets the provider component of data type.
        /// </summary>
        /// <param name="drSystem">The dr system.</param>
        /// <param name="type">The type.</param>
        public static DataReference GetProviderComponentOfDataType(DataReference drSystem, String type)
        {
            // A null system gives null rather than an exception, so lookups that may have failed
            // can be passed straight in.
            if (drSystem == null)
                return null;

            var drlComponents = DataModelHelper.GetProperty<List<DataReference>>(CurrentContext.AsQueryContext, drSystem, "Components");

            // Components are checked in the order the system lists them, and the first one whose
            // template's output types contain the given type wins. Templates with no output types
            // are skipped.
            return
                drlComponents.Select(
                    component => new { component, componentTemplate = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, component, "Template") })
                        .Select(e => new {e, componentOutputTypes = DataModelHelper.GetProperty<ComponentOutputTypeCollection>(CurrentContext.AsQueryContext, e.componentTemplate, "OutputTypes").All() })
                        .Where(e => e.componentOutputTypes != null && e.componentOutputTypes.Contains(type))
                        .Select(e => e.e.component).FirstOrDefault();
        }
    }
}
