/*
 * Applies external payments through StartApplyPayment and checks three places. These are the
 * scratch company data files the run writes into, the firm's Payments.json kept by the service,
 * and the payment objects themselves, whose transaction ids and applied dates the run fills in.
 * Payment builds each payment with "EP-" plus its transaction id as reference. The .qbw tests read
 * ReceivePayment elements, and the Sage test reads Receipt elements. Both check that a payment
 * already present is matched rather than added a second time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using IntegrationApp.Common;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;
using Newtonsoft.Json;
using Xunit;

namespace IntegrationTests
{
    /// <summary>
    /// The payment jobs through ipExternalPaymentProcess.StartApplyPayment against the service, QuickBooks
    /// and Sage stand-ins (scratch copies of their sample data). Files the tests add to the client Config and
    /// Integration Log folders are removed afterwards, and the firm's company list is restored.
    /// </summary>
    [Collection("Service")]
    public class PaymentProcessTests : ProcessTests
    {
        public PaymentProcessTests(ServiceFixture service) : base(service)
        {
        }

        private static ipExternalPaymentList Payment(int associationId, int transactionId, string customer, string customerId, string date, decimal amount)
        {
            // CompanyTitle is "Company " plus the association id, and every payment built here is
            // enabled.
            return new ipExternalPaymentList { AssociationId = associationId, TransactionId = transactionId, ExternalPaymentId = "EP-" + transactionId,
                CompanyTitle = "Company " + associationId, AccountName = customer, CustomerId = customerId, Date = DateTime.Parse(date), Amount = amount,
                PaymentMemo = "test payment", EnablePayment = true };
        }

        /// <summary>Applies the payments with the main form's progress rows; returns each row's Company and Status text.</summary>
        private static List<string> Run(List<ipExternalPaymentList> payments)
        {
            // Each row becomes "Company | Status".
            return Run((bw, grid) => new ipExternalPaymentProcess(bw, grid).StartApplyPayment(payments)).Select(r => r[0] + " | " + r[1]).ToList();
        }

        private List<XElement> Ledger(string file)
        {
            // Each ReceivePayment element in the scratch company file is one payment.
            return XDocument.Load(Path.Combine(qbData, file)).Root.Elements("ReceivePayment").ToList();
        }

        private ipExternalPaymentList Stored(int transactionId)
        {
            // Reads the firm's stored payments and returns the single entry for the transaction
            // id.
            var file = Path.Combine(service.Folder, "FirmData", ServiceFixture.FirmId, "Payments.json");
            return JsonConvert.DeserializeObject<List<ipExternalPaymentList>>(File.ReadAllText(file)).Single(i => i.TransactionId == transactionId);
        }

        [Fact]
        public void StartApplyPayment_QuickBooks_AddsThePaymentWithTheFirmsMethodAndSendsItsTxnIdBack()
        {
            ipCompanyBL.SaveCompanyList(new List<ipCompany> { Company(1, "Company1.qbw") });

            // The customer id is the ledger's id for that customer, and the amount of 42 must be
            // written as 42.00.
            var payment = Payment(1, 1901, "Bob Baker", "80000002-1717200000", "2025-06-10", 42m);
            // The company's version label: the run still opens its connection to QuickBooks.
            payment.QBVersion = "Integration";
            var statuses = Run(new List<ipExternalPaymentList> { payment });

            // An error shows as a status ending in Error.
            Assert.DoesNotContain(statuses, i => i.EndsWith("Error"));
            var added = Ledger("Company1.qbw").Single(i => (string)i.Element("RefNumber") == "EP-1901");
            Assert.Equal("42.00", (string)added.Element("TotalAmount"));
            // The payment method is set by the run, since Payment leaves it unset.
            Assert.Equal("Online Pay", (string)added.Element("PaymentMethodRef").Element("FullName"));
            var stored = Stored(1901);
            // The TxnID the ledger assigned is the one sent back and stored.
            Assert.Equal((string)added.Element("TxnID"), stored.QBTransactionId);
            Assert.NotNull(stored.AppliedDate);
            // An applied payment drops out of the list still to apply.
            Assert.DoesNotContain(ipExternalPaymentProcess.GetExternalPaymentList(), i => i.TransactionId == 1901);
        }

        [Fact]
        public void StartApplyPayment_QuickBooksDuplicates_SameReferenceIsAppliedNearDateIsSkippedUnlessForced()
        {
            ipCompanyBL.SaveCompanyList(new List<ipCompany> { Company(1, "Company1.qbw") });
            // The ledger holds EP-1001: Alice Able, 150.00 on 2025-06-02.
            var same = Payment(1, 1921, "Alice Able", "80000001-1717200000", "2025-06-02", 150m);
            // This reference matches the ledger's existing payment.
            same.ExternalPaymentId = "EP-1001";
            // Same customer and amount, two days later, under a different reference.
            var near = Payment(1, 1911, "Alice Able", "80000001-1717200000", "2025-06-04", 150m);

            var statuses = Run(new List<ipExternalPaymentList> { same, near });

            // The matching ledger entry's TxnID and date are taken over instead of a new entry
            // being added.
            Assert.Equal("4-1748877300", same.QBTransactionId);
            Assert.Equal(new DateTime(2025, 6, 2), same.AppliedDate);
            Assert.Null(near.QBTransactionId);
            // The near payment is skipped with a status that suggests Force and ends with its
            // transaction id.
            Assert.Contains(statuses, i => i.Contains("use Force") && i.EndsWith("Payment skipped 1911"));
            // The ledger still holds only its two original entries, in order.
            Assert.Equal(new[] { "EP-1001", "1187" }, Ledger("Company1.qbw").Select(i => (string)i.Element("RefNumber")));
            Assert.Null(Stored(1911).QBTransactionId);

            // ForcePayment lets the near payment through on a second run.
            near.ForcePayment = true;
            Run(new List<ipExternalPaymentList> { near });

            Assert.Equal((string)Ledger("Company1.qbw").Single(i => (string)i.Element("RefNumber") == "EP-1911").Element("TxnID"), Stored(1911).QBTransactionId);
        }

        [Fact]
        public void StartApplyPayment_Sage_AddsAReceiptThatASecondRunSeesAsApplied()
        {
            ipAppConfig.ConfigSave("MgmtSoftwareId", "8");
            ServiceFixture.WithSageData(sageData =>
            {
                var company = Company(5, "BIRCHPARK.xml");
                company.SageGuid = new Guid("f7b8f85e-10ed-4d64-a43c-ebc5d0c2edbc");
                ipCompanyBL.SaveCompanyList(new List<ipCompany> { company });
                // A factory gives the second run a fresh object with no transaction id carried
                // over.
                Func<ipExternalPaymentList> payment = () => Payment(5, 2902, "Evan Ellis", "f3b70476-ff64-475b-8c7d-925e28af7442", "2025-06-06", 120m);
                var first = payment();

                Run(new List<ipExternalPaymentList> { first });

                // Receipts are matched on ReferenceNumber, which holds the EP- id.
                Func<List<XElement>> receipts = () => XDocument.Load(Path.Combine(sageData, "BIRCHPARK.xml")).Root.Elements("Receipt").Where(i => (string)i.Attribute("ReferenceNumber") == "EP-2902").ToList();
                var receipt = receipts().Single();
                // The run sets the payment's SageTransactionId to the new receipt's Guid and
                // stores it.
                Assert.Equal(first.SageTransactionId, (Guid)receipt.Attribute("Guid"));
                Assert.Equal(120m, (decimal)receipt.Attribute("Amount"));
                Assert.Equal(first.SageTransactionId, Stored(2902).SageTransactionId);

                var second = payment();
                Run(new List<ipExternalPaymentList> { second });

                // The second run finds the existing receipt and takes its Guid, so the data still
                // holds one receipt.
                Assert.Equal(first.SageTransactionId, second.SageTransactionId);
                Assert.Single(receipts());
            });
        }
    }
}
