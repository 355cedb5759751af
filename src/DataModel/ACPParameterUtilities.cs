using System;
using System.Collections.Generic;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.Units;

namespace ACP.DataModel
{
    /// <summary>
    /// A collection of Addin specific utilities that do not fit into other well-defined categories.
    /// </summary>
    public class ACPParameterUtilities
    {
        /// <summary>
        /// Returns whether the given category marks the parameter as an output.
        /// Only the "output" and "expression_output" categories do; "input" and any other
        /// category (or none at all) do not.
        /// </summary>
        /// <param name="category">The category of the parameter.</param>
        public static bool ResolveOutputFlag(string category)
        {
            // A null category falls to the default branch, so it counts as an input just like
            // "input" or an unknown string.
            switch (category)
            {
                case "input":
                    return false;
                case "output":
                case "expression_output":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the type name for the given input type, or an empty string if the type is not known.
        /// </summary>
        /// <param name="inType">The input type name.</param>
        public static string ResolveType(string inType)
        {
            // Any unknown or null type leaves this empty string. "boolean" becomes "bool"; the
            // other three names come back unchanged.
            string typeName = "";

            switch (inType)
            {
                case "double":
                    typeName = "double";
                    break;
                case "int":
                    typeName = "int";
                    break;
                case "boolean":
                    typeName = "bool";
                    break;
                case "string":
                    typeName = "string";
                    break;
            }
            return typeName;
        }

        /// <summary>
        /// Returns a ParameterAdapterTypeSpec object for the given type.  Known available types are
        /// "double", "int", "string", and "boolean"; for any other type null is returned.
        /// </summary>
        /// <param name="type">The type to be coerced into a ParameterAdapterTypeSpec.</param>
        /// <param name="container">The container that will be governed by this soon to be created ParameterAdapterTypeSpec.</param>
        public static ParameterAdapterTypeSpec NewTypeSpec(string type, DataObjectContainer container)
        {
            ParameterAdapterTypeSpec ptSpec = null;
            // The keys are the incoming names ("boolean", not "bool"). So pass the raw type here,
            // not the output of ResolveType. Any other value returns null.
            switch (type)
            {
                case "double":
                    // A "double" parameter is held as a Quantity, not a plain double.
                    ptSpec = new ParameterAdapterTypeSpec(typeof(Quantity), container);
                    break;
                case "int":
                    ptSpec = new ParameterAdapterTypeSpec(typeof(int), container);
                    break;
                case "string":
                    ptSpec = new ParameterAdapterTypeSpec(typeof(string), container);
                    break;
                case "boolean":
                    ptSpec = new ParameterAdapterTypeSpec(typeof(bool), container);
                    break;
            }
            return ptSpec;
        }

        /// <summary>
        /// Handler to catch changes to the data model in order to show the  yellow 
        /// lightning bolts after input parameter values are changed within the addin GUI.
        /// </summary>
        public static void EntityInContainerModified(IDataContainer sender, TypeNamePair id, string[] propertyNames, string[] memberPaths, 
            Dictionary<string, Ansys.Core.DataSpecs.SpecUsage> propChangeUsages, Dictionary<string, Ansys.Core.DataSpecs.SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified)
        {
            // Only parameter adapters are looked at, and only inputs. Output parameters never set
            // the changed flag.
            if (id.Type.Contains("ParameterAdapter"))
            {
                bool output = (bool)sender.GetProperty(id, "IsOutput");
                if (!output)
                {
                    List<string> propertiesChanged = new List<string>(propertyNames);
                    if (propertiesChanged.Contains("Value"))
                    {
                        // The first Value write on a new parameter only clears IsNew and does not
                        // count as a change. Every later Value write marks the inputs as changed.
                        bool isNew = (bool)sender.GetProperty(id, "IsNew");
                        if (isNew)
                        {
                            Dictionary<string, object> newProperties = new Dictionary<string, object>();
                            newProperties.Add("IsNew", false);
                            sender.SetProperties(id, newProperties);
                        }
                        else
                        {
                            // This static flag is only ever set here, never cleared.
                            Addin.InputParameterChanged = true;
                        }
                    }
                }
            }
        }
    }
}
