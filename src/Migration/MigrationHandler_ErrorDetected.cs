using System;
using System.Linq;
using System.Text;
using Ansys.Core.Persistence;
using Ansys.Core.Persistence.Migration;
using Ansys.Utilities;

namespace ACP.Migration
{
    public class MigrationHandler_ErrorDetected : MigrationHandlerBase
    {
        public MigrationHandler_ErrorDetected() :
            base("ACP.Addin:ErrorDetected")
        {
            TargetPersistableModelVersion = new Version(1, 0, 1, 0);
            TargetFrameworkVersion = new Version("14.0.197.0");
            PersistenceScope = PersistenceScope.Container;
            Description = "Migrates the ErrorDetected from a bool to an ErrorState.";
        }

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            if (storage.Name == "Containers")
            {
                // Returning true descends into the children so that each Container is visited.
                return true;
            }

            if (storage.Name == "Container")
            {
                var containerTypeResult = storage.TryReadString("container-type");

                if (containerTypeResult.Success && (containerTypeResult.ResultObject == "ACP.Addin:SetupContainer" || containerTypeResult.ResultObject == "ACP.Addin:ResultsContainer"))
                {
                    // The matched writer is edited in place, then deleted and reinserted into
                    // storage.
                    var writer = storage.Objects.FirstOrDefault(item => item.SubName.Contains("SetupReference"));

                    if (writer != null)
                    {
                        var memberDataResult = writer.TryReadString("member-data");

                        if (memberDataResult.Success)
                        {
                            var replacement = string.Empty;
                            var update = false;

                            // Old: Add Custom Data - Error Detected (True/False)
                            // ErrorDetectedLog (no display string UUID)
                            // New: Add Custom Data - Error Detected (No Error/Error/Warning)
                            string[] split = memberDataResult.ResultObject.Split(',');
                            Func<string, bool> isErrorDetected = data => data.Split(':')[0].Trim(' ', '{', '"') == "ErrorDetected";

                            // Member data is a flat "key: value" list split on commas, so a value
                            // containing a comma or a colon would be split incorrectly. Only the entry
                            // whose key is ErrorDetected is taken, not ErrorDetectedLog.
                            foreach (string[] parts in split.Where(isErrorDetected).Select(part => part.Split(':')))
                            {
                                // Values carry a leading space after the colon, e.g.
                                // "ErrorDetected: True" gives " True", and the last entry's closing
                                // brace is dropped; a value already migrated falls to the default
                                // and becomes NoError.
                                switch (parts[1].TrimEnd('}'))
                                {
                                    case " False":
                                        update = true;
                                        replacement = "\"NoError\"";
                                        break;
                                    case " True":
                                        update = true;
                                        replacement = "\"Error\"";
                                        break;
                                    default:
                                        // Always migrate
                                        update = true;
                                        replacement = "\"NoError\"";
                                        break;
                                }
                            }

                            // Every ErrorDetected entry gets the last computed replacement, so
                            // with several entries the last one decides.
                            if (update && !string.IsNullOrEmpty(replacement))
                            {
                                // Build a new array
                                var sb = new StringBuilder();

                                foreach (string data in split)
                                {
                                    if (!isErrorDetected(data))
                                    {
                                        sb.Append(data);
                                    }
                                    else
                                    {
                                        string[] entry = data.Split(':');
                                        sb.Append(entry[0]);
                                        sb.Append(": ");
                                        sb.Append(replacement);
                                    }

                                    // Adds a comma after every entry, including the last one,
                                    // which is trimmed below.
                                    sb.Append(',');
                                }

                                // Overwrite the member data
                                writer.DeleteValue("member-data");

                                // Remove the trailing comma
                                sb.Length -= 1;

                                // Restores the closing brace when the rewritten last entry was the
                                // ErrorDetected one, whose original trailing brace sat in the
                                // value that was replaced.
                                if (sb[sb.Length - 1] != '}')
                                {
                                    sb.Append('}');
                                }

                                writer.WriteString("member-data", sb.ToString());

                                // Remove the old object and update it
                                string subName = storage.Objects.FirstOrDefault(item => item.SubName.Contains("SetupReference")).SubName;
                                storage.DeleteSubObject("Object", subName);
                                storage.InsertSubObject(writer);
                            }
                        }
                    }
                }

                // The container's children are not visited further.
                return false;
            }

            return base.Visit(storage, context);
        }
    }
}
