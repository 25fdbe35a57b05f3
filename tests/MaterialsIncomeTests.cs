/*
 * Tests of recording material income. RecordIncome fills MaterialsIncomeNew by searching for and
 * picking a material and a supplier, then posts the quantity. It leaves the Browser on that page,
 * so each test can add requests, uploads or fields before saving. Materials come from
 * MaterialsEditingTests.CreateMaterial and suppliers from SuppliersTests.CreateSupplier. Saving an
 * income adds its quantity to the material's stock, which the tests check through the Materials
 * list totals.
 */
using System;
using System.IO;
using Xunit;

namespace PELROLIN.Tests
{
    public class MaterialsIncomeTests
    {
        /// <summary>Records an income of the material from the supplier through MaterialsIncomeNew.</summary>
        internal static Browser RecordIncome(string part, string supplier, string quantity)
        {
            Browser browser = new Browser().Get("/MaterialsIncomeNew.aspx");
            browser.Click("btnSearchMaterial", ("txtSearchMaterial", part));
            browser.Link("GVMaterials", part);
            browser.Click("btnSearch", ("txtSearchSupplier", supplier));
            browser.Link("GVSuppliers", supplier);
            // The quantity is posted back from its own box, so the page formats it before save.
            return browser.PostBack("FormQuantity", "", ("FormQuantity", quantity));
        }

        [Fact]
        public void IncomeIsListedWithSupplierAndItsQuantityAndDocumentAreStored()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // The request number holds an ampersand and an apostrophe to check that it is stored
            // unchanged.
            string part = "INC-" + tag, supplier = "Income Supplier " + tag, request = "R&D's " + tag;
            MaterialsEditingTests.CreateMaterial(part, "7");
            SuppliersTests.CreateSupplier(supplier, "TAX-" + tag);

            Browser browser = RecordIncome(part, supplier, "5");
            // Picking the material and the supplier fills in their description and tax id.
            Assert.Equal("Part " + part, browser.Value("FormDescription"));
            Assert.Equal("TAX-" + tag, browser.Value("FormTaxID"));
            browser.Click("btnSaveRequest", ("FormRequestNumber", request));
            browser.Click("btnSaveRequest", ("FormRequestNumber", "REQ-2"));
            // Index 1 removes the second request, REQ-2.
            browser.PostBack("GVMaterialsRequests", "DeleteRequest$1");
            Assert.Contains("<td>" + request + "</td>", browser.Html);
            Assert.DoesNotContain("<td>REQ-2</td>", browser.Html);
            browser.Upload("AsyncFileUploadCustomsEntryDocument", "customs.pdf", "customs entry");
            browser.Click("btnRefresh");
            Assert.Contains(">customs.pdf</a>", browser.Html);
            CustomersTests.ServerPageIsRefusedAndQuotedNameOpens(browser, "AsyncFileUploadCustomsEntryDocument", "btnRefresh", "GVFilesCustomsEntryDocument");
            browser.Click("btnSave");

            // Saving redirects to the income list.
            Assert.Equal("/MaterialsIncome.aspx", browser.Path);
            Assert.Equal(1, Browser.Rows("MaterialsIncomeRequests", "RequestNumber", request));
            // IdInList finds the income's id in the cell just before its part number.
            string id = CustomersTests.IdInList(browser, part);
            Assert.Contains("<td>" + supplier + "</td>", browser.Html);
            browser.Click("btnSearch", ("txtSearchMaterial", part));
            Assert.Equal("1", browser.Text("lblCount"));
            Assert.True(File.Exists(Browser.SitePath("MATERIALS_INCOME_FILES/" + id + "/customs.pdf")));

            Browser materials = new Browser().Get("/Materials.aspx").Click("btnSearch", ("txtSearchMaterials", part));
            // Stock was 7 at creation, and the income adds 5.
            Assert.Equal("12", materials.Text("lblQuantity"));
        }

        [Fact]
        public void QuantitiesTypedOverAThousandAreStoredWhole()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string part = "BULK-" + tag, supplier = "Bulk Supplier " + tag;
            Browser browser = new Browser().Get("/MaterialsNew.aspx");
            browser.PostBack("FormQuantity", "", ("FormPartNumber", part), ("FormDescription", "Bulk"), ("FormQuantity", "1234"));
            // The quantity is shown grouped by thousands.
            Assert.Equal("1,234", browser.Value("FormQuantity"));
            browser.Click("btnSave");
            SuppliersTests.CreateSupplier(supplier, "B-" + tag);
            browser = RecordIncome(part, supplier, "1000");
            Assert.Equal("1,000", browser.Value("FormQuantity"));
            browser.PostBack("FormQuantity", "", ("FormQuantity", "2.5"));
            // A fractional quantity is not taken as a whole number and becomes 0.
            Assert.Equal("0", browser.Value("FormQuantity"));
            // The grouped text 1,000 is accepted back as a quantity.
            browser.PostBack("FormQuantity", "", ("FormQuantity", "1,000"));
            browser.Click("btnSave");
            // The list shows the stored quantity without grouping.
            Assert.Contains("<td>1000</td>", browser.Html);

            Browser materials = new Browser().Get("/Materials.aspx").Click("btnSearch", ("txtSearchMaterials", part));
            // The 1234 at creation plus the 1000 income gives 2,234.
            Assert.Equal("2,234", materials.Text("lblQuantity"));
        }

        [Fact]
        public void SearchCountsAllMatchesAndPagingKeepsTheSearch()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string part = "PGI-" + tag, decoy = "DECOY-" + tag, supplier = "Paging Supplier " + tag;
            MaterialsEditingTests.CreateMaterial(part, "0");
            MaterialsEditingTests.CreateMaterial(decoy, "0");
            SuppliersTests.CreateSupplier(supplier, "P-" + tag);
            // The decoy's income carries the same Guid part but not the PGI- prefix, so the search
            // must skip it.
            RecordIncome(decoy, supplier, "1").Click("btnSave");
            // Eleven incomes of the same part are told apart by the import numbers IMP-1 to
            // IMP-11.
            for (int i = 1; i <= 11; i++) RecordIncome(part, supplier, "1").Click("btnSave", ("FormImportNo", "IMP-" + i));

            Browser list = new Browser().Get("/MaterialsIncome.aspx").Click("btnSearch", ("txtSearchMaterial", part));
            Assert.Equal("11", list.Text("lblCount"));
            list.PostBack("GVMaterials", "Page$2");
            // The test expects IMP-1 on page 2 and IMP-11 not there, and the count to stay 11
            // after paging.
            Assert.Contains("<td>IMP-1</td>", list.Html);
            Assert.DoesNotContain("<td>IMP-11</td>", list.Html);
            Assert.DoesNotContain("<td>" + decoy + "</td>", list.Html);
            Assert.Equal("11", list.Text("lblCount"));
        }

        [Fact]
        public void IncomeWithoutPartNumberAlertsAndWritesNothing()
        {
            // The count is taken before the attempt, so the check holds whatever other tests have
            // stored.
            string count = new Browser().Get("/MaterialsIncome.aspx").Text("lblCount");
            Browser browser = new Browser().Get("/MaterialsIncomeNew.aspx");
            browser.Click("btnSave", ("FormQuantity", "3"));
            Assert.Contains("Part Number missing!", browser.Alerts());
            Assert.Equal(count, new Browser().Get("/MaterialsIncome.aspx").Text("lblCount"));
        }
    }
}
