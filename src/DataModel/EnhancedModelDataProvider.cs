/*
 * Offers the container's enhanced model data to downstream consumers through the data transfer
 * system. When a new consumer attaches and the output does not exist yet, the container is marked
 * as modified. RequiredOutputsGenerated decides this under a read lock, from the connection count
 * or from the Location property of the transfer data object.
 */
using System;
using System.IO;

using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.DataCollections;
using Ansys.Core.DataModel.Compatibility;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataModel.PersistenceDatabase;
using Ansys.Common.Attributes;
using Ansys.Common.PersistenceHelpers;
using Ansys.Core.DataSpecs;

using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Addins.Infrastructure.DataTransfer;

namespace ACP.DataModel
{
    [DataEntity("EnhancedModelData", Exposure = ExposureLevel.User, Usage = SpecUsage.Output)]
    public class EnhancedModelDataProvider : DataTransferProvider
    {
        public EnhancedModelDataProvider(string name)
            : base(name)
        {
        }

        public EnhancedModelDataProvider(string name, DataObjectContainer container)
            : base(name, container)
            { }

        protected override System.Guid AcquireDataConnection(string transferDataType)
        {
            Guid result = base.AddDataConnection(transferDataType);

            // When outputs are missing, the container is signalled as modified under its write
            // lock. The new connection's Guid is returned either way.
            if (!RequiredOutputsGenerated())
            {
                var ctx = CurrentContext.AsWriteContext;
                using (ctx.ContainerWriteLock(Container.ContainerReference))
                {
                    ctx.Project.SignalModified(Container.ContainerReference);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks if the outputs to this Container exist
        /// </summary>
        protected bool RequiredOutputsGenerated()
        {
            DataReference transferDataObject;
            
            using (CurrentContext.AsQueryContext.ContainerReadLock(Container.ContainerReference))
            {
                // The count includes the connection just added, so more than one means another
                // consumer is already attached; that is taken to mean outputs exist.
                if (DataConnections.Count > 1)
                {
                    return true;
                }

                transferDataObject = TransferDataObject;

                if (transferDataObject == null || !transferDataObject.IsAlive)
                    return false;
            }

            // Location is read after the lock is released. A null or empty path gives false, as
            // does a path to a file that does not exist.
            string filepath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, transferDataObject, @"Location");

            if (!string.IsNullOrEmpty(filepath))
            {
                return File.Exists(filepath);
            }
            return false;
        }

    }
}
