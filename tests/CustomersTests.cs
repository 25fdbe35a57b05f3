/*
 * End-to-end tests of the customer pages, run against the live site through Browser. Each test
 * makes its names unique with part of a new Guid, so rows left by earlier runs never match its
 * searches or counts. CreateCustomer, IdInList and ServerPageIsRefusedAndQuotedNameOpens are
 * shared with the materials tests. The first builds a customer, the second reads an id back from a
 * listing, and the third checks how an upload grid treats a server page and a file name with a
 * quote. Ids read from listings name the folders where uploaded files must land.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace PELROLIN.Tests
{
    public class CustomersTests
    {
        /// <summary>Creates a customer through CustomersNew and returns its id from the list.</summary>
        internal static string CreateCustomer(string name)
        {
            Browser browser = new Browser().Get("/CustomersNew.aspx");
            // Only the name and abbreviation are filled, and saving with just these must succeed.
            browser.Click("btnSave", ("FormCustomerName", name), ("FormCustomerAbbrevation", "AB"));
            Assert.Contains("Customer Created Successfully!", browser.Alerts());
            // A fresh Browser has a new session, so the list is searched as a separate visit.
            return IdInList(new Browser().Get("/Customers.aspx").Click("btnSearch", ("txtSearchCustomer", name)), name);
        }

        internal static string IdInList(Browser browser, string name)
        {
            // Expects the id cell directly before the name cell; the name is escaped so its
            // characters match literally.
            Match row = Regex.Match(browser.Html, @"<td>(\d+)</td><td>" + Regex.Escape(name) + "</td>");
            Assert.True(row.Success, name + " not listed on " + browser.Path);
            return row.Groups[1].Value;
        }

        /// <summary>A file the server would run is not kept; one named with a quote opens by its name.</summary>
        internal static void ServerPageIsRefusedAndQuotedNameOpens(Browser browser, string upload, string refresh, string grid)
        {
            // Each upload is posted at once, and the refresh click then rebinds the file grid.
            browser.Upload(upload, "notes.aspx", "plain notes");
            browser.Upload(upload, "O'Neil.txt", "quoted");
            browser.Click(refresh);
            Assert.DoesNotContain(">notes.aspx</a>", browser.Html);
            browser.Link(grid, "O'Neil.txt");
            // The captured string may hold backslash escapes, so an apostrophe written as \' still
            // counts as part of one whole string literal.
            Match open = Regex.Match(browser.Html, @"window\.open\('((?:[^'\\]|\\.)*)', '_blank'\)");
            Assert.True(open.Success, "no whole window.open string on " + browser.Path);
            // Undoing the escapes must give back the file name with its quote.
            Assert.EndsWith("/O'Neil.txt", Regex.Unescape(open.Groups[1].Value));
        }

        [Fact]
        public void NewCustomerWithBuyersAndFileIsListedFoundAndEdited()
        {
            string name = "Customer " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The apostrophe and ampersand check that the buyer name is encoded and stored
            // unchanged.
            string ann = "Ann O'Neil & " + name;
            Browser browser = new Browser().Get("/CustomersNew.aspx");
            Assert.Contains("display:none", browser.Tag("panModalPopup"));
            // The customer fields typed with the first buyer stay in the form for every later
            // post; the phone is left empty on purpose.
            browser.Click("btnSaveBuyer", ("FormCustomerName", name), ("FormCustomerAbbrevation", "CU"),
                ("FormBuyerName", ann), ("FormBuyerEmail", "ann@example.com"), ("FormBuyerPhone", ""));
            browser.Click("btnSaveBuyer", ("FormBuyerName", "Bob Buyer"), ("FormBuyerEmail", "bob@example.com"), ("FormBuyerPhone", "555-2"));
            Assert.Contains("<td>Bob Buyer</td>", browser.Html);
            // Argument index 1 is the second grid row, Bob, counting from zero.
            browser.PostBack("GVCustomersBuyers", "DeleteBuyer$1");
            Assert.DoesNotContain("<td>Bob Buyer</td>", browser.Html);
            browser.Upload("AsyncFileUploadTaxStatus", "tax-status.txt", "tax status");
            browser.Click("btnRefresh");
            Assert.Contains(">tax-status.txt</a>", browser.Html);
            ServerPageIsRefusedAndQuotedNameOpens(browser, "AsyncFileUploadTaxStatus", "btnRefresh", "GVFilesTaxStatus");
            browser.Click("btnSave");
            Assert.Contains("Customer Created Successfully!", browser.Alerts());
            // Exactly one stored buyer carries Ann's name, and Bob was never written.
            Assert.Equal(1, Browser.Rows("CustomersBuyers", "BuyerName", ann));

            Browser list = new Browser().Get("/Customers.aspx").Click("btnSearch", ("txtSearchCustomer", name));
            string id = IdInList(list, name);
            // On save, the upload moves to a folder named after the new customer's id.
            Assert.True(File.Exists(Browser.SitePath("CUSTOMERS_FILES/TAX_STATUS/" + id + "/tax-status.txt")));
            // The search name is unique, so exactly one row passes the filter.
            Assert.Equal("1", list.Text("lblCount"));

            // The Edit link goes through the grid's row command and redirects to the edit page.
            Browser edit = list.Link("GVCustomers", "Edit");
            Assert.Equal("/CustomersEdit.aspx", edit.Path);
            Assert.Equal(name, edit.Value("FormCustomerName"));
            Assert.Equal("CU", edit.Value("FormCustomerAbbrevation"));
            Assert.Contains("<td>" + WebUtility.HtmlEncode(ann) + "</td>", edit.Html);
            // An empty cell, such as the blank phone, must not come out double-encoded.
            Assert.DoesNotContain("&amp;nbsp;", edit.Html);
            Assert.DoesNotContain("<td>Bob Buyer</td>", edit.Html);
            Assert.Contains(">tax-status.txt</a>", edit.Html);
            edit.Click("btnSaveBuyer", ("FormBuyerName", "Cid Buyer"), ("FormBuyerEmail", "cid@example.com"), ("FormBuyerPhone", "555-3"));
            Assert.Contains("<td>Cid Buyer</td>", edit.Html);
            // The first Delete link removes the first buyer, Ann, and leaves Cid.
            edit.Link("GVCustomersBuyers", "Delete");
            Assert.DoesNotContain("<td>" + WebUtility.HtmlEncode(ann) + "</td>", edit.Html);
            Assert.Contains("<td>Cid Buyer</td>", edit.Html);
            // An existing customer's logo is written straight to that customer's own folder, and
            // deleting it in the grid removes the file.
            edit.Upload("AsyncFileUploadLogo", "logo.png", "logo");
            edit.Click("btnRefreshLogo");
            Assert.Contains(">logo.png</a>", edit.Html);
            string logo = Browser.SitePath("CUSTOMERS_FILES/LOGOS/" + id + "/logo.png");
            Assert.True(File.Exists(logo));
            edit.Link("GVFilesLogo", "Delete");
            Assert.DoesNotContain(">logo.png</a>", edit.Html);
            Assert.False(File.Exists(logo));
            ServerPageIsRefusedAndQuotedNameOpens(edit, "AsyncFileUploadLogo", "btnRefreshLogo", "GVFilesLogo");
            // Only the tax id is typed; every other field posts the value the page already shows.
            edit.Click("btnSave", ("FormTaxID", "TAX-42"));
            Assert.Contains("Customer Updated Successfully!", edit.Alerts());

            Assert.Contains("<td>TAX-42</td>", new Browser().Get("/Customers.aspx").Click("btnSearch", ("txtSearchCustomer", name)).Html);
        }

        [Fact]
        public void NewCustomerWithoutNameAlertsAndBackRemovesTheUploads()
        {
            // On a new customer, uploads go to a temporary folder until save, and this test checks
            // that Back clears them.
            Browser browser = new Browser().Get("/CustomersNew.aspx");
            string file = Guid.NewGuid().ToString("N") + ".txt";
            browser.Upload("AsyncFileUploadContractDocuments", file, "contract");
            browser.Click("btnRefreshCD");
            Assert.Contains(">" + file + "</a>", browser.Html);
            string temp = Browser.SitePath("CUSTOMERS_FILES/CONTRACT_DOCUMENTS/TEMP");
            // The search covers subfolders, since the file may lie in a folder below TEMP.
            Assert.Single(Directory.GetFiles(temp, file, SearchOption.AllDirectories));

            // A name of a single space counts as missing.
            browser.Click("btnSave", ("FormCustomerName", " "), ("FormCustomerAbbrevation", "NN"));
            Assert.Contains("Customer Name missing!", browser.Alerts());
            // The abbreviation NN must not appear in the list, so nothing was saved.
            Assert.DoesNotContain("<td>NN</td>", new Browser().Get("/Customers.aspx").Html);

            // Back without the session cookie still lands on the list but leaves the temporary
            // file, which belongs to the session that uploaded it.
            Assert.Equal("/Customers.aspx", browser.WithoutSession().Click("btnBack").Path);
            Assert.Single(Directory.GetFiles(temp, file, SearchOption.AllDirectories));
            // Back in the session that uploaded the file removes it.
            browser.Click("btnBack");
            Assert.Equal("/Customers.aspx", browser.Path);
            Assert.Empty(Directory.GetFiles(temp, file, SearchOption.AllDirectories));
        }
    }
}
