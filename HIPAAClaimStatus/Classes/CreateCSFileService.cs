/*
 * Reads the interchange sender fields ISA06, ISA05 and GS02 from a record into protected fields.
 * When the EDI exchange is in use, it also looks up the matching trading partner through a SQL
 * reader, whose connection is closed even if the lookup throws. The registry wrapper is fetched
 * once at construction, and the protected constructor means only derived classes can create
 * instances.
 */
using DynamicArrayNamespace;
using EDI_Exchange.Classes;
using HIPAAUtilities;

namespace HIPAAClaimStatus.Classes
{
    public class CreateCSFileService
    {
        protected string _tradingPartnerId;
        protected string _isa05;
        protected string _gs02;
        protected TradingPartnerUtility _tradingPartner;
        protected string _shortFileName;
        protected readonly RegistryCS _reg;
        public string ShortFileName { get { return _shortFileName; } }

        protected CreateCSFileService()
        {
            _reg = RegistryCS.GetRegistryWrapper();
        }

        
        public void FindTP(DynamicArray currentItem)
        {
            // Get ISA, GS Qualifiers and Trading Partner ID
            _tradingPartnerId = currentItem.Field((int)HipaaRecordCS.HI_ISA06).StringValue;
            _isa05 = currentItem.Field((int)HipaaRecordCS.HI_ISA05).StringValue;
            _gs02 = currentItem.Field((int)HipaaRecordCS.HI_GS02).StringValue;

            // When the exchange is not used, _tradingPartner keeps whatever it held before, which
            // is null on a first call.
            if (EdiExchange.EdiExchangeIsUsed)
            {
                SqlToArrayExchange reader = null;
                try
                {
                    reader = new SqlToArrayExchange();
                    _tradingPartner = reader.ReadTradingPartnerSQLEx(
                        currentItem.Field((int)HipaaRecordCS.HI_ISA06).StringValue, 
                        currentItem.Field((int)HipaaRecordCS.HI_ISA05).StringValue,
                        currentItem.Field((int)HipaaRecordCS.HI_GS02).StringValue);
                }
                finally
                {
                    // The null-conditional covers the case where the reader's constructor throws
                    // before the variable is assigned.
                    reader?.CloseConnection();
                }
            }
        }
    }
}
