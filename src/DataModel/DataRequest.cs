using System;
using System.Collections.Generic;
using Ansys.Core.DataModel;
using Ansys.Core.Exceptions;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.DataBase;
using Ansys.Core.Geometries;
using Ansys.Core.Geometries.Features;

namespace ACP.DataModel
{
    /// <summary>
    /// Class containing data necessary to handle a consumer's request.
    /// </summary>
    /// <remarks>
    /// This class must be kept internal.
    /// </remarks>
    internal sealed class DataRequest
    {
        /// <summary>
        /// One request can hold many connection keys, and it counts as unused only when the list is
        /// empty.
        /// </summary>
        private readonly List<Guid> _keys;

        /// <summary>
        /// Data object
        /// </summary>
        internal DataReference Data { get; set; }

        /// <summary>
        /// Data object provider
        /// </summary>
        internal DataReference Entity { get; set; }
        
        /// <summary>
        /// Connection keys
        /// </summary>
        internal List<Guid> Keys
        {
            get { return _keys; }
        }
        
        /// <summary>
        /// DataRequest constructor
        /// </summary>
        /// <param name="data">Data object</param>
        /// <param name="entity">Data object provider</param>
        internal DataRequest(DataReference data, DataReference entity)
        {
            // Data and Entity stay settable after construction, while the key list is created once
            // and never replaced.
            Data = data;
            Entity = entity;
            _keys = new List<Guid>();
        }

        /// <summary>
        /// Adds a data connection
        /// </summary>
        /// <returns>Guid key identifying the connection</returns>
        internal Guid AddConnection()
        {
            // Each call creates a new Guid, so keys are unique for each connection even when the
            // same consumer asks again.
            Guid key = Guid.NewGuid();
            _keys.Add(key);
            return key;
        }

        /// <summary>
        /// Determines if a connection key is contained in this container.
        /// </summary>
        /// <param name="key">Connection key</param>
        /// <returns>Boolean indicating whether the key was found</returns>
        internal bool FindConnection(Guid key)
        {
            // This is a linear search; a request usually holds only a few keys.
            return _keys.Contains(key);
        }
        
        /// <summary>
        /// Determines whether there are no connections.
        /// </summary>
        /// <returns>Boolean indicating whether there are no connections</returns>
        internal bool IsEmpty()
        {
            // Callers can use this after RemoveConnection to decide whether the request itself
            // should be dropped.
            return _keys.Count == 0;
        }

        /// <summary>
        /// Removes a connection key from the container
        /// </summary>
        /// <param name="key">Connection key</param>
        internal void RemoveConnection(Guid key)
        {
            // Removing a key that is unknown or already removed throws instead of being ignored,
            // so a double release shows up as an error.
            if (!_keys.Remove(key))
            {
                throw new Exception("The key " + key + " is unknown to this request data object");
            }   
        }      
    }
}
