using HIPAAClaimStatus.Classes;
using HIPAAUtilities;

namespace HIPAAClaimStatusResponder.Classes
{
    /// <summary>
    /// Single instance holding the saved settings for this program, grouped under the sections
    /// given as the second argument.
    /// </summary>
    internal class Registry276 : RegistryCS
    {
        private static readonly Registry276 m_instance;

        /// <summary>
        /// Building the instance here also registers it as the child instance in RegistryUtil. Code
        /// that reaches settings through RegistryUtil therefore finds none until this type is first
        /// used.
        /// </summary>
        static Registry276()
        {
            m_instance = new Registry276();
            RegistryUtil._childInstance = m_instance;
        }

        private Registry276()
        {
            //This is the folder where the source file is located
            AddItem("LastDirectory", "Options 276", null);
            //This is the outbox folder. This is where response file will be saved.
            AddItem("Outbox", "Options 276", null);
            //Source file will be moved here.
            AddItem("ProcessedFilesDir", "Options 276", null);
            //The file name after processing the 276.
            //This includes tokens.
            AddItem("ProcessedFiles", "Options 276", null);
            //save the log text in this directory.
            AddItem("Log276", "Options 276", null);
            //this is used only if the files are parsed individually.
            AddItem("RecordsOnlyInLog", "Options 276", null);
            // Output and printing options, and the default category and status used when
            // UseDefault is set.
            AddItem("Print", "Options 276", null);
            AddItem("Screen", "Options 276", null);
            AddItem("OutputMode", "Options 276", null);
            AddItem("UseDefault", "Options 276", null);
            AddItem("CategoryDefault", "Options 276", null);
            AddItem("StatusDefault", "Options 276", null);
            AddItem("ReplaceSubscriberPatientInfo", "Options 276", null);
            AddItem("ReplaceClaimServiceDates", "Options 276", null);
            AddItem("SplitterSettings", "Options 276", null);
            AddItem("PrinterName", "Options 276", null);
            // Database tables and field lists for saving responses and reading source claim data.
            AddItem("SaveResponse", "Database Server", null);
            AddItem("UseClaimMasterTables", "Database Server", null);
            AddItem("UseSourceTables", "Database Server", null);
            AddItem("ResponseConnTested", "Database Server", null);
            AddItem("ResponseClaimHeader", "Database Server", null);
            AddItem("ResponseClaimDetail", "Database Server", null);
            AddItem("ResponseClaimFields", "Database Server", null);
            AddItem("ResponseClaimDetailFields", "Database Server", null);
            AddItem("ClaimStatusSourceHeader", "Database Server", null);
            AddItem("ClaimStatusSourceDetail", "Database Server", null);
            AddItem("SourceHeaderFields", "Database Server", null);
            AddItem("SourceDetailFields", "Database Server", null);
            //Record limit key
            AddItem("Limit", "Query Settings", null);
            AddItem("UseDate", "Query Settings", null);
            AddItem("UseStatus", "Query Settings", null);
            //for spreadsheet import
            AddItem("StatusResponderFieldsImport", "ExcelImport", null);
            //for spreadsheet import
            AddItem("StatusResponderDetailFieldsImport", "ExcelImport", null);
        }

        /// <summary>
        /// Always returns the one instance made by the static constructor.
        /// </summary>
        public static Registry276 GetRegistryWrapper()
        {
            return m_instance;
        }
    }
}
