/*
 * Drives the new-sale, sale-list and payment pages end to end through Browser, after building
 * customers, materials, a supplier and stock income with the other test classes' helpers. Each
 * test tags its records with a random eight-character suffix, so lookups by name or part number
 * reach only that test's data. The main test follows one sale from cart to save, then through the
 * list filters, the stock count and payment. The other two tests check which lot the paged picker
 * selects and the alerts for an incomplete sale.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace PELROLIN.Tests
{
    public class SalesTests
    {
        /// <summary>
        /// Searches the customer grid, then follows the link whose text is the customer name; the
        /// material search stays disabled until this has run.
        /// </summary>
        private static void PickCustomer(Browser browser, string customer)
        {
            browser.Click("btnSearchCustomer", ("txtSearchCustomer", customer));
            browser.Link("GVSelectCustomers", customer);
        }

        /// <summary>
        /// Searches for the part, opens it from the material grid, then follows the first Select
        /// link in the lot grid, which is its income record.
        /// </summary>
        private static void PickMaterialAndLot(Browser browser, string part)
        {
            browser.Click("btnSearchMaterial", ("txtSearchMaterial", part));
            browser.Link("GVSelectMaterials", part);
            browser.Link("GVSelectMaterialsIncome", "Select");
        }

        /// <summary>
        /// Uses the same yyyy-MM-dd format as the date filters; a sale saved today falls outside a
        /// range that is yesterday on both ends.
        /// </summary>
        private static string Yesterday() { return DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"); }

        [Fact]
        public void SaleFromStockIsListedFilteredAndPaid()
        {
            // Eight uppercase hex characters from a new GUID keep every name, part and import
            // number in this run distinct.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string customer = "Sale Customer " + tag, part = "SALE-" + tag, supplier = "Sale Supplier " + tag;
            string other = "Other Customer " + tag, otherPart = "OTHER-" + tag;
            // Only this customer's id is kept, because the list page filters by id.
            string customerId = CustomersTests.CreateCustomer(customer);
            CustomersTests.CreateCustomer(other);
            // CreateMaterial is given the customer and 25, and the prefilled price of 25.00 and
            // customer part number part-C are checked against them.
            MaterialsEditingTests.CreateMaterial(part, "7", customer, "25");
            MaterialsEditingTests.CreateMaterial(otherPart, "3");
            SuppliersTests.CreateSupplier(supplier, "T-" + tag);
            MaterialsIncomeTests.RecordIncome(part, supplier, "5").Click("btnSave", ("FormImportNo", "IMP-" + tag));
            MaterialsIncomeTests.RecordIncome(otherPart, supplier, "1").Click("btnSave", ("FormImportNo", "IMP-OTHER-" + tag));

            Browser browser = new Browser().Get("/SalesNew.aspx");
            Assert.Contains("disabled", browser.Tag("btnSelectMaterial"));
            // Puts an item in the cart under another customer first, so the next assertions show
            // that changing the customer empties the cart (count 0, total 0.00).
            PickCustomer(browser, other);
            PickMaterialAndLot(browser, otherPart);
            browser.Click("btnAddMaterial", ("FormQuantity", "1"), ("FormQuotationNo", "Q-OTHER-" + tag));
            PickCustomer(browser, customer);
            Assert.Equal("0", browser.Text("lblCountSaleItems"));
            Assert.Equal("0.00", browser.Text("lblTotalSaleItems"));
            PickMaterialAndLot(browser, part);
            Assert.Equal("25.00", browser.Value("FormPrice"));
            Assert.Equal(part + "-C", browser.Value("FormPartNumberCustomer"));
            // An empty quantity must raise an alert and add no line.
            browser.Click("btnAddMaterial", ("FormQuantity", ""));
            Assert.Contains("Quantity missing!", browser.Alerts());
            browser.Click("btnAddMaterial", ("FormQuantity", "2"), ("FormQuotationNo", "Q-" + tag));
            PickMaterialAndLot(browser, part);
            browser.Click("btnAddMaterial", ("FormQuantity", "1"));
            // Two lines at 25.00 each, with quantities 2 and 1: 2 × 25 + 1 × 25 = 75.00.
            Assert.Equal("2", browser.Text("lblCountSaleItems"));
            Assert.Equal("75.00", browser.Text("lblTotalSaleItems"));

            // The plus and minus images show and hide the lot panel by its inline display style;
            // the open panel lists the quotation number.
            browser.Click("imgPlus");
            Assert.Contains("display:normal", browser.Tag("panelGVSaleItemsMaterialsIncome"));
            Assert.Contains("<td>Q-" + tag + "</td>", browser.Html);
            browser.Click("imgMinus");
            Assert.Contains("display:none", browser.Tag("panelGVSaleItemsMaterialsIncome"));
            // Deletes the row named ListSaleItems$ctl02; a total of 50.00 afterwards means the
            // 1-unit line went and the 2-unit line with quotation Q-tag stayed.
            browser.Link("ListSaleItems$ctl02", "Delete");
            Assert.Equal("1", browser.Text("lblCountSaleItems"));
            Assert.Equal("50.00", browser.Text("lblTotalSaleItems"));
            browser.Click("btnSave", ("FormNetDaysCredit", "30"));
            Assert.Contains("Sale Created Successfully!", browser.Alerts());
            // Browser.Rows must find exactly one saved Sales row for the part, the import number
            // and the quotation, so only the remaining line was stored.
            Assert.Equal(1, Browser.Rows("Sales", "PartNumber", part));
            Assert.Equal(1, Browser.Rows("Sales", "ImportNo", "IMP-" + tag));
            Assert.Equal(1, Browser.Rows("Sales", "QuotationNo", "Q-" + tag));

            Browser sales = new Browser().Get("/Sales.aspx");
            sales.PostBack("ddlCustomers", "", ("ddlCustomers", customerId));
            Assert.Equal("1", sales.Text("lblCount"));
            Assert.Equal("50.00", sales.Text("lblTotal"));
            // Red marks a sale that is not yet paid; after payment the test expects Green.
            Assert.Contains("color:Red", sales.Html);
            sales.PostBack("ddlPaymentStatus", "", ("ddlPaymentStatus", "RECEIVABLE"));
            Assert.Equal("1", sales.Text("lblCount"));
            sales.PostBack("dtFrom", "", ("dtFrom", Yesterday()), ("dtTo", Yesterday()));
            Assert.Equal("0", sales.Text("lblCount"));
            // Clearing the start date must raise an alert rather than drop the filter.
            sales.PostBack("dtFrom", "", ("dtFrom", ""));
            Assert.Contains("Invalid date!", sales.Alerts());

            Browser materials = new Browser().Get("/Materials.aspx").Click("btnSearch", ("txtSearchMaterials", part));
            // 10 matches the starting 7 plus the income of 5, less the 2 sold; the deleted line
            // took no stock.
            Assert.Equal("10", materials.Text("lblQuantity"));

            // A fresh Browser starts with no filters, so the customer filter is posted again
            // before the RECEIVABLE link is followed.
            Browser payment = new Browser().Get("/Sales.aspx");
            payment.PostBack("ddlCustomers", "", ("ddlCustomers", customerId));
            payment.Link("GVSales", "RECEIVABLE");
            Assert.Equal("/SalesPayment.aspx", payment.Path);
            Assert.Equal(customer, payment.Value("FormCustomerName"));
            Assert.Equal("50.00", payment.Value("FormTotalQuoted"));
            // Saving with no payment date alerts and stays on the page; a valid save returns to
            // the list, where the filter is posted again to see the PAID link and the folio.
            payment.Click("btnSave", ("FormPaymentDate", ""));
            Assert.Contains("Payment Date missing!", payment.Alerts());
            payment.Click("btnSave", ("FormPaymentDate", DateTime.Now.ToString("yyyy-MM-dd")), ("FormInvoicePaymentReceptionFolioID", "FOLIO-" + tag));
            Assert.Equal("/Sales.aspx", payment.Path);
            payment.PostBack("ddlCustomers", "", ("ddlCustomers", customerId));
            Assert.Contains(">PAID</a>", payment.Html);
            Assert.Contains("color:Green", payment.Html);
            Assert.Contains("<td>FOLIO-" + tag + "</td>", payment.Html);
        }

        [Fact]
        public void LotChosenOnTheSecondPageIsTheOneSelected()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string customer = "Lot Customer " + tag, part = "LOT-" + tag, supplier = "Lot Supplier " + tag;
            CustomersTests.CreateCustomer(customer);
            MaterialsEditingTests.CreateMaterial(part, "0");
            SuppliersTests.CreateSupplier(supplier, "L-" + tag);
            // Eleven one-unit incomes with import numbers IMP-1 to IMP-11, so the lot grid gets a
            // second page.
            for (int i = 1; i <= 11; i++) MaterialsIncomeTests.RecordIncome(part, supplier, "1").Click("btnSave", ("FormImportNo", "IMP-" + i));

            Browser browser = new Browser().Get("/SalesNew.aspx");
            PickCustomer(browser, customer);
            browser.Click("btnSearchMaterial", ("txtSearchMaterial", part));
            browser.Link("GVSelectMaterials", part);
            // After moving to page 2, the test expects its first Select link to be IMP-1, the
            // earliest income.
            browser.PostBack("GVSelectMaterialsIncome", "Page$2");
            browser.Link("GVSelectMaterialsIncome", "Select");
            // The lazy Singleline pattern takes the markup from the GVMaterialsIncomeSelected id
            // to the first closing table tag, so only the selected-lot table is searched and not
            // the picker grid.
            string selected = Regex.Match(browser.Html, "GVMaterialsIncomeSelected\".*?</table>", RegexOptions.Singleline).Value;
            Assert.Contains("<td>IMP-1</td>", selected);
        }

        [Fact]
        public void SaleWithoutCustomerOrItemsAlertsAndWritesNothing()
        {
            string customer = "Empty Sale " + Guid.NewGuid().ToString("N").Substring(0, 8);
            CustomersTests.CreateCustomer(customer);
            // The sale count is read before the failed saves and compared at the end; an equal
            // count means no sale was written.
            string count = new Browser().Get("/Sales.aspx").Text("lblCount");

            Browser browser = new Browser().Get("/SalesNew.aspx");
            // With no customer picked, the save alerts about the customer first; once one is
            // picked, the empty cart is the next alert.
            browser.Click("btnSave", ("FormNetDaysCredit", "30"));
            Assert.Contains("Customer missing!", browser.Alerts());
            PickCustomer(browser, customer);
            browser.Click("btnSave", ("FormNetDaysCredit", "30"));
            Assert.Contains("You need to Add Materials!", browser.Alerts());

            Assert.Equal(count, new Browser().Get("/Sales.aspx").Text("lblCount"));
        }
    }
}
