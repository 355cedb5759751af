using ACP;

namespace ACP.DataModel
{
	/// <summary>
	/// This is a helper class that holds an upstream connection, its data type, and its entity reference
	/// </summary>
	public sealed class UpstreamConnections
	{
		/// <summary>
		/// This is a plain mutable holder. All fields are public and can be changed after
		/// construction.
		/// </summary>
		public Ansys.Core.DataModel.DataReference Entity;
		public string Type;
		public System.Guid Connection;
		/// <summary>
		/// Always starts as false when constructed.
		/// </summary>
		public bool Processed;

		internal UpstreamConnections(Ansys.Core.DataModel.DataReference entity, string type, System.Guid connection)
		{
			Entity = entity;
			Type = type;
			Connection = connection;
			Processed = false;
		}
	}
}
