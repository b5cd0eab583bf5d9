/*
 * Checks shared helpers in isolation, with no service or forms. It covers zipping text to Base64
 * and back, XML serialization of request lists, parsing "key: value;" command strings, e-mail
 * checks and extraction, and zipping a folder's files. Each test pins an edge case that callers
 * rely on, such as nil dates in the XML, case-sensitive keys and top-level-only file matching.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;
using Xunit;

namespace IntegrationTests
{
    public class LibraryTests
    {
        [Fact]
        public void Zip_UnZip_RoundTripsUnicodeText()
        {
            var text = "Zahlung für Café № 5\r\n" + new string('x', 5000);
            // Zip returns Base64 text while UnZip takes bytes, so the round trip decodes in
            // between. Non-ASCII text and a 5000-character run must survive.
            Assert.Equal(text, ipCommon.UnZip(Convert.FromBase64String(ipCommon.Zip(text))));
        }

        [Fact]
        public void ClSerialize_ClDeSerialize_RoundTripImportRequestParams()
        {
            var list = new List<ipImportRequestParams>
            {
                new ipImportRequestParams { LocalCompanyId = 1, AssociationId = 2, LastImportDateCustomer = new DateTime(2026, 1, 2, 3, 4, 5), isDoCustomerReport = true, TransactionReportName = "R", QBVersion = "v" },
                new ipImportRequestParams { LocalCompanyId = 3, isDoTransactionReport = true }
            };

            // The second item leaves both dates null.
            var xml = ipCommon.clSerialize(typeof(List<ipImportRequestParams>), list);
            var back = (List<ipImportRequestParams>)ipCommon.clDeSerialize(xml, typeof(List<ipImportRequestParams>));

            // A null date is written as an xsi:nil element rather than left out.
            Assert.Contains("<LastImportDateTransaction xsi:nil=\"true\" />", xml);
            Assert.Equal(2, back.Count);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), back[0].LastImportDateCustomer);
            Assert.Null(back[0].LastImportDateTransaction);
            // Every set field of the first item comes back, and the unset isDoTransactionReport
            // reads false.
            Assert.Equal(new object[] { 1, 2, true, false, "R", "v" }, new object[] { back[0].LocalCompanyId, back[0].AssociationId, back[0].isDoCustomerReport, back[0].isDoTransactionReport, back[0].TransactionReportName, back[0].QBVersion });
            Assert.True(back[1].isDoTransactionReport);
            Assert.Null(back[1].TransactionReportName);
        }

        [Fact]
        public void GetCommandValue_FirstTrimmedMatch_EmptyWhenMissing_ThrowsWithoutColon()
        {
            // Parts split on ';' and are trimmed, and for key b the first match, "2", wins over
            // "3".
            Assert.Equal("2", ipCommon.GetCommandValue("a: 1; b:2; b:3", "b"));
            // Keys match case-sensitively, so "B" finds nothing and yields an empty string.
            Assert.Equal("", ipCommon.GetCommandValue("a: 1; b:2", "B"));
            // A matching part with no colon throws instead of yielding a value.
            Assert.Throws<IndexOutOfRangeException>(() => ipCommon.GetCommandValue("a: 1; b", "b"));
        }

        [Fact]
        public void CheckEMails_EmptyPasses_OneBadPartFails()
        {
            // A null list counts as valid.
            Assert.True(ipEMail.CheckEMails(null, ';'));
            Assert.True(ipEMail.CheckEMails("ann@example.com;bob.b@mail.example.org", ';'));
            // One invalid part fails the whole list.
            Assert.False(ipEMail.CheckEMails("ann@example.com;bob", ';'));
            // A part is the address alone, not a text that holds one.
            Assert.False(ipEMail.CheckEMails("ann@example.com;write to bob@example.org", ';'));
        }

        [Fact]
        public void ExtractEmails_JoinsBrokenLines_KeepsOrderAndDuplicates()
        {
            // A CRLF inside an address is joined before matching. Display names and angle brackets
            // are dropped, and case is kept.
            var found = ipEMail.ExtractEmails(" To: ann@exam\r\nple.com, Bob <BOB@example.org>; ann@example.com ");
            // Duplicates stay, in the order found.
            Assert.Equal(new[] { "ann@example.com", "BOB@example.org", "ann@example.com" }, found);
        }

        [Fact]
        public void ZipFiles_UnZipFiles_CarryOnlyTheMatchingTopLevelFiles()
        {
            // A unique temp folder keeps runs apart, and the finally block removes it.
            var folder = Path.Combine(Path.GetTempPath(), "zip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            try
            {
                File.WriteAllText(Path.Combine(folder, "a.log"), "first");
                File.WriteAllText(Path.Combine(folder, "b.log"), "second");
                File.WriteAllText(Path.Combine(folder, "c.txt"), "other");
                File.WriteAllText(Path.Combine(folder, "sub", "d.log"), "nested");
                var zip = Path.Combine(folder, "logs.zip");

                // The *.log pattern takes a.log and b.log at the top level only, leaving out c.txt
                // and sub/d.log. The zip itself is written into the same folder.
                ipZip.ZipFiles(zip, folder, "*.log");
                ipZip.UnZipFiles(zip, Path.Combine(folder, "out"));

                var files = Directory.GetFiles(Path.Combine(folder, "out"), "*", SearchOption.AllDirectories);
                // Only the two top-level logs come out; sorting fixes the order for the
                // comparison.
                Assert.Equal(new[] { "a.log", "b.log" }, files.Select(Path.GetFileName).OrderBy(f => f));
                Assert.Equal("second", File.ReadAllText(Path.Combine(folder, "out", "b.log")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
