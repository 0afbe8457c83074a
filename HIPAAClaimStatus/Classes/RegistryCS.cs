/*
 * Sets up the claim-status settings: the constructor adds the shared database keys, then seven
 * entries grouped under Database Server, SQLExport and Options, and a static accessor returns the
 * base class's stored child instance typed as this class.
 */
using System.Management.Instrumentation;
using HIPAAUtilities;
using System.Windows.Forms;

namespace HIPAAClaimStatus.Classes
{
    public class RegistryCS : RegistryUtil
    {
        /// <summary>
        /// Protected, so only code in derived classes can create one.
        /// </summary>
        protected RegistryCS()
        {
            #region REGISTRY DEFINITIONS
            this.CommonDatabaseKeys();
            this.AddItem("ClaimHeader", "Database Server", null);               //Claim Data Get
            this.AddItem("ClaimDetail", "Database Server", null);               //Claim Detail Get
            this.AddItem("ClaimFields", "SQLExport", null);                     //ClaimFields
            this.AddItem("ClaimDetailFields", "SQLExport", null);               //ClaimDetailFields
            this.AddItem("CustomName", "Options", null);                        //CustomName
            this.AddItem("ImageID", "Options", null);                           //ImageID
            this.AddItem("AddTimeStampToFileName", "Options", null);            //Timestamp for PDF file
            #endregion
        }

        #region public STATIC
        public static RegistryCS GetRegistryWrapper()
        {
            // The cast throws if the stored instance is another RegistryUtil subclass, and a null
            // instance comes back as null.
            return (RegistryCS)HIPAAUtilities.RegistryUtil._childInstance;
        }
        #endregion
    }
}
