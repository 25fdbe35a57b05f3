/*
 * Creates suppliers through the new-supplier page and checks their seller list, editing, search
 * count, paging, edit-page redirects and required-field alerts. CreateSupplier is also used by the
 * sales tests, and it borrows CustomersTests.IdInList to read the new id from the searched list.
 * The tests identify their rows by random suffixes, and saved data is checked either in the page
 * HTML or, through Browser.Rows, in the SuppliersSellers table.
 */
using System;
using System.Net;
using Xunit;

namespace PELROLIN.Tests
{
    public class SuppliersTests
    {
        /// <summary>Creates a supplier through SuppliersNew and returns its id from the list.</summary>
        internal static string CreateSupplier(string name, string taxId)
        {
            Browser browser = new Browser().Get("/SuppliersNew.aspx");
            browser.Click("btnSave", ("FormSupplierName", name), ("FormSupplierAbbrevation", "SU"), ("FormTaxID", taxId));
            // Searching by the exact name narrows the list so IdInList reads the id of the record
            // just saved.
            return CustomersTests.IdInList(browser.Click("btnSearch", ("txtSearchSupplier", name)), name);
        }

        [Fact]
        public void NewSupplierWithSellersIsListedFoundAndEdited()
        {
            string name = "Supplier " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The apostrophe and ampersand check that the name is stored as written and shown
            // HTML-encoded in the seller grid.
            string tom = "Tom O'Neil & " + name;
            // A supplier named Earlier plus the same suffix is created first; a search count of 1
            // then shows that searching by the new name does not also match it.
            CreateSupplier(name.Replace("Supplier", "Earlier"), "FIRST");
            Browser browser = new Browser().Get("/SuppliersNew.aspx");
            browser.Click("btnSaveSeller", ("FormSupplierName", name), ("FormSupplierAbbrevation", "SP"), ("FormCountry", "Mexico"),
                ("FormSellerName", "Sam Seller"), ("FormSellerEmail", "sam@example.com"), ("FormSellerPhone", "1"));
            // An empty phone must not show up as an encoded &amp;nbsp; when the edit page shows
            // this seller.
            browser.Click("btnSaveSeller", ("FormSellerName", tom), ("FormSellerEmail", "tom@example.com"), ("FormSellerPhone", ""));
            // DeleteSeller$0 removes the first seller, Sam, before the supplier is saved, so only
            // Tom is stored once.
            browser.PostBack("GVSuppliersSellers", "DeleteSeller$0");
            Assert.DoesNotContain("<td>Sam Seller</td>", browser.Html);
            browser.Click("btnSave");
            Assert.Equal("/Suppliers.aspx", browser.Path);
            Assert.Equal(1, Browser.Rows("SuppliersSellers", "SellerName", tom));
            browser.Click("btnSearch", ("txtSearchSupplier", name));
            Assert.Equal("1", browser.Text("lblCount"));
            browser.Link("GVSuppliers", "Edit");
            Assert.Equal("/SuppliersEdit.aspx", browser.Path);
            Assert.Equal(name, browser.Value("FormSupplierName"));
            Assert.Equal("Mexico", browser.Value("FormCountry"));
            Assert.Contains("readonly", browser.Tag("FormCreationDate"));
            Assert.Contains("<td>" + WebUtility.HtmlEncode(tom) + "</td>", browser.Html);
            Assert.DoesNotContain("&amp;nbsp;", browser.Html);
            Assert.DoesNotContain("<td>Sam Seller</td>", browser.Html);
            browser.Click("btnSaveSeller", ("FormSellerName", "Uma Seller"), ("FormSellerEmail", "uma@example.com"), ("FormSellerPhone", "3"));
            // The only Delete link left is Tom's; Uma, added on this page, must remain.
            browser.Link("GVSuppliersSellers", "Delete");
            Assert.DoesNotContain("<td>" + WebUtility.HtmlEncode(tom) + "</td>", browser.Html);
            Assert.Contains("<td>Uma Seller</td>", browser.Html);
            // The new tax ID appearing in the search results shows that the edit was saved.
            browser.Click("btnSave", ("FormTaxID", "SUP-TAX-9"));
            Assert.Equal("/Suppliers.aspx", browser.Path);
            Assert.Contains("<td>SUP-TAX-9</td>", browser.Click("btnSearch", ("txtSearchSupplier", name)).Html);
        }

        [Fact]
        public void SearchCountsAllMatchesAndPagingKeepsTheSearch()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The two-digit suffixes 01 to 11 give eleven matches, enough for a second page.
            for (int i = 1; i <= 11; i++) CreateSupplier("Pager " + tag + " " + i.ToString("00"), "PG-" + i);
            CreateSupplier("Decoy " + tag, "DECOY");

            Browser list = new Browser().Get("/Suppliers.aspx").Click("btnSearch", ("txtSearchSupplier", "Pager " + tag));
            // The count covers all eleven matches, not only the rows on the first page, and stays
            // 11 after paging.
            Assert.Equal("11", list.Text("lblCount"));
            list.PostBack("GVSuppliers", "Page$2");
            // Page 2 must still hold the filtered results, so entry 11 appears and the Decoy
            // supplier, which does not match the search, does not.
            Assert.Contains("<td>Pager " + tag + " 11</td>", list.Html);
            Assert.DoesNotContain("<td>Decoy " + tag + "</td>", list.Html);
            Assert.Equal("11", list.Text("lblCount"));
        }

        [Fact]
        public void EditPagesWithoutAChosenRecordReturnToTheirList()
        {
            // Opening any edit page without choosing a record first redirects it to its own list
            // page.
            Assert.Equal("/Suppliers.aspx", new Browser().Get("/SuppliersEdit.aspx").Path);
            Assert.Equal("/Customers.aspx", new Browser().Get("/CustomersEdit.aspx").Path);
            Assert.Equal("/Materials.aspx", new Browser().Get("/MaterialsEdit.aspx").Path);
        }

        [Fact]
        public void NewSupplierWithoutNameOrAbbrevationAlertsAndWritesNothing()
        {
            Browser browser = new Browser().Get("/SuppliersNew.aspx");
            browser.Click("btnSave", ("FormSupplierName", ""), ("FormSupplierAbbrevation", "XX"), ("FormTaxID", "NO-NAME"));
            Assert.Contains("Supplier Name missing!", browser.Alerts());
            // An abbreviation of only a space counts as missing.
            browser.Click("btnSave", ("FormSupplierName", "No Abbrevation"), ("FormSupplierAbbrevation", " "), ("FormTaxID", "NO-ABBR"));
            Assert.Contains("Supplier Abbrevation missing!", browser.Alerts());

            // Neither tax ID appears in the list, so neither rejected save wrote a supplier.
            string list = new Browser().Get("/Suppliers.aspx").Html;
            Assert.DoesNotContain("NO-NAME", list);
            Assert.DoesNotContain("NO-ABBR", list);
        }
    }
}
