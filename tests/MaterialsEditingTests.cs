/*
 * Tests of creating, listing, searching and editing materials, with per-customer prices and
 * customer part numbers, run through Browser on the live site. PickCustomer and CreateMaterial are
 * shared helpers: a customer made with CustomersTests.CreateCustomer is chosen in the search
 * popups before prices or part numbers are added. Values typed into the price and quantity boxes
 * are posted back at once to check how the page formats or rejects them. Each test tags its data
 * with part of a new Guid, so searches and totals see only its own rows.
 */
using System;
using Xunit;

namespace PELROLIN.Tests
{
    public class MaterialsEditingTests
    {
        /// <summary>Picks a customer in one of the customer popups: search, then its select link.</summary>
        internal static void PickCustomer(Browser browser, string search, string searchBox, string grid, string panel, string name)
        {
            // Searching opens the popup panel, which shows as display:block on its tag; clicking
            // the name's link picks the customer and hides the panel again.
            browser.Click(search, (searchBox, name));
            Assert.Contains("display:block", browser.Tag(panel));
            browser.Link(grid, name);
            Assert.Contains("display:none", browser.Tag(panel));
        }

        /// <summary>Creates a material through MaterialsNew, with a price and a part number for the customer if one is named.</summary>
        internal static void CreateMaterial(string partNumber, string quantity, string customer = null, string customerPrice = null)
        {
            Browser browser = new Browser().Get("/MaterialsNew.aspx");
            // Clear Search is clicked only to post the typed fields, so they stay in the form
            // without anything being saved.
            browser.Click("btnClearSearch", ("FormPartNumber", partNumber), ("FormDescription", "Part " + partNumber), ("FormQuantity", quantity), ("FormPrice", "1"));
            if (customer != null)
            {
                PickCustomer(browser, "btnSearch", "txtSearchCustomer", "GVCustomers", "PanelSelectCustomers", customer);
                browser.Click("btnAddCustomerPrice", ("FormCustomerPrice", customerPrice));
                // The part-number popup is a separate search from the price popup, so the customer
                // is picked in each.
                PickCustomer(browser, "btnSearchPNCustomer", "txtSearchPNCustomer", "GVPNCustomers", "PanelPNCustomers", customer);
                browser.Click("btnAddPNCustomer", ("FormPNCustomerPartNumber", partNumber + "-C"));
            }
            browser.Click("btnSave");
            Assert.Contains("Material Created Successfully!", browser.Alerts());
        }

        [Fact]
        public void NewMaterialWithCustomerPricesAndPartNumbersIsListedFoundAndEdited()
        {
            string customer = "Buyer Co " + Guid.NewGuid().ToString("N").Substring(0, 6);
            CustomersTests.CreateCustomer(customer);
            string part = "MAT-" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

            Browser browser = new Browser().Get("/MaterialsNew.aspx");
            // Posting back from the price box formats it: 1234.5 becomes 1,234.50, with thousands
            // grouping and two decimals.
            browser.PostBack("FormPrice", "", ("FormPartNumber", part), ("FormDescription", "Bolt"), ("FormQuantity", "7"), ("FormPrice", "1234.5"));
            Assert.Equal("1,234.50", browser.Value("FormPrice"));
            PickCustomer(browser, "btnSearch", "txtSearchCustomer", "GVCustomers", "PanelSelectCustomers", customer);
            Assert.Equal(customer, browser.Value("FormCustomerName"));
            browser.Click("btnAddCustomerPrice", ("FormCustomerPrice", "10"));
            // The customer is picked again because each added price clears the selection, as the
            // 40 case further down shows.
            PickCustomer(browser, "btnSearch", "txtSearchCustomer", "GVCustomers", "PanelSelectCustomers", customer);
            browser.Click("btnAddCustomerPrice", ("FormCustomerPrice", "20"));
            Assert.Contains("<td>20.00</td>", browser.Html);
            // Index 1 removes the second price row, 20.00.
            browser.PostBack("GVCustomersPrices", "DeleteCustomerPrice$1");
            Assert.DoesNotContain("<td>20.00</td>", browser.Html);
            PickCustomer(browser, "btnSearchPNCustomer", "txtSearchPNCustomer", "GVPNCustomers", "PanelPNCustomers", customer);
            browser.Click("btnAddPNCustomer", ("FormPNCustomerPartNumber", "cpn-1"));
            // The customer part number is stored in upper case.
            Assert.Contains("<td>CPN-1</td>", browser.Html);
            browser.Click("btnSave");
            Assert.Contains("Material Created Successfully!", browser.Alerts());

            Browser list = new Browser().Get("/Materials.aspx").Click("btnSearch", ("txtSearchMaterials", part));
            Assert.Equal("1", list.Text("lblCount"));
            // lblQuantity totals the quantities of the rows found, here the single 7.
            Assert.Equal("7", list.Text("lblQuantity"));

            Browser edit = list.Link("GVMaterials", "Edit");
            Assert.Equal("/MaterialsEdit.aspx", edit.Path);
            Assert.Equal(part, edit.Value("FormPartNumber"));
            Assert.Equal("7", edit.Value("FormQuantity"));
            Assert.Equal("1,234.50", edit.Value("FormPrice"));
            // Only the 10.00 price was saved; the deleted 20.00 was never written.
            Assert.Contains("<td>10.00</td>", edit.Html);
            Assert.DoesNotContain("<td>20.00</td>", edit.Html);
            Assert.Contains("<td>CPN-1</td>", edit.Html);
            PickCustomer(edit, "btnSearch", "txtSearchCustomer", "GVCustomers", "PanelSelectCustomers", customer);
            edit.Click("btnAddCustomerPrice", ("FormCustomerPrice", "30"));
            Assert.Contains("<td>30.00</td>", edit.Html);
            // No customer is picked again after the 30 price, so the page refuses this one with an
            // alert and adds no row.
            edit.Click("btnAddCustomerPrice", ("FormCustomerPrice", "40"));
            Assert.Contains("Select a Customer!", edit.Alerts());
            Assert.DoesNotContain("<td>40.00</td>", edit.Html);
            // The first Delete link removes the first price row, 10.00.
            edit.Link("GVCustomersPrices", "Delete");
            Assert.DoesNotContain("<td>10.00</td>", edit.Html);
            PickCustomer(edit, "btnSearchPNCustomer", "txtSearchPNCustomer", "GVPNCustomers", "PanelPNCustomers", customer);
            edit.Click("btnAddPNCustomer", ("FormPNCustomerPartNumber", "cpn-2"));
            Assert.Contains("<td>CPN-2</td>", edit.Html);
            // Deleting the first part-number row removes CPN-1 and keeps CPN-2.
            edit.Link("GVCustomersPartNumbers", "Delete");
            Assert.DoesNotContain("<td>CPN-1</td>", edit.Html);
            // Text that is not a number becomes 0.00 when posted back.
            edit.PostBack("FormPrice", "", ("FormPrice", "n/a"));
            Assert.Equal("0.00", edit.Value("FormPrice"));
            edit.Click("btnSave", ("FormDescription", "Bolt, stainless"));
            Assert.Contains("Material Updated Successfully!", edit.Alerts());

            Assert.Contains("<td>Bolt, stainless</td>", new Browser().Get("/Materials.aspx").Click("btnSearch", ("txtSearchMaterials", part)).Html);
        }

        [Fact]
        public void PriceOrQuantityThatIsNotANumberIsTakenAsZeroOrRefused()
        {
            string customer = "Price Co " + Guid.NewGuid().ToString("N").Substring(0, 6);
            CustomersTests.CreateCustomer(customer);
            Browser browser = new Browser().Get("/MaterialsNew.aspx");
            browser.PostBack("FormPrice", "", ("FormPrice", "abc"));
            Assert.Equal("0.00", browser.Value("FormPrice"));
            browser.PostBack("FormQuantity", "", ("FormQuantity", "abc"));
            Assert.Equal("0", browser.Value("FormQuantity"));
            PickCustomer(browser, "btnSearch", "txtSearchCustomer", "GVCustomers", "PanelSelectCustomers", customer);
            // A customer price that does not parse is refused as missing rather than taken as
            // zero.
            browser.Click("btnAddCustomerPrice", ("FormCustomerPrice", "ten"));
            Assert.Contains("Price missing!", browser.Alerts());
        }

        [Fact]
        public void SearchCountsAllMatchesAndPagingKeepsTheSearch()
        {
            string tag = "PG-" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // Quantities 1 to 11 total 66, and the part numbers are padded to two digits, 01 to
            // 11.
            for (int i = 1; i <= 11; i++) CreateMaterial(tag + "-" + i.ToString("00"), i.ToString());
            // The decoy shares the Guid part but not the PG- prefix, so a search for the tag must
            // skip it.
            CreateMaterial("DECOY-" + tag.Substring(3), "100");

            Browser list = new Browser().Get("/Materials.aspx").Click("btnSearch", ("txtSearchMaterials", tag));
            Assert.Equal("11", list.Text("lblCount"));
            Assert.Equal("66", list.Text("lblQuantity"));
            // Page 2 must hold only the eleventh row, so the first page holds ten; the count still
            // covers all eleven matches.
            list.PostBack("GVMaterials", "Page$2");
            Assert.Contains("<td>" + tag + "-11</td>", list.Html);
            Assert.DoesNotContain("<td>" + tag + "-01</td>", list.Html);
            Assert.DoesNotContain("<td>DECOY-", list.Html);
            Assert.Equal("11", list.Text("lblCount"));
        }

        [Fact]
        public void SavingMaterialWithoutPartNumberOrDescriptionAlertsAndWritesNothing()
        {
            Browser browser = new Browser().Get("/MaterialsNew.aspx");
            // Each save lacks one of the two required fields and must stop with its own alert.
            browser.Click("btnSave", ("FormPartNumber", ""), ("FormDescription", "Nameless part"));
            Assert.Contains("Part Number missing!", browser.Alerts());
            browser.Click("btnSave", ("FormPartNumber", "NO-DESCRIPTION"), ("FormDescription", ""));
            Assert.Contains("Description missing!", browser.Alerts());

            string list = new Browser().Get("/Materials.aspx").Html;
            // Neither attempt may reach the list.
            Assert.DoesNotContain("Nameless part", list);
            Assert.DoesNotContain("NO-DESCRIPTION", list);
        }
    }
}
