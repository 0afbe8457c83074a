/*
 * Builds the WinForms tree views that list claim status columns for mapping. It has grouped header
 * and detail layouts for stored data, claim entry and data import, plus flat response layouts.
 * Each fill clears its tree, adds group nodes and fields while the tree is hidden and layout is
 * suspended, then shows the tree and selects its first root. The claim header fills record
 * response-only fields as node and parent-collection pairs, which ShowTreeViewClaimHeaderResponse
 * later detaches or reattaches. The claim detail fills keep one response group node in a field and
 * reuse it. The stored and flat response fills use none of the instance's fields.
 */
namespace HIPAAClaimStatus.Classes
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Fills the WinForms tree views used to map claim status inquiry and response columns. One
    /// instance keeps state between calls: the tracked header response nodes and the cached detail
    /// response group. Header and detail trees filled through the same instance share that state,
    /// so an instance should serve one form.
    /// </summary>
    internal class SqlFieldsCS 
    {
        /// <summary>
        /// Column names of the STC charge fields, built as strings in the trees below.
        /// </summary>
        public const string ReceiverSTC1TotalSubmittedCharges = nameof(ReceiverSTC1TotalSubmittedCharges);
        /// <summary>
        /// Each constant's value is its own name, produced by nameof, so
        /// ReceiverSTC2TotalSubmittedCharges holds the same text that the receiver loop builds for
        /// i = 2; renaming one of these constants changes its value too.
        /// </summary>
        public const string ReceiverSTC2TotalSubmittedCharges = nameof(ReceiverSTC2TotalSubmittedCharges);
        public const string ProviderSTC1TotalSubmittedCharges = nameof(ProviderSTC1TotalSubmittedCharges);
        public const string ProviderSTC2TotalSubmittedCharges = nameof(ProviderSTC2TotalSubmittedCharges);
        /// <summary>
        /// Read only in ColorFields.
        /// </summary>
        private readonly bool _showResponseInDifferentColor;
        /// <summary>
        /// Null until the first call that shows detail response fields, then reused for the
        /// instance's whole life.
        /// </summary>
        private TreeNode _treeNodeDetailsResponse;
        /// <summary>
        /// Pairs each detachable header response node with the collection it belongs in, so hiding
        /// and showing can move it without a full rebuild.
        /// </summary>
        private readonly List<ResponseField> _headerResponseNodes;

        /// <summary>
        /// The colour choice is fixed for the instance's lifetime and applied only when response
        /// nodes are created, so a change needs a new instance.
        /// </summary>
        public SqlFieldsCS(bool showResponseInDifferentColor)
        {
            // Because the field is readonly, the choice cannot be switched later on the same
            // object; both the tracked header response fields and the cached detail group pick up
            // whichever value was passed in here.
            _showResponseInDifferentColor = showResponseInDifferentColor;
            // The list starts empty and is emptied again at the start of FillTreeViewClaimHeader
            // and FillTreeViewClaimHeaderForDataImport, so it holds only the nodes of the most
            // recent claim header fill; the stored header fill neither clears nor adds to it. A
            // ShowTreeViewClaimHeaderResponse call before any claim header fill loops over
            // nothing.
            _headerResponseNodes = new List<ResponseField>();
        }
        
        /// <summary>
        /// Fills the header tree for stored claim status fields. Nodes added through
        /// SQLSetupUtil.AddNode with false sit among ordinary nodes so the two kinds share one
        /// group.
        /// </summary>
        public void FillTreeViewStoredCSHeader(TreeView tvwHeader)
        {
            // The tree is hidden and layout suspended while a long list of nodes is added, which
            // avoids repainting after every insert; visibility and layout are restored at the end.
            tvwHeader.Visible = false;
            // Clearing first means a second call on the same tree rebuilds it instead of appending
            // a second copy of every group. Root keys such as "Receiver" become each node's Name
            // through Nodes.Add(key, text), while the longer label, such as "Receiver
            // Information", is only the displayed Text.
            tvwHeader.Nodes.Clear();
            tvwHeader.SuspendLayout();
            // In this stored layout the receiver group holds only its three status fields;
            // receiver name and ID fields appear only in the claim header fills.
            TreeNode treeNodeReceiver = tvwHeader.Nodes.Add("Receiver", "Receiver Information");
            treeNodeReceiver.Nodes.Add("ReceiverStatusCategory", "ReceiverStatusCategory");
            treeNodeReceiver.Nodes.Add("ReceiverStatus", "ReceiverStatus");
            treeNodeReceiver.Nodes.Add("ReceiverStatusEntity", "ReceiverStatusEntity");
            TreeNode treeNodeProvider = tvwHeader.Nodes.Add("Provider", "Provider Information");
            treeNodeProvider.Nodes.Add("ProviderName", "ProviderName");
            treeNodeProvider.Nodes.Add("ProviderID", "ProviderID");
            // The four-argument AddNode overload takes the node name and its text separately; both
            // are the same string for these three billing provider status fields, which follow the
            // two plain provider nodes in the same group.
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeProvider,"BillProvStatusCategory", "BillProvStatusCategory", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeProvider,"BillProvStatus", "BillProvStatus", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeProvider,"BillProvStatusEntity", "BillProvStatusEntity", false);
            TreeNode treeNodeSubscriber = tvwHeader.Nodes.Add("Subscriber", "Subscriber Information");
            treeNodeSubscriber.Nodes.Add("SubscriberSex", "SubscriberSex");
            treeNodeSubscriber.Nodes.Add("SubscriberBirthDate", "SubscriberBirthDate");
            treeNodeSubscriber.Nodes.Add("SubscriberName", "SubscriberName");
            treeNodeSubscriber.Nodes.Add("SubscriberFirstName", "SubscriberFirstName");
            treeNodeSubscriber.Nodes.Add("SubscriberMiddleName", "SubscriberMiddleName");
            treeNodeSubscriber.Nodes.Add("SubscriberSuffix", "SubscriberSuffix");
            treeNodeSubscriber.Nodes.Add("SubscriberIDQual", "SubscriberIDQual");
            treeNodeSubscriber.Nodes.Add("SubscriberID", "SubscriberID");
            // The subscriber and dependent groups have the same eight fields in the same order,
            // differing only in their prefix, and every one is a plain node added straight to the
            // collection.
            TreeNode treeNodeDependent = tvwHeader.Nodes.Add("Dependent", "Dependent Information");
            treeNodeDependent.Nodes.Add("DependentSex", "DependentSex");
            treeNodeDependent.Nodes.Add("DependentBirthDate", "DependentBirthDate");
            treeNodeDependent.Nodes.Add("DependentName", "DependentName");
            treeNodeDependent.Nodes.Add("DependentFirstName", "DependentFirstName");
            treeNodeDependent.Nodes.Add("DependentMiddleName", "DependentMiddleName");
            treeNodeDependent.Nodes.Add("DependentSuffix", "DependentSuffix");
            treeNodeDependent.Nodes.Add("DependentIDQual", "DependentIDQual");
            treeNodeDependent.Nodes.Add("DependentID", "DependentID");
            TreeNode treeNodeClaim = tvwHeader.Nodes.Add("Claim", "Claim Information");
            treeNodeClaim.Nodes.Add("PayerClaimNo", "PayerClaimNo");
            treeNodeClaim.Nodes.Add("BillType", "BillType");
            treeNodeClaim.Nodes.Add("MedicalRecordNo", "MedicalRecordNo");
            treeNodeClaim.Nodes.Add("PatientControlNo", "PatientControlNo");
            treeNodeClaim.Nodes.Add("GroupNo", "GroupNo");
            treeNodeClaim.Nodes.Add("LocationNo", "LocationNo");
            treeNodeClaim.Nodes.Add("PharmacyPrescriptionNo", "PharmacyPrescriptionNo");
            treeNodeClaim.Nodes.Add("ClaimNo", "ClaimNo");
            treeNodeClaim.Nodes.Add("ClaimCharges", "ClaimCharges");
            treeNodeClaim.Nodes.Add("ServiceDateFrom", "ServiceDateFrom");
            treeNodeClaim.Nodes.Add("ServiceDateTo", "ServiceDateTo");
            // The key "Claim Status" contains a space, unlike the single-word keys of the other
            // groups, so a lookup of this group by key has to use the string exactly as written.
            TreeNode treeNodeClaimStatus = tvwHeader.Nodes.Add("Claim Status", "Claim Status Information");
            // This group ends up with 30 nodes: six single fields from ClaimType to CheckNo, then
            // six sets of four status fields, the first set unsuffixed and the others numbered 1
            // to 5, written out one by one rather than in a loop.
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimType", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"EffectiveDate", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"AdjudicationDate", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"PaidAmount", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"PaidDate", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"CheckNo", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCategory", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatus", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusEntity", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCodeListQualifier", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCategory1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatus1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusEntity1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCodeListQualifier1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCategory2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatus2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusEntity2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCodeListQualifier2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCategory3", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatus3", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusEntity3", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCodeListQualifier3", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCategory4", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatus4", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusEntity4", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCodeListQualifier4", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCategory5", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatus5", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusEntity5", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeClaimStatus,"ClaimStatusCodeListQualifier5", false);
            // Made visible before ExpandAll, so the expansion happens while layout is still
            // suspended and is drawn once on PerformLayout.
            tvwHeader.Visible = true;
            // ExpandAll opens every group so that all field nodes are visible on first display;
            // without it only the root labels would show, since new nodes start collapsed.
            tvwHeader.ExpandAll();
            // ResumeLayout(false) lifts the suspension without an immediate layout pass, and the
            // explicit PerformLayout right after runs a single one, so each fill keeps its
            // SuspendLayout and ResumeLayout calls paired.
            tvwHeader.ResumeLayout(false);
            tvwHeader.PerformLayout();
            // Selecting the first root assumes at least one root node was added above; an empty
            // tree would throw here.
            tvwHeader.SelectedNode = tvwHeader.Nodes[0];
        }

        /// <summary>
        /// Fills the detail tree for stored claim status. Its response group is built directly each
        /// time and is not the cached _treeNodeDetailsResponse, so the show and hide methods never
        /// touch it.
        /// </summary>
        public void FillTreeViewStoredCSDetail(TreeView tvwDetail)
        {
            // Same hide, clear and suspend sequence as the stored header fill, so calling this
            // twice on one tree still yields one copy of each group.
            tvwDetail.Visible = false;
            tvwDetail.Nodes.Clear();
            tvwDetail.SuspendLayout();
            // The stored detail tree has two roots: eight service line fields under "Service Line
            // Details", then the response group below it.
            TreeNode treeNodeDetails = tvwDetail.Nodes.Add("Service Line Details", "Service Line Details");
            treeNodeDetails.Nodes.Add("LineItemControlNo", "LineItemControlNo");
            treeNodeDetails.Nodes.Add("ProcedureIDQual", "ProcedureIDQual");
            treeNodeDetails.Nodes.Add("ProcedureId", "ProcedureId");
            treeNodeDetails.Nodes.Add("LineCharge", "LineCharge");
            treeNodeDetails.Nodes.Add("RevenueCode", "RevenueCode");
            treeNodeDetails.Nodes.Add("QuantityOfUnits", "QuantityOfUnits");
            treeNodeDetails.Nodes.Add("ServiceDateFrom", "ServiceDateFrom");
            treeNodeDetails.Nodes.Add("ServiceDateTo", "ServiceDateTo");

            // This group gets 31 children: EffectiveDate and PaidAmount, the same 24 status fields
            // as the stored header (an unsuffixed set plus sets 1 to 5), then
            // PharmacyPrescriptionNo and Modifier1 to Modifier4. None are coloured, since
            // ColorFields is not called in this method.
            TreeNode treeNodeDetailsResponse = tvwDetail.Nodes.Add("ClaimDetailsResponse", "Claim Details Response");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "EffectiveDate", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "PaidAmount", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCategory", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatus", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusEntity", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCodeListQualifier", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCategory1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatus1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusEntity1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCodeListQualifier1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCategory2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatus2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusEntity2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCodeListQualifier2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCategory3", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatus3", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusEntity3", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCodeListQualifier3", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCategory4", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatus4", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusEntity4", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCodeListQualifier4", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCategory5", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatus5", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusEntity5", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "ClaimStatusCodeListQualifier5", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "PharmacyPrescriptionNo", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "Modifier1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "Modifier2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "Modifier3", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeDetailsResponse, "Modifier4", false);
            tvwDetail.Visible = true;
            tvwDetail.ExpandAll();
            tvwDetail.ResumeLayout(false);
            tvwDetail.PerformLayout();
            // Nodes[0] is the service line group, so that group starts selected.
            tvwDetail.SelectedNode = tvwDetail.Nodes[0];
        }

        /// <summary>
        /// Fills the claim header tree. Response fields are created first and then hidden by
        /// ShowTreeViewClaimHeaderResponse when showResponseFields is false, so they can be shown
        /// again later without a rebuild.
        /// </summary>
        public void FillTreeViewClaimHeader(TreeView tvwHeader, bool showResponseFields)
        {
            // Hidden for the whole rebuild, which adds several hundred nodes once the status loops
            // are counted.
            tvwHeader.Visible = false;
            tvwHeader.Nodes.Clear();
            // The tracked list is emptied right after the tree is cleared because its entries
            // point at nodes and collections from the tree that was just discarded. Keeping them
            // would leave references into that old tree and let the list grow with every fill.
            _headerResponseNodes.Clear();
            tvwHeader.SuspendLayout();
            // Header Data mixes plain nodes and AddNode nodes. The AddNode ones here (ResponseID,
            // ResponseFlag, TransactionID) are not passed to AddHeaderResponseNode, so they are
            // never tracked and stay visible when response fields are hidden.
            TreeNode treeNodeHeader = tvwHeader.Nodes.Add("Header", "Header Data");
            treeNodeHeader.Nodes.Add("TradingPartnerID", "TradingPartnerID");
            treeNodeHeader.Nodes.Add("TradingPartnerIDQual", "TradingPartnerIDQual");
            treeNodeHeader.Nodes.Add("FileName", "FileName");
            treeNodeHeader.Nodes.Add("FileID", "FileID");
            treeNodeHeader.Nodes.Add("SendState", "SendState");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeHeader,"ResponseID", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeHeader,"ResponseFlag", false);
            treeNodeHeader.Nodes.Add("FileDate", "FileDate");
            treeNodeHeader.Nodes.Add("FileTime", "FileTime");
            treeNodeHeader.Nodes.Add("ProcessDate", "ProcessDate");
            treeNodeHeader.Nodes.Add("ProcessTime", "ProcessTime");
            treeNodeHeader.Nodes.Add("Version", "Version");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeHeader, "TransactionID", false);

            // AddNodeOptional on the tree returns the new root, which replaces the Header node
            // reference for the rest of this block.
            treeNodeHeader = HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(tvwHeader, "AddiFileData", "Additional File Level Data");
            // All fourteen children of this group go through the optional-field helper, here in
            // its node overload, and none of them is tracked, so the response toggle never hides
            // them.
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AuthInfoType");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AuthInfo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "SecurityInfoType");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "SecurityInfo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeReceiverIDType");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeReceiverID");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeDate");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeTime");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeControlNo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AckRequested");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AppSenderCode");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AppRecieverCode");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "GroupControlNo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "TransactionSetControlNo");

            // In the payer group the first four fields are always shown, including PayerEntityID
            // although it is added through AddNode. The nine fields after them are tracked and
            // toggle with the response setting.
            TreeNode treeNodePayer = tvwHeader.Nodes.Add("Payer", "Payer Information");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodePayer, "PayerEntityID", false);
            treeNodePayer.Nodes.Add("PayerName", "PayerName");
            treeNodePayer.Nodes.Add("PayerIdQual", "PayerIdQual");
            treeNodePayer.Nodes.Add("PayerID", "PayerID");
            // Each call appends one entry to _headerResponseNodes, so list order follows creation
            // order: payer fields first, then receiver, provider, and the Response group last. In
            // every group all tracked fields come after the untracked ones, so re-adding them in
            // list order rebuilds each group in the order it was created.
            AddHeaderResponseNode(treeNodePayer, "PayerContact");
            AddHeaderResponseNode(treeNodePayer, "PayerPhone");
            AddHeaderResponseNode(treeNodePayer, "PayerExt");
            AddHeaderResponseNode(treeNodePayer, "PayerFax");
            AddHeaderResponseNode(treeNodePayer, "PayerEmail");
            AddHeaderResponseNode(treeNodePayer, "PayerEDIAccessNo");
            AddHeaderResponseNode(treeNodePayer, "PayerTraceID");
            AddHeaderResponseNode(treeNodePayer, "PayerReceivedDate");
            AddHeaderResponseNode(treeNodePayer, "PayerProcessDate");
            
            // The receiver group keeps six name and ID fields visible at all times;
            // ClaimTransactionBatchNo and everything after it are response fields.
            TreeNode treeNodeReceiver = tvwHeader.Nodes.Add("Receiver", "Receiver Information");
            treeNodeReceiver.Nodes.Add("ReceiverName", "ReceiverName");
            treeNodeReceiver.Nodes.Add("ReceiverFirstName", "ReceiverFirstName");
            treeNodeReceiver.Nodes.Add("ReceiverMiddleName", "ReceiverMiddleName");
            treeNodeReceiver.Nodes.Add("ReceiverSuffix", "ReceiverSuffix");
            treeNodeReceiver.Nodes.Add("ReceiverIDQual", "ReceiverIDQual");
            treeNodeReceiver.Nodes.Add("ReceiverID", "ReceiverID");
            AddHeaderResponseNode(treeNodeReceiver, "ClaimTransactionBatchNo");

            // Ten status groups of 12 fields each, 120 in all, plus the status message field added
            // only for group 1, 121 in total.
            for (int i = 1; i <= 10; i++)
            {
                // For i = 3 this loop adds ReceiverSTC3EffectiveDate through
                // ReceiverSTC3TotalSubmittedCharges. The suffixes 1 to 3 inside a name, as in
                // StatusCategory2, number the status triples within one group and are separate
                // from the group number i.
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}EffectiveDate");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}StatusCategory1");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}Status1");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}EntityID1");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}StatusCategory2");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}Status2");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}EntityID2");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}StatusCategory3");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}Status3");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}EntityID3");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}ActionCode");
                // For i = 1 and i = 2 this builds exactly the text held in
                // ReceiverSTC1TotalSubmittedCharges and ReceiverSTC2TotalSubmittedCharges.
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}TotalSubmittedCharges");
                // Only the first group carries a status message column.
                if (i == 1)
                {
                    AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}ReceiverStatusMessage");
                }
            }
            // The four totals are added once after the loop, so they follow the last group's
            // fields. With the batch number before the loop, the receiver group tracks 126
            // response fields: 1 + 121 + 4.
            AddHeaderResponseNode(treeNodeReceiver, "ReceiverTotalAcceptedQty");
            AddHeaderResponseNode(treeNodeReceiver, "ReceiverTotalRejectedQty");
            AddHeaderResponseNode(treeNodeReceiver, "ReceiverTotalAcceptedAmt");
            AddHeaderResponseNode(treeNodeReceiver, "ReceiverTotalRejectedAmt");
            
            // The provider group mirrors the receiver layout, with six always-visible fields and a
            // trace ID before its loop.
            TreeNode treeNodeProvider = tvwHeader.Nodes.Add("Provider", "Provider Information");
            treeNodeProvider.Nodes.Add("ProviderName", "ProviderName");
            treeNodeProvider.Nodes.Add("ProviderFirstName", "ProviderFirstName");
            treeNodeProvider.Nodes.Add("ProviderMiddleName", "ProviderMiddleName");
            treeNodeProvider.Nodes.Add("ProviderSuffix", "ProviderSuffix");
            treeNodeProvider.Nodes.Add("ProviderIDQual", "ProviderIDQual");
            treeNodeProvider.Nodes.Add("ProviderID", "ProviderID");
            AddHeaderResponseNode(treeNodeProvider, "ProviderInfoTraceID");

            // Same layout as the receiver loop: 10 times 12 fields, plus one message field for
            // group 1.
            for (int i = 1; i <= 10; i++)
            {
                // For i = 10 the names run from ProviderSTC10EffectiveDate to
                // ProviderSTC10TotalSubmittedCharges; only i = 1 also adds
                // ProviderSTC1ProviderStatusMessage below.
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}EffectiveDate");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}StatusCategory1");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}Status1");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}EntityID1");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}StatusCategory2");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}Status2");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}EntityID2");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}StatusCategory3");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}Status3");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}EntityID3");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}ActionCode");
                // For i = 1 and i = 2 this text equals ProviderSTC1TotalSubmittedCharges and
                // ProviderSTC2TotalSubmittedCharges.
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}TotalSubmittedCharges");
                if (i == 1)
                {
                    AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}ProviderStatusMessage");
                }
            }
            // Ten single fields follow the loop, so the provider group tracks 132 response fields:
            // one trace ID, 121 from the loop and these ten.
            AddHeaderResponseNode(treeNodeProvider, "ProviderStateLicenseNo");
            AddHeaderResponseNode(treeNodeProvider, "ProviderUPINNo");
            AddHeaderResponseNode(treeNodeProvider, "ProviderCommercialNo");
            AddHeaderResponseNode(treeNodeProvider, "ProviderLocationNo");
            AddHeaderResponseNode(treeNodeProvider, "ProviderSSN");
            AddHeaderResponseNode(treeNodeProvider, "ProviderFedTaxID");
            AddHeaderResponseNode(treeNodeProvider, "ProviderTotalAcceptedQty");
            AddHeaderResponseNode(treeNodeProvider, "ProviderTotalRejectedQty");
            AddHeaderResponseNode(treeNodeProvider, "ProviderTotalAcceptedAmt");
            AddHeaderResponseNode(treeNodeProvider, "ProviderTotalRejectedAmt");

            // The subscriber, dependent and claim groups contain only plain nodes, none of them
            // tracked, so ShowTreeViewClaimHeaderResponse leaves them alone.
            TreeNode treeNodeSubscriber = tvwHeader.Nodes.Add("Subscriber", "Subscriber Information");
            treeNodeSubscriber.Nodes.Add("SubscriberSex", "SubscriberSex");
            treeNodeSubscriber.Nodes.Add("SubscriberBirthDate", "SubscriberBirthDate");
            treeNodeSubscriber.Nodes.Add("SubscriberName", "SubscriberName");
            treeNodeSubscriber.Nodes.Add("SubscriberFirstName", "SubscriberFirstName");
            treeNodeSubscriber.Nodes.Add("SubscriberMiddleName", "SubscriberMiddleName");
            treeNodeSubscriber.Nodes.Add("SubscriberSuffix", "SubscriberSuffix");
            treeNodeSubscriber.Nodes.Add("SubscriberIDQual", "SubscriberIDQual");
            treeNodeSubscriber.Nodes.Add("SubscriberID", "SubscriberID");

            TreeNode treeNodeDependent = tvwHeader.Nodes.Add("Dependent", "Dependent Information");
            treeNodeDependent.Nodes.Add("DependentSex", "DependentSex");
            treeNodeDependent.Nodes.Add("DependentBirthDate", "DependentBirthDate");
            treeNodeDependent.Nodes.Add("DependentName", "DependentName");
            treeNodeDependent.Nodes.Add("DependentFirstName", "DependentFirstName");
            treeNodeDependent.Nodes.Add("DependentMiddleName", "DependentMiddleName");
            treeNodeDependent.Nodes.Add("DependentSuffix", "DependentSuffix");
            treeNodeDependent.Nodes.Add("DependentIDQual", "DependentIDQual");
            treeNodeDependent.Nodes.Add("DependentID", "DependentID");

            TreeNode treeNodeClaim = tvwHeader.Nodes.Add("Claim", "Claim Information");
            // TraceNumber leads this group here and in the import variant, but the stored header's
            // claim group has no such field.
            treeNodeClaim.Nodes.Add("TraceNumber", "TraceNumber");
            treeNodeClaim.Nodes.Add("PayerClaimNo", "PayerClaimNo");
            treeNodeClaim.Nodes.Add("BillType", "BillType");
            treeNodeClaim.Nodes.Add("MedicalRecordNo", "MedicalRecordNo");
            treeNodeClaim.Nodes.Add("PatientControlNo", "PatientControlNo");
            treeNodeClaim.Nodes.Add("GroupNo", "GroupNo");
            treeNodeClaim.Nodes.Add("LocationNo", "LocationNo");
            treeNodeClaim.Nodes.Add("PharmacyPrescriptionNo", "PharmacyPrescriptionNo");
            treeNodeClaim.Nodes.Add("ClaimNo", "ClaimNo");
            treeNodeClaim.Nodes.Add("ClaimCharges", "ClaimCharges");
            treeNodeClaim.Nodes.Add("ServiceDateFrom", "ServiceDateFrom");
            treeNodeClaim.Nodes.Add("ServiceDateTo", "ServiceDateTo");
            // Must run after every section is added so the Response group lands last, and before
            // ShowTreeViewClaimHeaderResponse, which acts on every tracked node.
            FillResponseTreeNode(tvwHeader);
            // At this point the tracked entries come to 268: nine payer, 126 receiver, 132
            // provider, and the Response group as one entry. With false, all 268 are detached
            // before the tree is shown. With true, each one is already in its collection, so
            // Contains finds it and nothing is added.
            ShowTreeViewClaimHeaderResponse(showResponseFields);

            tvwHeader.Visible = true;
            // Expanding after the toggle only affects groups still attached; detached response
            // nodes are not in the tree at this moment.
            tvwHeader.ExpandAll();
            tvwHeader.ResumeLayout(false);
            tvwHeader.PerformLayout();
            tvwHeader.SelectedNode = tvwHeader.Nodes[0];
        }

        /// <summary>
        /// Rebuilds the header's Response group and adds it to the tracked response nodes, after
        /// the payer, receiver and provider response fields of the same fill.
        /// </summary>
        private void FillResponseTreeNode(TreeView tvwHeader)
        {
            // Added as a root after the claim group, which makes it the last root. It gets 18
            // unnumbered fields, 153 from the loop and VoucherID, 172 children in all.
            TreeNode treeNodeResponse = tvwHeader.Nodes.Add("Response", "Response");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "StatusCategory", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "Status", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "EntityID", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "EffectiveDate", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "ActionCode", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "AdjudicationDate", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "PaidAmount", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "PaidDate", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "CheckNo", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "PaymentMethod", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "AddStatusCategory1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "AddStatus1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "AddEntityID1", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "AddStatusCategory2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "AddStatus2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "AddEntityID2", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "SubmittedCharges", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "StatusMessage", false);
            // Unnumbered fields above make up the first status entry, so the loop starts at 2:
            // nine repeats of 17 fields, 153 nodes in all.
            for (int i = 2; i <= 10; i++)
            {
                // For i = 2 the names run from STC2StatusCategory to STC2StatusMessage. The
                // numbered sets have no PaymentMethod field, which only the unnumbered set
                // carries, and they place ActionCode near their end rather than after
                // EffectiveDate.
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}StatusCategory", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}Status", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}EntityID", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}EffectiveDate", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}AdjudicationDate", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}PaidAmount", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}PaidDate", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}CheckNo", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}AddStatusCategory1", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}AddStatus1", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}AddEntityID1", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}AddStatusCategory2", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}AddStatus2", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}AddEntityID2", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}ActionCode", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}SubmittedCharges", false);
                HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, $"STC{i}StatusMessage", false);
            }
            // Added after the loop, so VoucherID is the last of the 172 fields.
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeResponse, "VoucherID", false);
            // Colouring the group reaches all 172 fields because they are its direct children;
            // with the colour flag off the call returns at once.
            ColorFields(treeNodeResponse);
            treeNodeResponse.ExpandAll();
            // The whole Response group is tracked as one entry against the tree's root collection,
            // so the show and hide logic removes or restores it as a unit.
            _headerResponseNodes.Add(new ResponseField(treeNodeResponse, tvwHeader.Nodes));
        }

        /// <summary>
        /// Adds a response-only field under parent, records the node with its parent collection so
        /// ShowTreeViewClaimHeaderResponse can later detach and restore it, and colours it when
        /// that option is on.
        /// </summary>
        private void AddHeaderResponseNode(TreeNode parent, string nodeText)
        {
            // The node is created by the same AddNode call with false that adds untracked fields
            // elsewhere; what turns it into a toggleable field is only the list entry on the next
            // line.
            TreeNode node = HIPAAUtilities.Database.SQLSetupUtil.AddNode(parent, nodeText, false);
            // The entry stores parent.Nodes, the parent's child collection, rather than the parent
            // node. Showing therefore needs only Contains and Add on that collection and never has
            // to search the tree.
            _headerResponseNodes.Add(new ResponseField(node, parent.Nodes));
            // Colour is applied field by field here, whereas the Response group is coloured once
            // as a whole in FillResponseTreeNode.
            ColorFields(node);
        }

        /// <summary>
        /// Variant of the header fill for data import: the Id and ClaimNo key columns are marked
        /// required, qualifier fields use default-value nodes, and the status message fields are
        /// left out. Unlike the other fills it does not expand the tree.
        /// </summary>
        public void FillTreeViewClaimHeaderForDataImport(TreeView tvwHeader, bool showResponseFields)
        {
            // Same clear-and-rebuild order as FillTreeViewClaimHeader, including emptying the
            // tracked list before any new response field is added.
            tvwHeader.Visible = false;
            tvwHeader.Nodes.Clear();
            _headerResponseNodes.Clear();
            tvwHeader.SuspendLayout();

            TreeNode treeNodeHeader = tvwHeader.Nodes.Add("Header", "Header Data");
            // The label shows the user this column is the primary key; the node's Name is still
            // "Id", and the mapping matches on that.
            HIPAAUtilities.Database.SQLSetupUtil.SetRequired(treeNodeHeader.Nodes.Add("Id", "Id(Primary key)"));
            // TradingPartnerID is marked required as well, so three nodes in this tree go through
            // SetRequired: Id, TradingPartnerID and ClaimNo.
            HIPAAUtilities.Database.SQLSetupUtil.SetRequired(treeNodeHeader.Nodes.Add("TradingPartnerID", "TradingPartnerID"));
            treeNodeHeader.Nodes.Add("TradingPartnerIDQual", "TradingPartnerIDQual");
            treeNodeHeader.Nodes.Add("FileName", "FileName");
            treeNodeHeader.Nodes.Add("FileID", "FileID");
            treeNodeHeader.Nodes.Add("SendState", "SendState");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeHeader, "ResponseID", false);
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeHeader, "ResponseFlag", false);
            treeNodeHeader.Nodes.Add("FileDate", "FileDate");
            treeNodeHeader.Nodes.Add("FileTime", "FileTime");
            treeNodeHeader.Nodes.Add("ProcessDate", "ProcessDate");
            treeNodeHeader.Nodes.Add("ProcessTime", "ProcessTime");
            treeNodeHeader.Nodes.Add("Version", "Version");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodeHeader, "TransactionID", false);

            // Reuses the variable, so the lines below fill the optional file-level group, not
            // Header Data.
            treeNodeHeader = HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(tvwHeader, "AddiFileData", "Additional File Level Data");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AuthInfoType");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AuthInfo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "SecurityInfoType");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "SecurityInfo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeReceiverIDType");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeReceiverID");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeDate");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeTime");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "InterchangeControlNo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AckRequested");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AppSenderCode");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "AppRecieverCode");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "GroupControlNo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNodeOptional(treeNodeHeader, "TransactionSetControlNo");
            
            TreeNode treeNodePayer = tvwHeader.Nodes.Add("Payer", "Payer Information");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(treeNodePayer, "PayerEntityID", false);
            treeNodePayer.Nodes.Add("PayerName", "PayerName");
            // A default-value node, unlike the plain qualifier node in FillTreeViewClaimHeader.
            HIPAAUtilities.Database.SQLSetupUtil.AddDefaultNode(treeNodePayer, "PayerIdQual", "PayerIdQual");
            treeNodePayer.Nodes.Add("PayerID", "PayerID");
            AddHeaderResponseNode(treeNodePayer, "PayerContact");
            AddHeaderResponseNode(treeNodePayer, "PayerPhone");
            AddHeaderResponseNode(treeNodePayer, "PayerExt");
            AddHeaderResponseNode(treeNodePayer, "PayerFax");
            AddHeaderResponseNode(treeNodePayer, "PayerEmail");
            AddHeaderResponseNode(treeNodePayer, "PayerEDIAccessNo");
            AddHeaderResponseNode(treeNodePayer, "PayerTraceID");
            AddHeaderResponseNode(treeNodePayer, "PayerReceivedDate");
            AddHeaderResponseNode(treeNodePayer, "PayerProcessDate");

            TreeNode treeNodeReceiver = tvwHeader.Nodes.Add("Receiver", "Receiver Information");
            treeNodeReceiver.Nodes.Add("ReceiverName", "ReceiverName");
            treeNodeReceiver.Nodes.Add("ReceiverFirstName", "ReceiverFirstName");
            treeNodeReceiver.Nodes.Add("ReceiverMiddleName", "ReceiverMiddleName");
            treeNodeReceiver.Nodes.Add("ReceiverSuffix", "ReceiverSuffix");
            HIPAAUtilities.Database.SQLSetupUtil.AddDefaultNode(treeNodeReceiver, "ReceiverIDQual", "ReceiverIDQual");
            treeNodeReceiver.Nodes.Add("ReceiverID", "ReceiverID");
            // Tracked receiver fields in this variant total 125: the batch number, 120 from the
            // loop and four totals.
            AddHeaderResponseNode(treeNodeReceiver, "ClaimTransactionBatchNo");
            // Unlike FillTreeViewClaimHeader, there is no group-1 status message field here, so
            // each group has exactly 12 fields, 120 in all.
            for (int i = 1; i <= 10; i++)
            {
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}EffectiveDate");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}StatusCategory1");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}Status1");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}EntityID1");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}StatusCategory2");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}Status2");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}EntityID2");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}StatusCategory3");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}Status3");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}EntityID3");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}ActionCode");
                AddHeaderResponseNode(treeNodeReceiver, $"ReceiverSTC{i}TotalSubmittedCharges");
            }
            AddHeaderResponseNode(treeNodeReceiver, "ReceiverTotalAcceptedQty");
            AddHeaderResponseNode(treeNodeReceiver, "ReceiverTotalRejectedQty");
            AddHeaderResponseNode(treeNodeReceiver, "ReceiverTotalAcceptedAmt");
            AddHeaderResponseNode(treeNodeReceiver, "ReceiverTotalRejectedAmt");
            
            TreeNode treeNodeProvider = tvwHeader.Nodes.Add("Provider", "Provider Information");
            treeNodeProvider.Nodes.Add("ProviderName", "ProviderName");
            treeNodeProvider.Nodes.Add("ProviderFirstName", "ProviderFirstName");
            treeNodeProvider.Nodes.Add("ProviderMiddleName", "ProviderMiddleName");
            treeNodeProvider.Nodes.Add("ProviderSuffix", "ProviderSuffix");
            HIPAAUtilities.Database.SQLSetupUtil.AddDefaultNode(treeNodeProvider, "ProviderIDQual", "ProviderIDQual");
            treeNodeProvider.Nodes.Add("ProviderID", "ProviderID");
            AddHeaderResponseNode(treeNodeProvider, "ProviderInfoTraceID");
            // The provider loop also has 12 fields per group and no message field, so this variant
            // tracks 131 provider fields. With nine payer fields, 125 receiver fields and the
            // Response group, that is 266 entries in all.
            for (int i = 1; i <= 10; i++)
            {
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}EffectiveDate");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}StatusCategory1");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}Status1");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}EntityID1");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}StatusCategory2");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}Status2");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}EntityID2");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}StatusCategory3");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}Status3");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}EntityID3");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}ActionCode");
                AddHeaderResponseNode(treeNodeProvider, $"ProviderSTC{i}TotalSubmittedCharges");
            }
            AddHeaderResponseNode(treeNodeProvider, "ProviderStateLicenseNo");
            AddHeaderResponseNode(treeNodeProvider, "ProviderUPINNo");
            AddHeaderResponseNode(treeNodeProvider, "ProviderCommercialNo");
            AddHeaderResponseNode(treeNodeProvider, "ProviderLocationNo");
            AddHeaderResponseNode(treeNodeProvider, "ProviderSSN");
            AddHeaderResponseNode(treeNodeProvider, "ProviderFedTaxID");
            AddHeaderResponseNode(treeNodeProvider, "ProviderTotalAcceptedQty");
            AddHeaderResponseNode(treeNodeProvider, "ProviderTotalRejectedQty");
            AddHeaderResponseNode(treeNodeProvider, "ProviderTotalAcceptedAmt");
            AddHeaderResponseNode(treeNodeProvider, "ProviderTotalRejectedAmt");
            
            TreeNode treeNodeSubscriber = tvwHeader.Nodes.Add("Subscriber", "Subscriber Information");
            treeNodeSubscriber.Nodes.Add("SubscriberSex", "SubscriberSex");
            treeNodeSubscriber.Nodes.Add("SubscriberBirthDate", "SubscriberBirthDate");
            treeNodeSubscriber.Nodes.Add("SubscriberName", "SubscriberName");
            treeNodeSubscriber.Nodes.Add("SubscriberFirstName", "SubscriberFirstName");
            treeNodeSubscriber.Nodes.Add("SubscriberMiddleName", "SubscriberMiddleName");
            treeNodeSubscriber.Nodes.Add("SubscriberSuffix", "SubscriberSuffix");
            HIPAAUtilities.Database.SQLSetupUtil.AddDefaultNode(treeNodeSubscriber, "SubscriberIDQual", "SubscriberIDQual");
            treeNodeSubscriber.Nodes.Add("SubscriberID", "SubscriberID");

            TreeNode treeNodeDependent = tvwHeader.Nodes.Add("Dependent", "Dependent Information");
            treeNodeDependent.Nodes.Add("DependentSex", "DependentSex");
            treeNodeDependent.Nodes.Add("DependentBirthDate", "DependentBirthDate");
            treeNodeDependent.Nodes.Add("DependentName", "DependentName");
            treeNodeDependent.Nodes.Add("DependentFirstName", "DependentFirstName");
            treeNodeDependent.Nodes.Add("DependentMiddleName", "DependentMiddleName");
            treeNodeDependent.Nodes.Add("DependentSuffix", "DependentSuffix");
            HIPAAUtilities.Database.SQLSetupUtil.AddDefaultNode(treeNodeDependent, "DependentIDQual", "DependentIDQual");
            treeNodeDependent.Nodes.Add("DependentID", "DependentID");

            TreeNode treeNodeClaim = tvwHeader.Nodes.Add("Claim", "Claim Information");
            treeNodeClaim.Nodes.Add("TraceNumber", "TraceNumber");
            treeNodeClaim.Nodes.Add("PayerClaimNo", "PayerClaimNo");
            treeNodeClaim.Nodes.Add("BillType", "BillType");
            treeNodeClaim.Nodes.Add("MedicalRecordNo", "MedicalRecordNo");
            treeNodeClaim.Nodes.Add("PatientControlNo", "PatientControlNo");
            treeNodeClaim.Nodes.Add("GroupNo", "GroupNo");
            treeNodeClaim.Nodes.Add("LocationNo", "LocationNo");
            treeNodeClaim.Nodes.Add("PharmacyPrescriptionNo", "PharmacyPrescriptionNo");
            // The claim number is the header key that detail rows point to through ClaimID in
            // FillTreeViewClaimDetailForDataImport.
            HIPAAUtilities.Database.SQLSetupUtil.SetRequired(treeNodeClaim.Nodes.Add("ClaimNo", "ClaimNo (Key)"));
            treeNodeClaim.Nodes.Add("ClaimCharges", "ClaimCharges");
            treeNodeClaim.Nodes.Add("ServiceDateFrom", "ServiceDateFrom");
            treeNodeClaim.Nodes.Add("ServiceDateTo", "ServiceDateTo");
            // This is the same Response group builder as in the non-import fill, so the import
            // header still contains StatusMessage and STC2StatusMessage to STC10StatusMessage,
            // although the receiver and provider status message fields are absent.
            FillResponseTreeNode(tvwHeader);
            // Runs before the tree is made visible, so with false the response fields are detached
            // before the user ever sees them.
            ShowTreeViewClaimHeaderResponse(showResponseFields);

            // No ExpandAll here, so the import tree opens collapsed apart from the Response group,
            // which expanded itself.
            tvwHeader.Visible = true;
            tvwHeader.ResumeLayout(false);
            tvwHeader.PerformLayout();
            tvwHeader.SelectedNode = tvwHeader.Nodes[0];
        }

        /// <summary>
        /// Detail tree for data import. ClaimID is required because it links each line to the
        /// header key. Response fields come from the shared cached group.
        /// </summary>
        public void FillTreeViewClaimDetailForDataImport(TreeView tvwDetail, bool showResponseFields)
        {
            tvwDetail.Visible = false;
            tvwDetail.Nodes.Clear();
            tvwDetail.SuspendLayout();

            // The root key here is "ClaimDetails", not the "Service Line Details" used by the
            // stored detail fill, so the two detail layouts do not share that group name.
            TreeNode treeNodeDetails = tvwDetail.Nodes.Add("ClaimDetails", "Claim Details");
            // Required because line rows can only be tied to a header row through this column.
            HIPAAUtilities.Database.SQLSetupUtil.SetRequired(treeNodeDetails.Nodes.Add("ClaimID", "ClaimID (Header Table's Key)"));
            treeNodeDetails.Nodes.Add("LineItemControlNo", "LineItemControlNo");
            // Only the procedure qualifier uses a default-value node in this tree;
            // FillTreeViewClaimDetail adds the same field as a plain node.
            HIPAAUtilities.Database.SQLSetupUtil.AddDefaultNode(treeNodeDetails, "ProcedureIDQual", "ProcedureIDQual");
            treeNodeDetails.Nodes.Add("ProcedureID", "ProcedureID");
            treeNodeDetails.Nodes.Add("LineCharge", "LineCharge");
            treeNodeDetails.Nodes.Add("RevenueCode", "RevenueCode");
            treeNodeDetails.Nodes.Add("QuantityOfUnits", "QuantityOfUnits");
            treeNodeDetails.Nodes.Add("ServiceDateFrom", "ServiceDateFrom");
            treeNodeDetails.Nodes.Add("ServiceDateTo", "ServiceDateTo");

            // Must be called after Nodes.Clear so that re-adding the cached group cannot hit a
            // node that is still attached.
            FillTreeViewClaimDetailsResponse(tvwDetail, showResponseFields);

            // There is no ExpandAll here, so the Claim Details group starts collapsed, while the
            // response group was expanded by the builder when it was first created.
            tvwDetail.Visible = true;
            tvwDetail.ResumeLayout(false);
            tvwDetail.PerformLayout();
            // Nodes[0] is Claim Details, which is present whatever showResponseFields is, so this
            // selection does not depend on the response group being shown.
            tvwDetail.SelectedNode = tvwDetail.Nodes[0];
        }
       
        /// <summary>
        /// Detail tree for the claim mapping screen. Same as the import variant but without the
        /// ClaimID key node or default-value qualifier, and it is fully expanded.
        /// </summary>
        public void FillTreeViewClaimDetail(TreeView tvwDetail, bool showResponseFields)
        {
            tvwDetail.Visible = false;
            tvwDetail.Nodes.Clear();
            tvwDetail.SuspendLayout();
            
            // The same eight line fields as the import variant, minus ClaimID, and with
            // ProcedureIDQual as a plain node.
            TreeNode treeNodeDetails = tvwDetail.Nodes.Add("ClaimDetails", "Claim Details");
            treeNodeDetails.Nodes.Add("LineItemControlNo", "LineItemControlNo");
            treeNodeDetails.Nodes.Add("ProcedureIDQual", "ProcedureIDQual");
            treeNodeDetails.Nodes.Add("ProcedureID", "ProcedureID");
            treeNodeDetails.Nodes.Add("LineCharge", "LineCharge");
            treeNodeDetails.Nodes.Add("RevenueCode", "RevenueCode");
            treeNodeDetails.Nodes.Add("QuantityOfUnits", "QuantityOfUnits");
            treeNodeDetails.Nodes.Add("ServiceDateFrom", "ServiceDateFrom");
            treeNodeDetails.Nodes.Add("ServiceDateTo", "ServiceDateTo");

            // The cached response group is one node object shared by this method and the import
            // variant. Since a node can be in only one collection at a time, it can appear in only
            // one detail tree at once.
            FillTreeViewClaimDetailsResponse(tvwDetail, showResponseFields);

            tvwDetail.Visible = true;
            // ExpandAll here also opens the response group whenever it is attached.
            tvwDetail.ExpandAll();
            tvwDetail.ResumeLayout(false);
            tvwDetail.PerformLayout();
            tvwDetail.SelectedNode = tvwDetail.Nodes[0];
        }

        /// <summary>
        /// Toggles the header response fields without rebuilding the tree. Hiding removes each
        /// tracked node from its parent collection; showing re-adds only those not already present,
        /// so calling it twice with true never duplicates a node. Re-added nodes go to the end of
        /// their parent's collection, so after a hide and show the response fields follow the input
        /// fields instead of their original interleaved position.
        /// </summary>
        public void ShowTreeViewClaimHeaderResponse(bool showResponseFields)
        {
            // Hiding walks every tracked entry, which after a claim header fill means 268 or 266
            // entries, the whole Response group counting as one.
            if (!showResponseFields)
            {
                foreach (ResponseField responseField in _headerResponseNodes)
                {
                    // Each detached field is also unchecked by RemoveResponseFromTree, so when
                    // shown again it comes back unchecked even if it was checked before hiding.
                    RemoveResponseFromTree(responseField.Field);
                }
            }
            else
            {
                // Showing keeps no record of which entries were hidden; it tests each one, so
                // after any mix of hide and show calls every tracked node ends up attached exactly
                // once.
                foreach (ResponseField responseField in _headerResponseNodes)
                {
                    // Contains guards against adding a node that is still attached, since a
                    // TreeNode can belong to only one collection and Add would throw for a node
                    // that already has a parent.
                    if (!responseField.ParentCollection.Contains(responseField.Field))
                    {
                        // Entries are re-added in list order; the Response group goes back into
                        // the root collection and therefore ends up last among the roots, where it
                        // was built.
                        responseField.ParentCollection.Add(responseField.Field);
                    }
                }
            }
        }

        /// <summary>
        /// Colours a node and its direct children only; grandchildren keep their default colour.
        /// When the constructor flag is false, response fields look like any other field.
        /// </summary>
        private void ColorFields(TreeNode nodeToColor)
        {
            // The early return leaves ForeColor untouched, so nodes keep the tree's default text
            // colour.
            if (!_showResponseInDifferentColor)
                return;

            // A fixed colour for every response field in every tree.
            Color color = Color.MidnightBlue;
            // A node's ForeColor does not carry over to its children, which is why the loop below
            // sets each direct child separately.
            nodeToColor.ForeColor = color;
            foreach (TreeNode node in nodeToColor.Nodes)
            {
                node.ForeColor = color;
            }
        }

        /// <summary>
        /// Builds the detail response group once and caches it in _treeNodeDetailsResponse; later
        /// calls only attach or detach that cached node. Because the cache outlives a Nodes.Clear
        /// on the tree, a second fill call finds the node non-null and re-adds the same instance
        /// rather than building a new one.
        /// </summary>
        public void FillTreeViewClaimDetailsResponse(TreeView tvwDetail, bool showResponseFields)
        {
            // Hiding detaches the cached group but leaves the field non-null, so the next call
            // with true takes the else branch and re-adds the same node.
            if (!showResponseFields)
            {
                // Nothing to hide when the group was never built, which is the case until this
                // method first runs with showResponseFields true.
                if (_treeNodeDetailsResponse != null)
                {
                    // The group is detached whole, and its fields are unchecked along with it.
                    RemoveResponseFromTree(_treeNodeDetailsResponse);
                }
            }
            else
            {
                // This null check alone decides between building and reusing, so the group is
                // built at most once per instance, on the first call with true.
                if (_treeNodeDetailsResponse == null)
                {
                    // Name and text match the stored-detail variant's response group, so both
                    // trees expose the same group key.
                    _treeNodeDetailsResponse = tvwDetail.Nodes.Add("ClaimDetailsResponse", "Claim Details Response");
                    // Compared with the header Response group, this unnumbered set has
                    // CodeListQualifier fields and BilledAmount, and it has no AdjudicationDate,
                    // PaidDate, CheckNo or PaymentMethod.
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "StatusCategory", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "Status", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "EntityID", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "CodeListQualifier", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "EffectiveDate", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "ActionCode", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "BilledAmount", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "PaidAmount", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "AddStatusCategory1", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "AddStatus1", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "AddEntityID1", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "AddCodeListQualifier1", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "AddStatusCategory2", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "AddStatus2", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "AddEntityID2", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "AddCodeListQualifier2", false);
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "Message", false);
                    // The unnumbered fields above stand for the first status entry, so numbered
                    // ones start at 2. Each of the nine repeats adds 17 fields, giving 153 here
                    // plus 17 before and one after, 171 children in all.
                    for (int i = 2; i <= 10; i++)
                    {
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}StatusCategory", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}Status", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}EntityID", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}CodeListQualifier", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}EffectiveDate", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}ActionCode", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}BilledAmount", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}PaidAmount", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}AddStatusCategory1", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}AddStatus1", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}AddEntityID1", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}AddCodeListQualifier1", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}AddStatusCategory2", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}AddStatus2", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}AddEntityID2", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}AddCodeListQualifier2", false);
                        HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, $"STC{i}Message", false);
                    }
                    // Added after the loop, so it comes last among the response fields.
                    HIPAAUtilities.Database.SQLSetupUtil.AddNode(_treeNodeDetailsResponse, "PharmacyPrescriptionNo", false);
                    // All 171 fields are direct children, so ColorFields colours every one, and
                    // that colour stays with the node objects each time the cached group is
                    // re-added.
                    ColorFields(_treeNodeDetailsResponse);
                    _treeNodeDetailsResponse.ExpandAll();
                }
                else
                {
                   // Re-attaches the cached group. This runs after the caller cleared the tree, so
                   // the node has no parent here and Add succeeds; if the group were already
                   // attached, this Add would fail because a node cannot sit in two collections.
                   tvwDetail.Nodes.Add(_treeNodeDetailsResponse);
                }
            }
        }

        /// <summary>
        /// Used by both toggles. The header toggle passes single fields or the whole Response
        /// group, and the detail toggle passes the cached detail group.
        /// </summary>
        private void RemoveResponseFromTree(TreeNode treeNodeResponse)
        {
            // Detaches the node but keeps the object, so a later show call can re-add the same
            // node with its children and colours intact. Checks are cleared after removal so a
            // hidden response column is never left selected for mapping; only the node and its
            // direct children are unchecked, because response groups here are one level deep.
            treeNodeResponse.Remove();
            // Unchecking after Remove still works because the node object stays alive and is
            // reused when shown again.
            treeNodeResponse.Checked = false;
            // For a group this unchecks every field under it, 172 for the header Response group or
            // 171 for the detail group; for a single header field it reaches only whatever
            // children that field has.
            foreach (TreeNode responseNode in treeNodeResponse.Nodes)
            {
                responseNode.Checked = false;
            }
        }

        /// <summary>
        /// Flat list of response columns, all at root level with no grouping. The numbered status
        /// fields stop at 3, and there is no suffix 1.
        /// </summary>
        public void FillTreeViewResponseCMHeader(TreeView tvwHeader)
        {
            // Unlike the grouped fills, fields are added through 49 calls to the TreeView overload
            // of AddNode, in the order written. No node here is tracked or coloured, so
            // ShowTreeViewClaimHeaderResponse has no effect on this tree.
            tvwHeader.Visible = false;
            tvwHeader.Nodes.Clear();
            tvwHeader.SuspendLayout();

            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader,"ID");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ReceiverStatusCategory");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ReceiverStatus");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ReceiverStatusEntity");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "BillProvID");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "BillProvStatusCategory");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "BillProvStatus");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "BillProvStatusEntity");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "SubscriberID");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "SubscriberIDType");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "SubscriberLast");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "SubscriberFirst");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "SubscriberMiddle");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "SubscriberSuffix");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "SubscriberDOB");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "SubscriberSex");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PatientID");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PatientIDType");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PatientLast");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PatientFirst");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PatientMiddle");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PatientSuffix");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PatientDOB");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PatientSex");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimNo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimType");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "Amount");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PayerClaimControlNumber");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "MedicalRecordNumber");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "TypeOfBill");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ServiceDateFrom");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ServiceDateTo");
            // The status fields here come in three sets of four: ClaimStatusCategory, ClaimStatus,
            // ClaimStatusEntity and ClaimStatusCodeListQualifier unsuffixed, then the same four
            // with 2 and with 3.
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatusCategory");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatus");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatusEntity");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatusCodeListQualifier");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatusCategory2");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatus2");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatusEntity2");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatusCodeListQualifier2");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatusCategory3");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatus3");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatusEntity3");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "ClaimStatusCodeListQualifier3");
            // Five payment and date fields close the list after the status sets.
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "EffectiveDate");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "AdjudicationDate");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PaidAmount");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "PaidDate");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwHeader, "CheckNo");

            // The same closing sequence as the other fills; SelectedNode takes whatever node the
            // tree holds first, so the calls above must have added at least one.
            tvwHeader.Visible = true;
            tvwHeader.ExpandAll();
            tvwHeader.ResumeLayout(false);
            tvwHeader.PerformLayout();
            tvwHeader.SelectedNode = tvwHeader.Nodes[0];
        }

        /// <summary>
        /// Flat list of line-level response columns; ClaimID links each line to its header row.
        /// </summary>
        public void FillTreeViewResponseCMDetails(TreeView tvwDetail)
        {
            // Rebuilt from scratch on each call through 28 calls to the TreeView overload of
            // AddNode, with no tracked or cached nodes, so it can be called any number of times on
            // any tree.
            tvwDetail.Visible = false;
            tvwDetail.Nodes.Clear();
            tvwDetail.SuspendLayout();

            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "LineID");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "LineNumber");
            // ClaimID sits third, after the two line identifiers, and is not marked required here,
            // unlike the ClaimID node in the import detail tree.
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimID");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ServiceDateFrom");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ServiceDateTo");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ProcedureCode");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ProcedureQual");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "RevenueCode");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "Amount");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "Quantity");
            // The same three sets of four status fields as the flat header, followed by
            // EffectiveDate, PaidAmount and four modifier fields.
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatusCategory");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatus");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatusEntity");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatusCodeListQualifier");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatusCategory2");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatus2");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatusEntity2");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatusCodeListQualifier2");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatusCategory3");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatus3");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatusEntity3");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "ClaimStatusCodeListQualifier3");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "EffectiveDate");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "PaidAmount");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "Modifier1");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "Modifier2");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "Modifier3");
            HIPAAUtilities.Database.SQLSetupUtil.AddNode(tvwDetail, "Modifier4");

            tvwDetail.Visible = true;
            tvwDetail.ExpandAll();
            tvwDetail.ResumeLayout(false);
            tvwDetail.PerformLayout();
            // Nodes[0] is selected, as in every other fill in this class.
            tvwDetail.SelectedNode = tvwDetail.Nodes[0];
        }
    }
}
