/*
 * Tests that Command276 and Handler276 turn 276 claim status requests into records in the static
 * HandlerCS.colCSI, one per claim, read back through DynamicArray fields indexed by HipaaRecordCS.
 * X12 wraps a body in an envelope whose counts match, WriteFile saves it and LogOf captures what a
 * parse logs. F and Date read a field's value, sub-value or date conversion. The tests cover a
 * 5010 file with many levels, a 4010 file with other delimiters, broken envelopes, a version
 * mismatch and how HL order splits records; their exact counts depend on each parse leaving only
 * its own records in colCSI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DynamicArrayNamespace;
using HIPAAClaimStatus.Classes;
using HIPAAClaimStatusResponder.Classes;
using HIPAAUtilities;
using Xunit;

namespace HIPAAClaimStatusResponder.Tests
{
    /// <summary>Parsing a 276 into claim status records.</summary>
    public class ParseTests
    {
        /// <summary>
        /// Two payers, two providers under the first, a subscriber with two claims and service
        /// lines, a subscriber with a dependent, and a subscriber under each other provider.
        /// </summary>
        internal static readonly string[] Requests5010 =
        {
            "BHT*0010*13*REQ0001*20240315*1230",
            "HL*1**20*1", "NM1*PR*2*ACME HEALTH PLAN*****PI*12345",
            "HL*2*1*21*1", "NM1*41*2*BILLING SERVICE INC*****46*X67E",
            "HL*3*2*19*1", "NM1*1P*2*HAPPY CLINIC*****XX*1234567893",
            "HL*4*3*22*0", "DMG*D8*19700101*M", "NM1*IL*1*SMITH*JOHN*A***MI*W123456789",
            "TRN*1*CLAIM001", "REF*1K*PAYERCLM01", "REF*EJ*PATACCT01", "AMT*T3*150.5", "DTP*472*RD8*20240101-20240105",
            "SVC*HC:99213*100*****1", "REF*FJ*LINE001", "DTP*472*D8*20240101",
            "SVC*HC:87070*50.5*****1", "REF*FJ*LINE002", "DTP*472*D8*20240105",
            "TRN*1*CLAIM002", "REF*EJ*PATACCT02", "AMT*T3*75", "DTP*472*RD8*20240201-20240203",
            "HL*5*3*22*1", "NM1*IL*1*BROWN*MARY****MI*W987654321",
            "HL*6*5*23", "DMG*D8*20100515*F", "NM1*QC*1*BROWN*LUCY",
            "TRN*1*CLAIM003", "AMT*T3*200", "DTP*472*D8*20240310",
            "HL*7*2*19*1", "NM1*1P*2*RIVERSIDE MEDICAL GROUP*****XX*1987654320",
            "HL*8*7*22*0", "DMG*D8*19850620*F", "NM1*IL*1*GREEN*ANNA****MI*W555000111",
            "TRN*1*CLAIM004", "AMT*T3*320", "DTP*472*D8*20240220",
            "HL*9**20*1", "NM1*PR*2*SUNSHINE INSURANCE*****PI*67890",
            "HL*10*9*21*1", "NM1*41*2*BILLING SERVICE INC*****46*X67E",
            "HL*11*10*19*1", "NM1*1P*2*HAPPY CLINIC*****XX*1234567893",
            "HL*12*11*22*0", "NM1*IL*1*WHITE*PAUL****MI*S000111222",
            "TRN*1*CLAIM005", "AMT*T3*1234.56", "DTP*472*D8*20240301"
        };

        /// <summary>One interchange with one group and one transaction set around the body; the counts are right.</summary>
        internal static string X12(string version, params string[] body)
        {
            // A 005 version gives the 5010 ISA with repetition separator ^ and version 00501, and
            // adds ST03; otherwise the ISA has U and 00401 and ST has no third element.
            bool v5010 = version.StartsWith("005");
            var segments = new List<string>
            {
                "ISA*00*          *00*          *ZZ*SUBMITTER01    *ZZ*RECEIVER01     *240315*1230*" + (v5010 ? "^*00501" : "U*00401") + "*000000007*0*T*:",
                "GS*HR*SUBMITTER01*RECEIVER01*20240315*1230*7*X*" + version,
                "ST*276*0001" + (v5010 ? "*" + version : "")
            };
            segments.AddRange(body);
            // SE01 counts ST and SE too, so a three-segment body gives SE*5*0001.
            segments.Add("SE*" + (body.Length + 2) + "*0001");
            segments.Add("GE*1*7");
            segments.Add("IEA*1*000000007");
            // Every segment, the last included, ends with ~ and a newline.
            return string.Join("~\n", segments) + "~\n";
        }

        internal static string WriteFile(string text, string dir = null)
        {
            // The name is always requests.276; without a dir each call gets a new folder, so files
            // written by one test do not collide.
            string file = Path.Combine(dir ?? TestSupport.NewFolder(), "requests.276");
            File.WriteAllText(file, text);
            return file;
        }

        internal static string LogOf(Action action)
        {
            // The watch starts before the action so everything the action logs is in the returned
            // text.
            Func<string> log = TestSupport.WatchLog();
            action();
            return log();
        }

        private static DynamicArray Record(long id)
        {
            // Records are keyed from 1, in the order the claims were parsed.
            return new DynamicArray(HandlerCS.colCSI[id]);
        }

        private static string F(DynamicArray r, HipaaRecordCS field, int value = 1, int sub = 0)
        {
            // A sub of 0 reads the whole value; otherwise one sub-value inside it.
            return sub == 0 ? r.Value((int)field, value).StringValue : r.SubValue((int)field, value, sub).StringValue;
        }

        private static string Date(DynamicArray r, HipaaRecordCS field, int value = 1)
        {
            // D4/ renders the stored date as MM/DD/YYYY, so DMG 19700101 reads back as 01/01/1970.
            return r.Oconv("D4/", (int)field, value);
        }

        [Fact]
        public void Command276ParsesA5010FileIntoOneRecordPerClaim()
        {
            string file = WriteFile(X12("005010X212", Requests5010));
            var cmd = new Command276 { Path = file, NeedToShowOnScreen = true };

            Assert.True(cmd.Initialize());
            cmd.Execute();

            // Five TRN segments give five records.
            Assert.Equal(5, HandlerCS.colCSI.Count);
            Assert.Equal(5, cmd.ClaimCount);
            var r = Record(1);
            Assert.Equal("requests.276", F(r, HipaaRecordCS.SourceFile));
            Assert.Equal("SUBMITTER01", F(r, HipaaRecordCS.HI_ISA06));
            Assert.Equal("005010X212", F(r, HipaaRecordCS.Version));
            Assert.Equal("REQ0001", F(r, HipaaRecordCS.BHT03));
            // PayerInfo keeps the NM1's non-empty elements as values: PR, the name, PI and 12345.
            Assert.Equal(new[] { "PR", "ACME HEALTH PLAN", "PI", "12345" }, r.Field((int)HipaaRecordCS.PayerInfo).StringValue.Split(DynamicArray.ValueMark));
            Assert.Equal("BILLING SERVICE INC", F(r, HipaaRecordCS.ICR_Info, 3));
            Assert.Equal("1234567893", F(r, HipaaRecordCS.IPR_Info, 9));
            Assert.Equal("SMITH|JOHN|A|MI|W123456789", string.Join("|", F(r, HipaaRecordCS.SubLastName), F(r, HipaaRecordCS.SubFirstName),
                F(r, HipaaRecordCS.SubMiddleName), F(r, HipaaRecordCS.SubIDCodeQualifier), F(r, HipaaRecordCS.SubID)));
            Assert.Equal("01/01/1970", Date(r, HipaaRecordCS.SubDob));
            Assert.Equal("M", F(r, HipaaRecordCS.SubSex));
            // The subscriber's HL has child code 0 and no dependent, so it is the patient; record
            // 3, with a dependent, has this empty.
            Assert.Equal("Y", F(r, HipaaRecordCS.SubscriberIsPatient));
            Assert.Equal("CLAIM001", F(r, HipaaRecordCS.TraceNumber));
            // Both REF qualifiers of the first claim are sub-values of value 1, in file order.
            Assert.Equal("1K|EJ", F(r, HipaaRecordCS.DetailInfoQual, 1, 1) + "|" + F(r, HipaaRecordCS.DetailInfoQual, 1, 2));
            Assert.Equal("PATACCT01", F(r, HipaaRecordCS.DetailInfoValue, 1, 2));
            // MR2 shows two decimals, so AMT 150.5 reads as 150.50.
            Assert.Equal("150.50", r.Oconv("MR2", (int)HipaaRecordCS.ClaimChargeAmount));
            Assert.Equal("01/01/2024-01/05/2024", Date(r, HipaaRecordCS.ClaimServiceDateFrom) + "-" + Date(r, HipaaRecordCS.ClaimServiceDateTo));
            // Service lines: one value per line, the composite's parts as sub-values.
            Assert.Equal("HC" + Unidata.SVM + "87070", F(r, HipaaRecordCS.LineProcedureCode, 2));
            Assert.Equal("100.00|50.50", r.Oconv("MR2", (int)HipaaRecordCS.LineAmountTotal, 1) + "|" + r.Oconv("MR2", (int)HipaaRecordCS.LineAmountTotal, 2));
            Assert.Equal("LINE002", F(r, HipaaRecordCS.LineItemControlNumber, 2));
            Assert.Equal("01/05/2024", Date(r, HipaaRecordCS.ServiceDateFrom, 2));
            Assert.Equal("1", F(r, HipaaRecordCS.LineUnitCount, 2));

            // The second claim keeps the subject but none of the first claim's detail.
            r = Record(2);
            // The second claim keeps subscriber SMITH, and its charge 75 reads as 75.00.
            Assert.Equal("CLAIM002|SMITH|75.00", F(r, HipaaRecordCS.TraceNumber) + "|" + F(r, HipaaRecordCS.SubLastName) + "|" + r.Oconv("MR2", (int)HipaaRecordCS.ClaimChargeAmount));
            // Only EJ remains, so the first claim's 1K was not carried over.
            Assert.Equal("EJ", r.Field((int)HipaaRecordCS.DetailInfoQual).StringValue);
            Assert.Equal("", r.Field((int)HipaaRecordCS.LineProcedureCode).StringValue);
            Assert.Equal("02/03/2024", Date(r, HipaaRecordCS.ClaimServiceDateTo));

            r = Record(3);
            Assert.Equal("CLAIM003|BROWN|MARY|BROWN|LUCY|F", string.Join("|", F(r, HipaaRecordCS.TraceNumber), F(r, HipaaRecordCS.SubLastName),
                F(r, HipaaRecordCS.SubFirstName), F(r, HipaaRecordCS.DepLastName), F(r, HipaaRecordCS.DepFirstName), F(r, HipaaRecordCS.DepSex)));
            Assert.Equal("05/15/2010", Date(r, HipaaRecordCS.DepDob));
            Assert.Equal("", F(r, HipaaRecordCS.SubscriberIsPatient));

            r = Record(4);
            // The payer name is value 2 of PayerInfo; the trailing empty item shows GREEN has no
            // dependent.
            Assert.Equal("CLAIM004|ACME HEALTH PLAN|RIVERSIDE MEDICAL GROUP|GREEN|", string.Join("|", F(r, HipaaRecordCS.TraceNumber),
                F(r, HipaaRecordCS.PayerInfo, 2), F(r, HipaaRecordCS.IPR_Info, 3), F(r, HipaaRecordCS.SubLastName), F(r, HipaaRecordCS.DepLastName)));

            r = Record(5);
            Assert.Equal("CLAIM005|SUNSHINE INSURANCE|HAPPY CLINIC|WHITE|1234.56", string.Join("|", F(r, HipaaRecordCS.TraceNumber),
                F(r, HipaaRecordCS.PayerInfo, 2), F(r, HipaaRecordCS.IPR_Info, 3), F(r, HipaaRecordCS.SubLastName), r.Oconv("MR2", (int)HipaaRecordCS.ClaimChargeAmount)));
            // WHITE has no DMG segment, so no birth date is stored.
            Assert.Equal("", F(r, HipaaRecordCS.SubDob));
        }

        [Fact]
        public void A4010FileWithOtherDelimitersUsesTheClaimPeriodOfDtp232()
        {
            string text = X12("004010X093A1",
                "BHT*0010*13*REQ4010*20240315*1230",
                "HL*1**20*1", "NM1*PR*2*PAYER FOUR*****PI*44444",
                "HL*2*1*21*1", "NM1*41*2*SUBMITTER FOUR*****46*S4",
                "HL*3*2*19*1", "NM1*1P*2*CLINIC FOUR*****SV*P4",
                "HL*4*3*22*0", "DMG*D8*19800202*F", "NM1*IL*1*DOE*JANE****MI*M444",
                "TRN*1*TRACE4010", "REF*1K*PCN4", "AMT*T3*99.99", "DTP*232*RD8*20240201-20240202",
                "SVC*HC:99214*99.99*****1", "DTP*472*D8*20240201");
            // The parser must take *, : and ~ from the file itself: here | separates elements, >
            // separates composite parts and segments end in a carriage return and newline.
            string file = WriteFile(text.Replace('*', '|').Replace(':', '>').Replace("~\n", "~\r\n"));
            var cmd = new Command276 { Path = file, NeedToShowOnScreen = true };

            Assert.True(cmd.Initialize());
            cmd.Execute();

            var r = Record(1);
            Assert.Single(HandlerCS.colCSI);
            Assert.Equal("004010X093A1|TRACE4010|DOE|PCN4", string.Join("|", F(r, HipaaRecordCS.Version), F(r, HipaaRecordCS.TraceNumber),
                F(r, HipaaRecordCS.SubLastName), F(r, HipaaRecordCS.DetailInfoValue, 1, 1)));
            // The claim period comes from DTP*232 here, 20240201-20240202.
            Assert.Equal("02/01/2024|02/02/2024", Date(r, HipaaRecordCS.ClaimServiceDateFrom) + "|" + Date(r, HipaaRecordCS.ClaimServiceDateTo));
            Assert.Equal("HC" + Unidata.SVM + "99214", F(r, HipaaRecordCS.LineProcedureCode));
        }

        /// <summary>
        /// Each case breaks one part of a good envelope: SE01 lowered from 5 to 4, GE02 changed to
        /// 8, the IEA segment removed, and ISA renamed.
        /// </summary>
        [Theory]
        [InlineData("SE*5*0001", "SE*4*0001", "SE01 is 4, but the number of segments in transaction set 0001 (ST to SE) is 5")]
        [InlineData("GE*1*7", "GE*1*8", "GE02 '8' does not match GS06 '7'")]
        [InlineData("IEA*1*000000007~\n", "", "The IEA segment of interchange 000000007 is missing")]
        [InlineData("ISA*00", "XYZ*00", "does not start with an ISA segment")]
        public void ABrokenEnvelopeIsLoggedAndMarksTheFile(string from, string to, string message)
        {
            string good = X12("005010X212", "BHT*0010*13*R1*20240315*1230", "HL*1**20*1", "NM1*PR*2*PAYER*****PI*1");
            var handler = new Handler276();
            // The same envelope parses without errors first, so the flag asserted below is set by
            // the broken file.
            handler.Parse(WriteFile(good));
            Assert.False(handler.ErrorsInFile);

            string file = WriteFile(good.Replace(from, to));
            string log = LogOf(() => handler.Parse(file));

            Assert.True(handler.ErrorsInFile);
            // The log names the file before the message.
            Assert.Contains("requests.276: ", log);
            Assert.Contains(message, log);
        }

        [Fact]
        public void A5010TransactionWhoseSt03DiffersFromGs08IsRefused()
        {
            // ST03 is changed so it no longer equals GS08.
            string file = WriteFile(X12("005010X212", Requests5010).Replace("ST*276*0001*005010X212", "ST*276*0001*005010X999"));
            var cmd = new Command276 { Path = file, NeedToShowOnScreen = true };

            Assert.True(cmd.Initialize());
            string log = LogOf(cmd.Execute);

            Assert.Contains("Transaction Type in GS_08 (005010X212) is different from Transaction Type in ST_03 (005010X999)", log);
            // A refused transaction yields no records.
            Assert.Empty(HandlerCS.colCSI);
        }

        /// <summary>
        /// A child HL right after its parent extends the record; a later sibling emits the pending
        /// record and starts again from its parent level; every dependent after the first emits.
        /// </summary>
        [Fact]
        public void HlSiblingsEmitTheRecordAndStartFromTheParentLevel()
        {
            // HL 5 extends subscriber SUB1 with DEP1; sibling HL 6 emits T1 and starts again from
            // SUB1; HL 7 under the payer emits T2; SUB2's three TRN segments give T3, T4 with AMT
            // 40 and T5.
            string file = WriteFile(X12("005010X212",
                "HL*1**20*1", "NM1*PR*2*PAYER A*****PI*1",
                "HL*2*1*21*1", "NM1*41*2*RECEIVER 1*****46*R1",
                "HL*3*2*19*1", "NM1*1P*2*PROVIDER 1*****XX*P1",
                "HL*4*3*22*1", "NM1*IL*1*SUB1****MI*S1",
                "HL*5*4*23", "NM1*QC*1*DEP1", "TRN*1*T1",
                "HL*6*4*23", "NM1*QC*1*DEP2", "TRN*1*T2",
                "HL*7*1*21*1", "NM1*41*2*RECEIVER 2*****46*R2",
                "HL*8*7*19*1", "NM1*1P*2*PROVIDER 2*****XX*P2",
                "HL*9*8*22*0", "NM1*IL*1*SUB2****MI*S2", "TRN*1*T3", "TRN*1*T4", "AMT*T3*40", "TRN*1*T5"));

            new Handler276().Parse(file);

            var rows = new List<string>();
            // Rows are read in the order colCSI enumerates them, which the expected list below
            // takes as the parse order.
            foreach (var pair in HandlerCS.colCSI)
            {
                var r = new DynamicArray(pair.Value);
                rows.Add(string.Join("|", F(r, HipaaRecordCS.PayerInfo, 2), F(r, HipaaRecordCS.ICR_Info, 3), F(r, HipaaRecordCS.IPR_Info, 3),
                    F(r, HipaaRecordCS.SubLastName), F(r, HipaaRecordCS.DepLastName), F(r, HipaaRecordCS.SubscriberIsPatient), F(r, HipaaRecordCS.TraceNumber), r.Oconv("MR2", (int)HipaaRecordCS.ClaimChargeAmount)));
            }
            // Only T4 has a charge, and T5's record starts again from SUB2, so it has no amount.
            Assert.Equal(new[]
            {
                "PAYER A|RECEIVER 1|PROVIDER 1|SUB1|DEP1||T1|",
                "PAYER A|RECEIVER 1|PROVIDER 1|SUB1|DEP2||T2|",
                "PAYER A|RECEIVER 2|PROVIDER 2|SUB2||Y|T3|",
                "PAYER A|RECEIVER 2|PROVIDER 2|SUB2||Y|T4|40.00",
                // The third claim of a subject starts again from the subject, not from the second claim.
                "PAYER A|RECEIVER 2|PROVIDER 2|SUB2||Y|T5|"
            }, rows);
        }
    }
}
