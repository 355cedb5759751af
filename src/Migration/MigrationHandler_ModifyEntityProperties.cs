using System;
using System.Collections.Specialized;
using Ansys.Core.Persistence.Migration;
using Ansys.Core.Persistence;

namespace ACP.Migration
{
    /// <summary>
    /// Custom Migration Handler that will update a Entities class intialization members (member-data)
    /// This is done in the Visit method
    /// Add more fields by updating Properties and Values 
    /// </summary>
    public class MigrationHandler_ModifyEntityProperties : MigrationHandlerBase
    {
        /// <summary>
        /// Properties and Values are parallel arrays, so Values[i] is written to Properties[i]; all
        /// three arrays must be set before Visit runs, or it throws.
        /// </summary>
        public string[] ClassTypes;
        public string[] Properties;
        public object[] Values;

        public MigrationHandler_ModifyEntityProperties(string name, PersistenceScope scope, Version version, Version fwversion) : base(name, scope)
        {
            // Determines which data files this is applicable to
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
        }

        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            //  if the xmlStorage name is empty, move on
            if (string.IsNullOrEmpty(xmlStorage.Name))
            {
                return true;
            }

            if (xmlStorage.Name != "Object")
            {
                return true;
            }

            // is the class-type one that we're modifying: e.g. check for picksets or joints only
            var classTypeResult = xmlStorage.TryReadString("class-type");
            if (!classTypeResult.Success)
            {
                return true;
            }

            bool isModifiedType = false;
            foreach (string typeName in ClassTypes)
            {
                isModifiedType = classTypeResult.ResultObject == typeName;
                if (isModifiedType)
                {
                    break;
                }
            }

            if (isModifiedType == false)
            {
                return true;
            }

            // do members exist? e.g. check for member data
            var memberDataResult = xmlStorage.TryReadString("member-data");
            if (!memberDataResult.Success)
            {
                return true;
            }

            // does member data contain a serialized dictionary?  check for non-empty string
            string memberKeyValuePairs = memberDataResult.ResultObject;
            if (String.IsNullOrEmpty(memberKeyValuePairs))
            {
                return true;
            }

            // convert the member dictionary into a usable dictionary collection
            IOrderedDictionary dict = ProjectPersistDataHelper.ConvertStringToDictionary(memberKeyValuePairs);

            // now update that dictionary collection as needed
            for (int i = 0; i < Properties.Length; i++)
            { 

                // search the dictionary for the key - "Properties[i]"!
                if (dict.Contains(Properties[i]))
                {
                    // set key "Properties[i]" to new value = "Values[i]"
                    dict[Properties[i]] = ProjectPersistDataHelper.ConvertObjectToString(Values[i]);
                }
                else
                {              // if key not there, add it
                    // Keys that are missing are appended, so every matched object ends up with all
                    // of the Properties.
                    dict.Add(Properties[i], ProjectPersistDataHelper.ConvertObjectToString(Values[i]));
                }
            }

            // overwrite member data properties key value pair since they might have been added or modified
            xmlStorage.WriteString("member-data", ProjectPersistDataHelper.ConvertDictionaryToString(dict));

            // visit other nodes
            return base.Visit(xmlStorage, context);
        }
    }
}
