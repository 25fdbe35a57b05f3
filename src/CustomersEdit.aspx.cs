/*
 * Loads one customer, chosen by Session["CustomerID"], into an edit form and saves the form back
 * to the Customers table. It also keeps that customer's buyers list and manages three folders of
 * uploaded files. Every query, insert, delete and folder path keys off that session value, so it
 * must be set before the page is opened. Page_Load binds the form and all four grids once; later
 * postbacks change one part and rebind only that part's grid. Upload handlers only save files, the
 * matching refresh button rebinds the file grid to show them, and row commands open or delete a
 * listed file.
 */
using System;
using System.Linq;
using System.Web.UI;

namespace PELROLIN
{
    public class CustomersEdit : System.Web.UI.Page
    {
        /// <summary>
        /// Controls declared in the page markup; each field name matches a control ID there so
        /// ASP.NET assigns the instance, and renaming one side without the other leaves the field
        /// null at run time.
        /// </summary>
        protected System.Web.UI.ScriptManagerProxy ScriptManagerProxy1;
        protected System.Web.UI.UpdateProgress UpdateProgress1;
        protected System.Web.UI.UpdatePanel UpdatePanelCustomerEdit;
        protected System.Web.UI.WebControls.TextBox FormCustomerID;
        protected System.Web.UI.WebControls.TextBox FormCustomerName;
        protected System.Web.UI.WebControls.TextBox FormCustomerAbbrevation;
        protected System.Web.UI.WebControls.TextBox FormVendorNo;
        protected System.Web.UI.WebControls.TextBox FormTaxID;
        protected System.Web.UI.WebControls.TextBox FormBillToStreet;
        protected System.Web.UI.WebControls.TextBox FormBillToSuburb;
        protected System.Web.UI.WebControls.TextBox FormBillToMunicipality;
        protected System.Web.UI.WebControls.TextBox FormBillToZipCode;
        protected System.Web.UI.WebControls.TextBox FormBillToState;
        protected System.Web.UI.WebControls.TextBox FormBillToCountry;
        protected System.Web.UI.WebControls.TextBox FormShipToStreet;
        protected System.Web.UI.WebControls.TextBox FormShipToSuburb;
        protected System.Web.UI.WebControls.TextBox FormShipToMunicipality;
        protected System.Web.UI.WebControls.TextBox FormShipToZipCode;
        protected System.Web.UI.WebControls.TextBox FormShipToState;
        protected System.Web.UI.WebControls.TextBox FormShipToCountry;
        protected AjaxControlToolkit.ModalPopupExtender ModalPopupExtenderBuyers;
        protected System.Web.UI.WebControls.Panel panModalPopup;
        protected System.Web.UI.WebControls.TextBox FormBuyerName;
        protected System.Web.UI.WebControls.TextBox FormBuyerEmail;
        protected System.Web.UI.WebControls.TextBox FormBuyerPhone;
        protected System.Web.UI.WebControls.Button btnSaveBuyer;
        protected System.Web.UI.WebControls.Button btnCancelButton;
        protected System.Web.UI.WebControls.Button btnNewBuyer;
        protected System.Web.UI.WebControls.GridView GVCustomersBuyers;
        protected System.Web.UI.WebControls.TextBox FormTermsPayment;
        protected System.Web.UI.WebControls.DropDownList FormDropDownCurrency;
        protected AjaxControlToolkit.AsyncFileUpload AsyncFileUploadTaxStatus;
        protected System.Web.UI.WebControls.Button btnRefresh;
        protected System.Web.UI.WebControls.GridView GVFilesTaxStatus;
        protected AjaxControlToolkit.AsyncFileUpload AsyncFileUploadContractDocuments;
        protected System.Web.UI.WebControls.Button btnRefreshCD;
        protected System.Web.UI.WebControls.GridView GVFilesContractDocuments;
        protected AjaxControlToolkit.AsyncFileUpload AsyncFileUploadLogo;
        protected System.Web.UI.WebControls.Button btnRefreshLogo;
        protected System.Web.UI.WebControls.GridView GVFilesLogo;
        protected System.Web.UI.WebControls.TextBox FormCreationDate;
        protected System.Web.UI.WebControls.TextBox FormModifiedDate;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnBack;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Multipart encoding lets the browser send file contents in the form post; it is set
            // on every request because every render writes the form tag again.
            Page.Form.Enctype = "multipart/form-data";

            // Only the first request binds; on postbacks the controls keep their values from view
            // state, so the user's edits are not overwritten before the click handlers read them.
            if (!IsPostBack)
            {
                BindGrid_Customers();
                BindGrid_CustomersBuyers();
                BindGrid_CustomersTaxStatus();
                BindGrid_CustomersContractDocuments();
                BindGrid_CustomersLogo();
                FormCustomerName.Focus();
            }
        }
       
        /// <summary>
        /// Lists the file names in this customer's logo folder as a one-column table whose "file"
        /// column the grid binds to. Only the name part is kept, e.g. ...\LOGOS\12\acme.png becomes
        /// acme.png. If the folder does not exist yet, GetFiles throws, the catch writes an alert
        /// script into the response and the grid is left unbound.
        /// </summary>
        private void BindGrid_CustomersLogo()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("file", typeof(string));
            try
            {
                string[] files = System.IO.Directory.GetFiles(Server.MapPath("/CUSTOMERS_FILES/LOGOS/" + Session["CustomerID"]?.ToString()), "*");
                foreach (string file in files)
                {
                    dt.Rows.Add(System.IO.Path.GetFileName(file));
                }
                GVFilesLogo.DataSource = dt;
                GVFilesLogo.DataBind();
            }
            catch (Exception ex)
            {
                Response.Write("<script>alert('" + ex.Message + "')</script>");
            }
        }

        /// <summary>
        /// Same listing as the logo grid, for the contract documents folder; a customer with no
        /// folder yet ends in the same alert.
        /// </summary>
        private void BindGrid_CustomersContractDocuments()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("file", typeof(string));
            try
            {
                string[] files = System.IO.Directory.GetFiles(Server.MapPath("/CUSTOMERS_FILES/CONTRACT_DOCUMENTS/" + Session["CustomerID"]?.ToString()), "*");
                foreach (string file in files)
                {
                    dt.Rows.Add(System.IO.Path.GetFileName(file));
                }
                GVFilesContractDocuments.DataSource = dt;
                GVFilesContractDocuments.DataBind();
            }
            catch (Exception ex)
            {
                Response.Write("<script>alert('" + ex.Message + "')</script>");
            }
        }

        /// <summary>
        /// Same listing as the logo grid, for the tax status folder; a missing folder ends in the
        /// same alert.
        /// </summary>
        private void BindGrid_CustomersTaxStatus()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("file", typeof(string));
            try
            {
                string[] files = System.IO.Directory.GetFiles(Server.MapPath("/CUSTOMERS_FILES/TAX_STATUS/" + Session["CustomerID"]?.ToString()), "*");
                foreach (string file in files)
                {
                    dt.Rows.Add(System.IO.Path.GetFileName(file));
                }
                GVFilesTaxStatus.DataSource = dt;
                GVFilesTaxStatus.DataBind();
            }
            catch (Exception ex)
            {
                Response.Write("<script>alert('" + ex.Message + "')</script>");
            }
        }

        /// <summary>
        /// Reads the single Customers row whose Id equals the session value and copies each column
        /// into its form field with ToString, so database NULLs show as empty text and date columns
        /// use the server culture's format.
        /// </summary>
        private void BindGrid_Customers()
        {
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(StrCon))
            {
                using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand())
                {
                    string StrSql = "SELECT * FROM Customers WHERE Id=@Id";

                    cmd.Parameters.AddWithValue("@Id", Session["CustomerID"]);
                    cmd.CommandText = StrSql;
                    cmd.Connection = con;
                    using (System.Data.SqlClient.SqlDataAdapter adp = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        adp.Fill(dt);

                        // A missing or expired CustomerID gives no rows: back to the list.
                        if (dt.Rows.Count == 0)
                        {
                            Response.Redirect("/Customers.aspx");
                        }

                        // Columns are read by name from the SELECT * result, so renaming a column
                        // in the table breaks the matching line here at run time.
                        FormCustomerID.Text = dt.Rows[0]["Id"].ToString();
                        FormCustomerName.Text = dt.Rows[0]["CustomerName"].ToString();
                        FormCustomerAbbrevation.Text = dt.Rows[0]["CustomerAbbrevation"].ToString();
                        FormVendorNo.Text = dt.Rows[0]["VendorNo"].ToString();
                        FormTaxID.Text = dt.Rows[0]["TaxID"].ToString();
                        FormBillToStreet.Text = dt.Rows[0]["BillToStreet"].ToString();
                        FormBillToSuburb.Text = dt.Rows[0]["BillToSuburb"].ToString();
                        FormBillToMunicipality.Text = dt.Rows[0]["BillToMunicipality"].ToString();
                        FormBillToZipCode.Text = dt.Rows[0]["BillToZipCode"].ToString();
                        FormBillToState.Text = dt.Rows[0]["BillToState"].ToString();
                        FormBillToCountry.Text = dt.Rows[0]["BillToCountry"].ToString();
                        FormShipToStreet.Text = dt.Rows[0]["ShipToStreet"].ToString();
                        FormShipToSuburb.Text = dt.Rows[0]["ShipToSuburb"].ToString();
                        FormShipToMunicipality.Text = dt.Rows[0]["ShipToMunicipality"].ToString();
                        FormShipToZipCode.Text = dt.Rows[0]["ShipToZipCode"].ToString();
                        FormShipToState.Text = dt.Rows[0]["ShipToState"].ToString();
                        FormShipToCountry.Text = dt.Rows[0]["ShipToCountry"].ToString();
                        FormTermsPayment.Text = dt.Rows[0]["TermsPayment"].ToString();
                        // Setting Text on a DropDownList selects the list item whose value equals
                        // the stored currency.
                        FormDropDownCurrency.Text = dt.Rows[0]["Currency"].ToString();
                        // CreationDate and ModifiedDate are only displayed; UpdateCustomer never
                        // reads these fields back and sets ModifiedDate from the server clock
                        // instead.
                        FormCreationDate.Text = dt.Rows[0]["CreationDate"].ToString();
                        FormModifiedDate.Text = dt.Rows[0]["ModifiedDate"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Binds the buyers of the current customer, ordered by IdBuyer; it runs on first load and
        /// again after every insert or delete so the grid shows the table's current rows.
        /// </summary>
        private void BindGrid_CustomersBuyers()
        {
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(StrCon))
            {
                using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand())
                {
                    string StrSql = "SELECT * FROM CustomersBuyers WHERE IdCustomer=@IdCustomer ORDER BY IdBuyer";

                    cmd.CommandText = StrSql;
                    cmd.Connection = con;
                    cmd.Parameters.AddWithValue("@IdCustomer", Session["CustomerID"]);
                    using (System.Data.SqlClient.SqlDataAdapter adp = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        adp.Fill(dt);
                        GVCustomersBuyers.DataSource = dt;
                        GVCustomersBuyers.DataBind();
                    }
                }
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Leaves without saving; pending edits on the form are discarded.
            Response.Redirect("/Customers.aspx");
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // A name of only spaces trims to empty and stops here with an alert, before any
            // database call is made.
            if (FormCustomerName.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Customer Name missing!')", true);
                FormCustomerName.Focus();
                return;
            }

            // The success script is registered only after UpdateCustomer returns, so if the update
            // throws, neither the alert nor the navigation is sent.
            UpdateCustomer();

            // After the alert the browser goes back to the list page; with ApplicationPath "/" the
            // target is "/Customers.aspx".
            string script = "alert('Customer Updated Successfully!'); window.location='" + Request.ApplicationPath + "Customers.aspx'";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", script, true);
        }

        /// <summary>
        /// Writes every editable field back to the Customers row of the session's customer in one
        /// UPDATE, trimming each text value first. Id and CreationDate are not in the SET list, so
        /// they never change here.
        /// </summary>
        private void UpdateCustomer()
        {
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(StrCon);
            // The connection opened here is disposed by the using declaration when the method
            // exits, including when the query throws, so the explicit Close only runs on the
            // normal path.
            con.Open();
            System.Data.SqlClient.SqlCommand cmd;

            string StrSql = "UPDATE Customers " +
                                                "SET CustomerName           =   @CustomerName," +
                                                    "CustomerAbbrevation    =   @CustomerAbbrevation," +
                                                    "VendorNo               =   @VendorNo," +
                                                    "TaxId                  =   @TaxId," +
                                                    "BillToStreet           =   @BillToStreet," +
                                                    "BillToSuburb           =   @BillToSuburb," +
                                                    "BillToMunicipality     =   @BillToMunicipality," +
                                                    "BillToZipCode          =   @BillToZipCode," +
                                                    "BillToState            =   @BillToState," +
                                                    "BillToCountry          =   @BillToCountry," +
                                                    "ShipToStreet           =   @ShipToStreet," +
                                                    "ShipToSuburb           =   @ShipToSuburb," +
                                                    "ShipToMunicipality     =   @ShipToMunicipality," +
                                                    "ShipToZipCode          =   @ShipToZipCode," +
                                                    "ShipToState            =   @ShipToState," +
                                                    "ShipToCountry          =   @ShipToCountry," +
                                                    "TermsPayment           =   @TermsPayment," +
                                                    "Currency               =   @Currency," +
                                                    "ModifiedDate           =   @ModifiedDate " +
                                 "WHERE Id = @Id";
            cmd = new System.Data.SqlClient.SqlCommand(StrSql, con);

            cmd.Parameters.AddWithValue("@CustomerName", FormCustomerName.Text.Trim());
            cmd.Parameters.AddWithValue("@CustomerAbbrevation", FormCustomerAbbrevation.Text.Trim());
            cmd.Parameters.AddWithValue("@VendorNo", FormVendorNo.Text.Trim());
            cmd.Parameters.AddWithValue("@TaxId", FormTaxID.Text.Trim());
            cmd.Parameters.AddWithValue("@BillToStreet", FormBillToStreet.Text.Trim());
            cmd.Parameters.AddWithValue("@BillToSuburb", FormBillToSuburb.Text.Trim());
            cmd.Parameters.AddWithValue("@BillToMunicipality", FormBillToMunicipality.Text.Trim());
            cmd.Parameters.AddWithValue("@BillToZipCode", FormBillToZipCode.Text.Trim());
            cmd.Parameters.AddWithValue("@BillToState", FormBillToState.Text.Trim());
            cmd.Parameters.AddWithValue("@BillToCountry", FormBillToCountry.Text.Trim());
            cmd.Parameters.AddWithValue("@ShipToStreet", FormShipToStreet.Text.Trim());
            cmd.Parameters.AddWithValue("@ShipToSuburb", FormShipToSuburb.Text.Trim());
            cmd.Parameters.AddWithValue("@ShipToMunicipality", FormShipToMunicipality.Text.Trim());
            cmd.Parameters.AddWithValue("@ShipToZipCode", FormShipToZipCode.Text.Trim());
            cmd.Parameters.AddWithValue("@ShipToState", FormShipToState.Text.Trim());
            cmd.Parameters.AddWithValue("@ShipToCountry", FormShipToCountry.Text.Trim());
            cmd.Parameters.AddWithValue("@TermsPayment", FormTermsPayment.Text.Trim());
            cmd.Parameters.AddWithValue("@Currency", FormDropDownCurrency.Text.Trim());
            // ModifiedDate comes from the web server's local clock at save time.
            cmd.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
            // When the session entry is missing, DBNull is sent and Id = NULL matches no row, so
            // the UPDATE changes nothing and raises no error.
            cmd.Parameters.AddWithValue("@Id", (object)Session["CustomerID"]?.ToString() ?? DBNull.Value);

            cmd.ExecuteNonQuery();
            cmd.Dispose();
            con.Close();
        }

        /// <summary>
        /// Adds a buyer from the popup fields to the current customer and rebinds the buyers grid
        /// so the new row appears. The three values are inserted trimmed, and IdCustomer links the
        /// row to the customer in session.
        /// </summary>
        protected void btnSaveBuyer_Click(object sender, EventArgs e)
        {
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(StrCon);
            con.Open();
            System.Data.SqlClient.SqlCommand cmd;

            //Insert the buyer
            string StrSql = "INSERT INTO CustomersBuyers (BuyerName, BuyerEmail, BuyerPhone, IdCustomer) VALUES (@BuyerName, @BuyerEmail, @BuyerPhone, @IdCustomer)";
            cmd = new System.Data.SqlClient.SqlCommand(StrSql, con);
            
            cmd.Parameters.AddWithValue("@BuyerName", FormBuyerName.Text.Trim());
            cmd.Parameters.AddWithValue("@BuyerEmail", FormBuyerEmail.Text.Trim());
            cmd.Parameters.AddWithValue("@BuyerPhone", FormBuyerPhone.Text.Trim());
            cmd.Parameters.AddWithValue("@IdCustomer", Session["CustomerID"]);
            
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            con.Close();

            BindGrid_CustomersBuyers();
        }

        /// <summary>
        /// Handles the open and delete commands of the tax status grid; CommandArgument is used as
        /// the file name in both.
        /// </summary>
        protected void GVFilesTaxStatus_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "OpenTaxStatus")
            {
                // Opens the file by its site URL in a new tab. JavaScriptStringEncode escapes the
                // name so quotes or backslashes in it cannot end the single-quoted script string.
                // Registering against the UpdatePanel makes the script run when this partial
                // postback returns.
                string script = "window.open('/CUSTOMERS_FILES/TAX_STATUS/" + Session["CustomerID"]?.ToString() + "/" + System.Web.HttpUtility.JavaScriptStringEncode(e.CommandArgument?.ToString()) + "', '_blank');";
                ScriptManager.RegisterClientScriptBlock(UpdatePanelCustomerEdit,
                                UpdatePanelCustomerEdit.GetType(), "Open", script, true);
            }

            if (e.CommandName == "DeleteTaxStatus")
            {
                string filePath = Server.MapPath("CUSTOMERS_FILES/TAX_STATUS/" + Session["CustomerID"]?.ToString() + "/");
                // FileInFolder returns null for a rejected name and File.Exists(null) is false, so
                // in that case nothing is deleted and the grid is not rebound.
                string fileName = FileInFolder(filePath, e.CommandArgument?.ToString());
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                    BindGrid_CustomersTaxStatus();
                }
            }
        }

        /// <summary>
        /// Saves a finished async upload into this customer's tax status folder, creating the
        /// folder on the first upload. A name that Uploads.Allowed rejects is dropped without any
        /// message.
        /// </summary>
        protected void AsyncFileUploadTaxStatus_UploadedComplete(object sender, AjaxControlToolkit.AsyncFileUploadEventArgs e)
        {
            if (!Uploads.Allowed(e.FileName)) return;

            string filePath = Server.MapPath("CUSTOMERS_FILES/TAX_STATUS/" + Session["CustomerID"]?.ToString() + "/");

            if (System.IO.Directory.Exists(filePath) == false)
            {
                System.IO.Directory.CreateDirectory(filePath);
            }

            // GetFileName keeps only the last segment of the name the client sent, e.g.
            // C:\scans\report.pdf is saved as report.pdf.
            AsyncFileUploadTaxStatus.SaveAs(filePath + System.IO.Path.GetFileName(e.FileName));

        }

        /// <summary>
        /// The upload handler does not rebind, so this button is what shows files added since the
        /// last bind.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            BindGrid_CustomersTaxStatus();
        }

        protected void GVCustomersBuyers_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // CommandArgument is passed on as the buyer id.
            if (e.CommandName == "DeleteBuyer")
            {
                DeleteBuyer(e.CommandArgument.ToString());
            }
        }

        /// <summary>
        /// Deletes one buyer row and rebinds the grid. Matching IdCustomer as well as IdBuyer
        /// limits the delete to buyers of the customer in session, so an id that belongs to another
        /// customer deletes nothing.
        /// </summary>
        private void DeleteBuyer(string IdBuyer)
        {
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(StrCon);
            con.Open();
            System.Data.SqlClient.SqlCommand cmd;

            //DELETE
            string StrSql = "DELETE CustomersBuyers WHERE IdCustomer=@IdCustomer AND IdBuyer=@IdBuyer";
            cmd = new System.Data.SqlClient.SqlCommand(StrSql, con);
            cmd.Parameters.AddWithValue("@IdCustomer", Session["CustomerID"]);
            cmd.Parameters.AddWithValue("@IdBuyer", IdBuyer);

            cmd.ExecuteNonQuery();
            cmd.Dispose();
            con.Close();

            BindGrid_CustomersBuyers();
        }

        /// <summary>
        /// Same as the tax status upload, saving into the contract documents folder.
        /// </summary>
        protected void AsyncFileUploadContractDocuments_UploadedComplete(object sender, AjaxControlToolkit.AsyncFileUploadEventArgs e)
        {
            if (!Uploads.Allowed(e.FileName)) return;

            string filePath = Server.MapPath("CUSTOMERS_FILES/CONTRACT_DOCUMENTS/" + Session["CustomerID"]?.ToString() + "/");

            if (System.IO.Directory.Exists(filePath) == false)
            {
                System.IO.Directory.CreateDirectory(filePath);
            }

            AsyncFileUploadContractDocuments.SaveAs(filePath + System.IO.Path.GetFileName(e.FileName));
        }

        protected void btnRefreshCD_Click(object sender, EventArgs e)
        {
            // Shows contract documents uploaded since the last bind.
            BindGrid_CustomersContractDocuments();
        }

        /// <summary>
        /// Open and delete for contract documents, following the tax status grid: open builds a
        /// new-tab URL from the encoded name, and delete runs the name through FileInFolder first.
        /// </summary>
        protected void GVFilesContractDocuments_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "OpenContractDocuments")
            {
                string script = "window.open('/CUSTOMERS_FILES/CONTRACT_DOCUMENTS/" + Session["CustomerID"]?.ToString() + "/" + System.Web.HttpUtility.JavaScriptStringEncode(e.CommandArgument?.ToString()) + "', '_blank');";
                ScriptManager.RegisterClientScriptBlock(UpdatePanelCustomerEdit,
                                UpdatePanelCustomerEdit.GetType(), "Open", script, true);
            }
            if (e.CommandName == "DeleteContractDocuments")
            {
                string filePath = Server.MapPath("CUSTOMERS_FILES/CONTRACT_DOCUMENTS/" + Session["CustomerID"]?.ToString() + "/");
                string fileName = FileInFolder(filePath, e.CommandArgument?.ToString());
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                    BindGrid_CustomersContractDocuments();
                }
            }
        }

        /// <summary>
        /// Same as the tax status upload, saving into the logos folder.
        /// </summary>
        protected void AsyncFileUploadLogo_UploadedComplete(object sender, AjaxControlToolkit.AsyncFileUploadEventArgs e)
        {
            if (!Uploads.Allowed(e.FileName)) return;

            string filePath = Server.MapPath("CUSTOMERS_FILES/LOGOS/" + Session["CustomerID"]?.ToString() + "/");

            if (System.IO.Directory.Exists(filePath) == false)
            {
                System.IO.Directory.CreateDirectory(filePath);
            }

            AsyncFileUploadLogo.SaveAs(filePath + System.IO.Path.GetFileName(e.FileName));

        }

        protected void btnRefreshLogo_Click(object sender, EventArgs e)
        {
            // Shows logos uploaded since the last bind.
            BindGrid_CustomersLogo();
        }

        /// <summary>
        /// Open and delete for logos, following the tax status grid: the name is encoded for the
        /// open script and checked by FileInFolder before delete.
        /// </summary>
        protected void GVFilesLogo_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "OpenLogo")
            {
                string script = "window.open('/CUSTOMERS_FILES/LOGOS/" + Session["CustomerID"]?.ToString() + "/" + System.Web.HttpUtility.JavaScriptStringEncode(e.CommandArgument?.ToString()) + "', '_blank');";
                ScriptManager.RegisterClientScriptBlock(UpdatePanelCustomerEdit,
                                UpdatePanelCustomerEdit.GetType(), "Open", script, true);
            }
            if (e.CommandName == "DeleteLogo")
            {
                string filePath = Server.MapPath("CUSTOMERS_FILES/LOGOS/" + Session["CustomerID"]?.ToString() + "/");
                string fileName = FileInFolder(filePath, e.CommandArgument?.ToString());
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                    BindGrid_CustomersLogo();
                }
            }
        }

        /// <summary>
        /// Joins the folder and a listed file name, or returns null when the name is not a single
        /// plain file name. Rejected names are empty ones, "." , ".." and names with a character
        /// from GetInvalidFileNameChars, which on Windows includes both path separators. For
        /// example, "a.pdf" gives folder + "a.pdf", while "..\x.pdf" returns null. Callers pass a
        /// folder ending in a slash, so plain concatenation forms the path.
        /// </summary>
        private static string FileInFolder(string folder, string name)
        {
            if (string.IsNullOrEmpty(name) || name == "." || name == ".." ||
                name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                return null;
            }
            return folder + name;
        }

        protected void btnCancelButton_Click(object sender, EventArgs e)
        {

        }
    }
}
