/*
 * Finds a container's upstream source containers and the data references inside them in the
 * project schematic. Every method works through one shared query context. Source lookups run
 * GetSourcesForContainerQuery, which returns a dictionary of lists of source containers. Entity
 * lookups hold a container read lock while calling GetDataReferencesByType. Most methods return
 * null when nothing is found; GetEntity throws instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.DesignModeler.Core.Interfaces;
using Ansys.ProjectSchematic;
using Ansys.ProjectSchematic.Queries;
using Ansys.Utilities;

namespace ACP.Commands
{
    public class DataSourceHelper
    {
        public DataSourceHelper(IQueryContext context)
        {
            _context = context;
        }

        public DataReference GetEntity(DataContainerReference container, string entityType)
        {
            DataReference entity;
            // The read lock is held only while the references are fetched and is released before
            // the result is returned.
            using (_context.ContainerReadLock(container))
            {
                // First() throws if the container holds no entity of this type, so callers must be
                // sure one exists.
                entity = _context.Project.GetDataReferencesByType(container, entityType).First();
            }
            return entity;
        }

        public bool HasSourceEntity(DataContainerReference container)
        {
            var dict = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            // Any entry counts, even one whose list of containers is empty.
            if (dict.Count>0)
            {
                return true;
            }
            return false;
        }

        public DataContainerReference GetFirstSourceContainer(DataContainerReference container)
        {
            var dict = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            if (dict.Count <= 0) return null;
            // Only the first list the dictionary yields is checked, so an empty first list gives
            // null even if a later list has containers.
            return dict.Values.First().Count > 0 ? dict.Values.First().First() : null;
        }

        public IEnumerable<DataReference> GetSourceEntities(DataContainerReference container, string entityType)
        {
            var containerDictionary = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            List<DataContainerReference> sourceContainers;
            // The entity type is used as the dictionary key; a missing key leaves sourceContainers
            // null, which the next check treats as no sources.
            containerDictionary.TryGetValue(entityType, out sourceContainers);
            if (sourceContainers == null || sourceContainers.Count == 0)
            {
                // Returns null rather than an empty sequence, so callers must check for null.
                return null;
            }
            IEnumerable<DataReference> drCollection;
            // Only the first source container is searched; others under the same key are ignored.
            using (_context.ContainerReadLock(sourceContainers[0]))
            {
                drCollection = _context.Project.GetDataReferencesByType(sourceContainers[0], entityType);
            }
            return drCollection;
        }


        public DataReference GetSourceEntity(DataContainerReference container, string entityType)
        {
            var containerDictionary = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            List<DataContainerReference> sourceContainers;
            containerDictionary.TryGetValue(entityType, out sourceContainers);
            if (sourceContainers == null || sourceContainers.Count == 0)
            {
                return null;
            }
            IEnumerable<DataReference>   result;
            using (_context.ContainerReadLock(sourceContainers[0]))
            {
                result  = _context.Project.GetDataReferencesByType(sourceContainers[0], entityType);
            }
            // Unlike GetEntity, this does not call First(), which would throw on an empty result.
            return result.TryFirst();


        }
        /// <summary>
        /// Get the Source container of the Type containerType
        /// </summary>
        /// <param name="startingContainer">Container for the search</param>
        /// <param name="containerType">container type to search for among the sources</param>
        public DataContainerReference GetSourceContainer(DataContainerReference startingContainer, string containerType)
        {
            var containerDictionary = GetSourcesForContainerQuery.InvokeAndWait(_context, startingContainer);
            // Flattens every source list and compares each container's type, so the first match in
            // dictionary order wins and null means no match; no read lock is taken here.
            return containerDictionary.Values.SelectMany(list => list)
                .FirstOrDefault(dcRef => _context.Project.GetContainerType(dcRef) == containerType);
        }

        /// <summary>
        /// Supplies the project and its locks to every method; set once by the constructor.
        /// </summary>
        private readonly IQueryContext _context;
    }
}
