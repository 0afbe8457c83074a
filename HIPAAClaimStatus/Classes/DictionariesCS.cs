/*
 * Loads fourteen lookup tables that map codes to descriptions into static fields, which the print
 * forms read through calls such as DictionariesMethods.RefLookUpInDict(DictionariesCS.IDCode,
 * ...). The constructor does all the work. It passes LogCS.Instance and a help topic to the base,
 * loads each table in turn, releases the base's ds and hands the parent menu item to SetMenuItems.
 * Because the fields are static, each new instance replaces the tables for the whole program.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using HIPAAUtilities;

namespace HIPAAClaimStatus.Classes
{
  public class DictionariesCS : DictionariesUtil
  {
      /// <summary>
      /// Each table stays null until some constructor gets past the foundFile check. A later
      /// construction that fails that check leaves the earlier tables in place.
      /// </summary>
      public static Dictionary<String, String> ClaimStatusCode;

      public static Dictionary<String, String> EntityCode;

      public static Dictionary<String, String> EntityID;

      public static Dictionary<String, String> GenderCode;

      public static Dictionary<String, String> IDCode;

      public static Dictionary<String, String> PaymentMethod;

      public static Dictionary<String, String> ProviderTaxonomy;

      public static Dictionary<String, String> ProviderType;

      public static Dictionary<String, String> REFCode;

      public static Dictionary<String, String> RelationshipCode;

      public static Dictionary<String, String> StatusCategory;
      
      public static Dictionary<String, String> TransType;

      public static Dictionary<String, String> ID;

      public static Dictionary<String, String> ServiceID;

    public DictionariesCS(ToolStripMenuItem parentMenuItem)
      : base(LogCS.Instance, "selecting_a_code_set.htm", true)
    {
      // When the base found no file, the constructor stops here and skips all loads, the release
      // of ds and SetMenuItems.
      if (!foundFile)
        return;

      // The menu list is created only when a parent item is given. The parameterless constructor
      // passes null, so it leaves _menuItemsNames untouched.
      if (parentMenuItem != null)
        _menuItemsNames = new List<ToolStripMenuItem>();

      ClaimStatusCode = LoadDictionaryWithMenuItem("ClaimStatusCode", "Claim Status Codes");
      EntityCode = LoadDictionaryWithMenuItem("EntityCode", "Entity Codes");
      EntityID = LoadDictionaryWithMenuItem("EntityID", "Entity ID");
      GenderCode = LoadDictionaryWithMenuItem("GenderCode", "Gender Codes");
      IDCode = LoadDictionaryWithMenuItem("IDCode", "ID Codes");
      PaymentMethod = LoadDictionaryWithMenuItem("PaymentMethod", "Payment Method");
      ProviderTaxonomy = LoadDictionaryWithMenuItem("ProviderTaxonomy", "Provider Taxonomy");
      ProviderType = LoadDictionaryWithMenuItem("ProviderType", "Provider Type");
      REFCode = LoadDictionaryWithMenuItem("REFCode", "REF Codes");
      RelationshipCode = LoadDictionaryWithMenuItem("RelationshipCode", "Relationship Codes");
      TransType = LoadDictionaryWithMenuItem("TransType", "Transaction Type");
      StatusCategory = LoadDictionaryWithMenuItem("StatusCategory", "Claim Status Category Codes");
      ID = LoadDictionaryWithMenuItem("ID", "ID");
      ServiceID = LoadDictionaryWithMenuItem("ServiceID", "ServiceID");

      // ds is released only after the last load. Setting it to null means a later construction
      // won't dispose it a second time.
      if (ds != null)
      {
        ds.Dispose();
        ds = null;
      }

      SetMenuItems(parentMenuItem);
    }

    /// <summary>
    /// Runs the full loading path with no parent menu item; SetMenuItems still receives null.
    /// </summary>
    public DictionariesCS() : this(null)
    { }
  }
}
