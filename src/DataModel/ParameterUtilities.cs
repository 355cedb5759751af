/*
 * Parses strings into a requested type through its TypeConverter under invariant culture, compares
 * strings by their parsed values, and deletes every ParameterAdapter reference on a container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using ACP.Commands;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.DataModel
{
	class ParameterUtilities
	{
		public static T ValueParse<T>(string s)
		{
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
			try
			{
				// Invariant culture makes "1.5" parse the same under any locale; any conversion
				// failure returns default(T), such as 0 for int.
				return (T)converter.ConvertFromString(null, CultureInfo.InvariantCulture, s);
			}
			catch
			{
				return default(T);
			}
		}

		public static bool ValuesEqual<T>(string lhs, string rhs)
		{
			// Comparing parsed values means "1.0" and "1" are equal as double.
			return ValueParse<T>(lhs).Equals(ValueParse<T>(rhs));
		}

		/// <summary>
		/// Remove all registered parameters on a component instance
		/// </summary>
		/// <param name="context"></param>
		/// <param name="container"></param>
		public static void RemoveAll(IFullContext context, DataContainerReference container)
		{
			IEnumerable<DataReference> refSet;
			using (context.ContainerReadLock(container))
			{
				// References are gathered inside the read lock, and deletion happens only after it
				// is released.
				refSet = context.Project.GetDataReferencesByType(container, "ParameterAdapter");
			}
			foreach (var parRef in refSet)
			{
				DeleteACPParameterInvoker.InvokeAndWait(context, container, parRef.Name);
			}
		}
	}
}
