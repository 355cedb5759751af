/*
 * Two applicability filters are registered for SetupDataObject entities in the add-in's container,
 * and together they control whether the "AllowRenumbering" property is exposed. For each entity,
 * the extractor binds a SetupDataObject through the current query context. The predicates then
 * fetch that object's downstream connections and look for one of data type "SolidSectionData".
 * Because one predicate is the negation of the other, exactly one of the two filters matches any
 * successfully extracted entity.
 */
using Ansys.Addins.Infrastructure.Applicability;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using System;
using System.Collections.Generic;

namespace ACP.DataModel
{
	public class SetupApplicabilityFilterEvaluator : ApplicabilityFilterEvaluator
	{
		protected override ContainerKey ContainerKey
		{
			get
			{
				return Addin.ContainerKey;
			}
		}

		protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters()
		{
			// The two filters have complementary predicates: "AllowRenumbering" is shown when a
			// downstream solid model is connected and hidden otherwise.
			yield return new ApplicabilityFilter(
				typeof(SetupDataObject).Name,
				HasDownstreamSolidModelConnections,
				ExtractSetupDataObject,
				ShowOption,
				new List<string> { "AllowRenumbering" },
				true
			);

			yield return new ApplicabilityFilter(
				typeof(SetupDataObject).Name,
				HasNoDownstreamSolidModelConnections,
				ExtractSetupDataObject,
				HideOption,
				new List<string> { "AllowRenumbering" },
				true
			);
		}

		private static object ExtractSetupDataObject(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			// If this bind yields null, both predicates throw ArgumentNullException instead of
			// returning false.
			return DataModelHelper.TryBind<SetupDataObject>(CurrentContext.AsQueryContext, entity);
		}

		private static void ShowOption(DataSpec dataSpec)
		{
			// A null spec is skipped silently, so the exposure stays as it was.
			if (dataSpec != null)
				dataSpec.Exposure = ExposureLevel.Show;
		}

		private static void HideOption(DataSpec dataSpec)
		{
			if (dataSpec != null)
				dataSpec.Exposure = ExposureLevel.Hide;
		}

		private static bool HasDownstreamSolidModelConnections(object extractedData)
		{
			if (extractedData == null)
				throw new ArgumentNullException("extractedData", "extractedData may not be null");

			SetupDataObject setupDO = extractedData as SetupDataObject;
			if (setupDO == null)
				throw new InvalidCastException("Can not cast extractedData as SetupDataObject");

			var downstreamConnections = ACP.Commands.DataSourcesChangedCommand.GetDownstreamConnections(CurrentContext.AsQueryContext, setupDO.Container.ContainerReference);

			// A null connection set counts as having no solid-model connection, so the hide filter
			// applies.
			return (downstreamConnections != null && downstreamConnections.ContainsConnectionOfDataType("SolidSectionData"));
		}

		private static bool HasNoDownstreamSolidModelConnections(object extractedData)
		{
			// This predicate reuses the same null and type checks, so on bad input both filters
			// throw alike.
			return !HasDownstreamSolidModelConnections(extractedData);
		}
	}
}
