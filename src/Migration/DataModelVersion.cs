/*
 * Exposes one shared version value for the data model.
 */
using System;

namespace ACP.Migration
{
    public class DataModelVersion
    {
        /// <summary>
        /// Public, static and not readonly, so any code can replace it.
        /// </summary>
        public static Version Version = new Version(2, 0, 1, 0);
    }
}
