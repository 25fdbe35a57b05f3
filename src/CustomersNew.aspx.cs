/*
 * Runs the form for creating a customer, buyers and files included, before anything is written to
 * the database. The first load stores a new GUID and an empty buyer table in Session. Buyers are
 * added to and removed from that table, and uploads go into a TEMP subfolder named by the GUID
 * under three categories: tax status, contract documents and logos. Refresh buttons list those
 * folders in grids, from which files can be opened or deleted. Saving checks the two required
 * fields, inserts the customer to get its identity, inserts the buyers, then moves the listed
 * files into folders named by that id. Back deletes the TEMP folders instead.
 */
using AjaxControlToolkit;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PELROLIN
{
    /// <summary>
    /// The page keeps no state of its own between requests: the folder GUID, the buyer table and
    /// the new customer id all live in Session, so loading the page again in the same session
    /// replaces the GUID and empties the buyer table.
    /// </summary>
    public class CustomersNew : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET fills these protected fields from the markup controls with the same IDs, so a
        /// field renamed without its control stays null.
        /// </summary>
        protected ScriptManagerProxy ScriptManagerProxy1;
        protected UpdateProgress UpdateProgress1;
        protected UpdatePanel UpdatePanelCustomerNew;
        protected TextBox FormCustomerName;
        protected TextBox FormCustomerAbbrevation;
        protected TextBox FormVendorNo;
        protected TextBox FormTaxID;
        protected TextBox FormBillToStreet;
        protected TextBox FormBillToSuburb;
        protected TextBox FormBillToMunicipality;
        protected TextBox FormBillToZipCode;
        protected TextBox FormBillToState;
        protected TextBox FormBillToCountry;
        protected TextBox FormShipToStreet;
        protected TextBox FormShipToSuburb;
        protected TextBox FormShipToMunicipality;
        protected TextBox FormShipToZipCode;
        protected TextBox FormShipToState;
        protected TextBox FormShipToCountry;
        protected ModalPopupExtender ModalPopupExtenderBuyers;
        protected Panel panModalPopup;
        protected TextBox FormBuyerName;
        protected TextBox FormBuyerEmail;
        protected TextBox FormBuyerPhone;
        protected Button btnSaveBuyer;
        protected Button btnCancelButton;
        protected Button btnNewBuyer;
        protected GridView GVCustomersBuyers;
        protected TextBox FormTermsPayment;
        protected DropDownList FormDropDownCurrency;
        protected AsyncFileUpload AsyncFileUploadTaxStatus;
        protected Button btnRefresh;
        protected GridView GVFilesTaxStatus;
        protected AsyncFileUpload AsyncFileUploadContractDocuments;
        protected Button btnRefreshCD;
        protected GridView GVFilesContractDocuments;
        protected AsyncFileUpload AsyncFileUploadLogo;
        protected Button btnRefreshLogo;
        protected GridView GVFilesLogo;
        protected Button btnSave;
        protected Button btnBack;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; postbacks must skip it, or each click would issue a
            // new GUID, lose track of uploaded files and empty the buyer list.
            if (!IsPostBack)
            {
                // The GUID names this page's own TEMP subfolder in all three file categories, and
                // its string form appears both in disk paths and in the URLs opened from the
                // grids.
                Session["NewUserGuid"] = Guid.NewGuid();

                // InsertBuyers reads these column names; rows hold plain strings exactly as typed,
                // empty ones included.
                DataTable dt = new DataTable();
                dt.Columns.Add("BuyerName");
                dt.Columns.Add("BuyerEmail");
                dt.Columns.Add("BuyerPhone");
                Session["dtBuyers"] = dt;
                // Binding the empty table gives the grid its first, row-less state.
                GVCustomersBuyers.DataSource = dt;
                GVCustomersBuyers.DataBind();

                FormCustomerName.Focus();
            }
        }

        #region Buyers

        /// <summary>
        /// Appends one buyer from the popup fields without validation, so blank or repeated buyers
        /// are accepted, then rebinds so grid row i keeps matching table row i, which InsertBuyers
        /// relies on.
        /// </summary>
        protected void btnSaveBuyer_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)Session["dtBuyers"];
            DataRow dr = dt.NewRow();
            dr["BuyerName"] = FormBuyerName.Text;
            dr["BuyerEmail"] = FormBuyerEmail.Text;
            dr["BuyerPhone"] = FormBuyerPhone.Text;
            dt.Rows.Add(dr);
            Session["dtBuyers"] = dt;
            GVCustomersBuyers.DataSource = dt;
            GVCustomersBuyers.DataBind();
        }
        protected void btnCancelButton_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The command argument is used as the row index; Convert.ToInt16 throws on non-numeric
        /// text or values above 32767, and RemoveAt throws past the last row. Rebinding then moves
        /// later rows up, so indexes stay in line with the table.
        /// </summary>
        protected void GVCustomersBuyers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteBuyer")
            {
                DataTable dt = (DataTable)Session["dtBuyers"];
                dt.Rows.RemoveAt(Convert.ToInt16(e.CommandArgument));
                Session["dtBuyers"] = dt;
                GVCustomersBuyers.DataSource = dt;
                GVCustomersBuyers.DataBind();
            }
        }
        #endregion

        #region Tax Status
        /// <summary>
        /// Only names for which Uploads.Allowed returns true are stored; others are dropped without
        /// a message.
        /// </summary>
        protected void AsyncFileUploadTaxStatus_UploadedComplete(object sender, AjaxControlToolkit.AsyncFileUploadEventArgs e)
        {
            if (!Uploads.Allowed(e.FileName)) return;
            string directoryPath = Server.MapPath("CUSTOMERS_FILES/TAX_STATUS/TEMP/" + Session["NewUserGuid"] + "/");
            // The folder is created here, on the first upload, because nothing creates it when the
            // page loads.
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            // Path.GetFileName keeps only the last segment of the client's name, e.g.
            // "C:\docs\rfc.pdf" becomes "rfc.pdf", so two uploads with the same name end up at the
            // same path.
            AsyncFileUploadTaxStatus.SaveAs(directoryPath + System.IO.Path.GetFileName(e.FileName));
        }

        /// <summary>
        /// Lists the logo TEMP folder into a one-column "file" table for the grid; nothing is
        /// listed until the refresh button calls this after uploads.
        /// </summary>
        private void BindGrid_CustomersLogo()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("file", typeof(string));
            try
            {
                // If no logo has been uploaded yet the folder does not exist, GetFiles throws, the
                // catch reports it with an alert and the grid keeps whatever it showed before.
                string[] files = Directory.GetFiles(Server.MapPath("/CUSTOMERS_FILES/LOGOS/TEMP/" + Session["NewUserGuid"]), "*");
                foreach (string filePath in files)
                {
                    dt.Rows.Add(Path.GetFileName(filePath));
                }

                GVFilesLogo.DataSource = dt;
                GVFilesLogo.DataBind();
            }
            catch (System.Exception ex)
            {
                Response.Write("<script>alert('" + ex.Message + "')</script>");
            }

        }

        /// <summary>
        /// Works like the logo list, over the contract documents TEMP folder.
        /// </summary>
        private void BindGrid_CustomersContractDocuments()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("file", typeof(string));
            try
            {
                string[] files = Directory.GetFiles(Server.MapPath("/CUSTOMERS_FILES/CONTRACT_DOCUMENTS/TEMP/" + Session["NewUserGuid"]), "*");
                foreach (string filePath in files)
                {
                    dt.Rows.Add(Path.GetFileName(filePath));
                }

                GVFilesContractDocuments.DataSource = dt;
                GVFilesContractDocuments.DataBind();
            }
            catch (System.Exception ex)
            {
                Response.Write("<script>alert('" + ex.Message + "')</script>");
            }

        }
        /// <summary>
        /// Works like the logo list for tax status files; it is also called after a delete so the
        /// grid drops the removed row.
        /// </summary>
        private void BindGrid_CustomersTaxStatus()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("file", typeof(string));
            try
            {
                string[] files = Directory.GetFiles(Server.MapPath("/CUSTOMERS_FILES/TAX_STATUS/TEMP/" + Session["NewUserGuid"]), "*");
                foreach (string filePath in files)
                {
                    dt.Rows.Add(Path.GetFileName(filePath));
                }

                GVFilesTaxStatus.DataSource = dt;
                GVFilesTaxStatus.DataBind();
            }
            catch (System.Exception ex)
            {
                Response.Write("<script>alert('" + ex.Message + "')</script>");
            }

        }
        /// <summary>
        /// The grid is refreshed only by this button, so a file uploaded but not refreshed stays
        /// off the grid and is not moved on save.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            BindGrid_CustomersTaxStatus();
        }
        /// <summary>
        /// Handles the open and delete commands; in both, the command argument is the file name
        /// shown in the row.
        /// </summary>
        protected void GVFilesTaxStatus_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "OpenTaxStatus")
            {
                // The file name is escaped for a JavaScript string literal, and the script is
                // registered against the update panel so it runs after the partial postback and
                // opens the file's URL in a new window.
                string s = "window.open('/CUSTOMERS_FILES/TAX_STATUS/TEMP/" + Session["NewUserGuid"] + "/" + HttpUtility.JavaScriptStringEncode(e.CommandArgument.ToString()) + "', '_blank');";
                ScriptManager.RegisterClientScriptBlock(UpdatePanelCustomerNew, UpdatePanelCustomerNew.GetType(), "Open", s, true);
            }
            if (e.CommandName == "DeleteTaxStatus")
            {
                string directoryPath = Server.MapPath("CUSTOMERS_FILES/TAX_STATUS/TEMP/" + Session["NewUserGuid"] + "/");
                string file = directoryPath + e.CommandArgument;
                // The file is removed only when the combined path names an existing file;
                // otherwise nothing changes and the grid is not rebound.
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                    BindGrid_CustomersTaxStatus();
                }
            }
        }
        #endregion
        #region Contract Documents

        /// <summary>
        /// Stores into the contract documents TEMP folder for this GUID, with the same checks as
        /// the tax status upload.
        /// </summary>
        protected void AsyncFileUploadContractDocuments_UploadedComplete(object sender, AjaxControlToolkit.AsyncFileUploadEventArgs e)
        {
            if (!Uploads.Allowed(e.FileName)) return;
            string directoryPath = Server.MapPath("CUSTOMERS_FILES/CONTRACT_DOCUMENTS/TEMP/" + Session["NewUserGuid"] + "/");
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            AsyncFileUploadContractDocuments.SaveAs(directoryPath + System.IO.Path.GetFileName(e.FileName));
        }
        /// <summary>
        /// Lists contract documents on demand, as btnRefresh_Click does for tax status files.
        /// </summary>
        protected void btnRefreshCD_Click(object sender, EventArgs e)
        {
            BindGrid_CustomersContractDocuments();
        }
        /// <summary>
        /// Opens and deletes files as the tax status grid does, with the contract documents folder
        /// and command names.
        /// </summary>
        protected void GVFilesContractDocuments_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "OpenContractDocuments")
            {
                string s = "window.open('/CUSTOMERS_FILES/CONTRACT_DOCUMENTS/TEMP/" + Session["NewUserGuid"] + "/" + HttpUtility.JavaScriptStringEncode(e.CommandArgument.ToString()) + "', '_blank');";
                ScriptManager.RegisterClientScriptBlock(UpdatePanelCustomerNew, UpdatePanelCustomerNew.GetType(), "Open", s, true);
            }
            if (e.CommandName == "DeleteContractDocuments")
            {
                string directoryPath = Server.MapPath("CUSTOMERS_FILES/CONTRACT_DOCUMENTS/TEMP/" + Session["NewUserGuid"] + "/");
                string file = directoryPath + e.CommandArgument;
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                    BindGrid_CustomersContractDocuments();
                }
            }
        }
        #endregion
        #region Logos
        /// <summary>
        /// Stores into the logos TEMP folder for this GUID, with the same checks as the other
        /// uploads.
        /// </summary>
        protected void AsyncFileUploadLogo_UploadedComplete(object sender, AjaxControlToolkit.AsyncFileUploadEventArgs e)
        {
            if (!Uploads.Allowed(e.FileName)) return;
            string directoryPath = Server.MapPath("CUSTOMERS_FILES/LOGOS/TEMP/" + Session["NewUserGuid"] + "/");
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            AsyncFileUploadLogo.SaveAs(directoryPath + System.IO.Path.GetFileName(e.FileName));
        }
        /// <summary>
        /// Lists logos on demand, like the other refresh buttons.
        /// </summary>
        protected void btnRefreshLogo_Click(object sender, EventArgs e)
        {
            BindGrid_CustomersLogo();
        }
        /// <summary>
        /// Opens and deletes files as the other file grids do, with the logos folder and command
        /// names.
        /// </summary>
        protected void GVFilesLogo_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "OpenLogo")
            {
                string s = "window.open('/CUSTOMERS_FILES/LOGOS/TEMP/" + Session["NewUserGuid"] + "/" + HttpUtility.JavaScriptStringEncode(e.CommandArgument.ToString()) + "', '_blank');";
                ScriptManager.RegisterClientScriptBlock(UpdatePanelCustomerNew, UpdatePanelCustomerNew.GetType(), "Open", s, true);
            }
            if (e.CommandName == "DeleteLogo")
            {
                string directoryPath = Server.MapPath("CUSTOMERS_FILES/LOGOS/TEMP/" + Session["NewUserGuid"] + "/");
                string file = directoryPath + e.CommandArgument;
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                    BindGrid_CustomersLogo();
                }
            }
        }
        #endregion

        /// <summary>
        /// The order of steps matters: InsertCustomer must run first because it stores the new id
        /// in Session["IdCustomer"], which the buyer insert and all three file moves use.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Only the name and abbreviation are required, and text made only of spaces counts as
            // missing; each failure shows one alert, moves focus and returns before any database
            // write.
            if (FormCustomerName.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Customer Name missing!')", true);
                FormCustomerName.Focus();
                return;
            }
            if(FormCustomerAbbrevation.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Customer Abbrevation missing!')", true);
                FormCustomerAbbrevation.Focus();
                return;
            }

            // Each step opens its own connection with no shared transaction, so if a later step
            // throws, the customer row and any buyers or files already handled stay as they are.
            InsertCustomer();
            InsertBuyers(Session["IdCustomer"].ToString());
            // The moves follow the grids' current rows, not the folders, so only files listed at
            // the last refresh are moved and the rest stay in TEMP.
            if(GVFilesTaxStatus.Rows.Count > 0) { CopyTaxStatus(Session["IdCustomer"].ToString()); }
            if (GVFilesContractDocuments.Rows.Count > 0) { CopyContractDocuments(Session["IdCustomer"].ToString()); }
            if (GVFilesLogo.Rows.Count > 0) { CopyLogos(Session["IdCustomer"].ToString()); }

            // Registered as a startup script, so it runs once the response loads: the alert shows
            // first, then the browser goes to the customer list.
            string script = "alert('Customer Created Successfully!'); window.location='" + Request.ApplicationPath + "Customers.aspx'";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", script, true);
        }

        #region Copy Folder Data
        /// <summary>
        /// For each listed row, reads the file name from its lbTaxStatus link and moves the file
        /// from the GUID TEMP folder, e.g. id 42 and "a.pdf" go to
        /// CUSTOMERS_FILES/TAX_STATUS/42/a.pdf.
        /// </summary>
        private void CopyTaxStatus(string IdCustomer)
        {
            for (int i = 0; i <= GVFilesTaxStatus.Rows.Count - 1; i++)
            {
                // The link is looked up from the first cell's second child control, so the grid
                // template must keep that layout.
                LinkButton NameFile = (LinkButton)(GVFilesTaxStatus.Rows[i].Cells[0].Controls[1].FindControl("lbTaxStatus"));
                string file = NameFile.Text;
                string tempFile = Server.MapPath("CUSTOMERS_FILES/TAX_STATUS/TEMP/" + Session["NewUserGuid"] + "/" + file);
                string destinationDir = Server.MapPath("CUSTOMERS_FILES/TAX_STATUS/" + IdCustomer + "/");
                string destinationFile = Server.MapPath("CUSTOMERS_FILES/TAX_STATUS/" + IdCustomer + "/" + file);
                if (!Directory.Exists(destinationDir))
                {
                    Directory.CreateDirectory(destinationDir);
                }
                // File.Move throws if the source was deleted since the last refresh or the
                // destination already exists, and files moved earlier in the loop stay moved.
                File.Move(tempFile, destinationFile);
            }
        }
        /// <summary>
        /// Moves contract documents the same way as CopyTaxStatus, reading each name from
        /// lbContractDocuments.
        /// </summary>
        private void CopyContractDocuments(string IdCustomer)
        {
            for (int i = 0; i <= GVFilesContractDocuments.Rows.Count - 1; i++)
            {
                LinkButton NameFile = (LinkButton)(GVFilesContractDocuments.Rows[i].Cells[0].Controls[1].FindControl("lbContractDocuments"));
                string file = NameFile.Text;
                string tempFile = Server.MapPath("CUSTOMERS_FILES/CONTRACT_DOCUMENTS/TEMP/" + Session["NewUserGuid"] + "/" + file);
                string destinationDir = Server.MapPath("CUSTOMERS_FILES/CONTRACT_DOCUMENTS/" + IdCustomer + "/");
                string destinationFile = Server.MapPath("CUSTOMERS_FILES/CONTRACT_DOCUMENTS/" + IdCustomer + "/" + file);
                if (!Directory.Exists(destinationDir))
                {
                    Directory.CreateDirectory(destinationDir);
                }
                File.Move(tempFile, destinationFile);
            }
        }
        /// <summary>
        /// Moves logos the same way as CopyTaxStatus, reading each name from lbLogo.
        /// </summary>
        private void CopyLogos(string IdCustomer)
        {
            for (int i = 0; i <= GVFilesLogo.Rows.Count - 1; i++)
            {
                LinkButton NameFile = (LinkButton)(GVFilesLogo.Rows[i].Cells[0].Controls[1].FindControl("lbLogo"));
                string file = NameFile.Text;
                string tempFile = Server.MapPath("CUSTOMERS_FILES/LOGOS/TEMP/" + Session["NewUserGuid"] + "/" + file);
                string destinationDir = Server.MapPath("CUSTOMERS_FILES/LOGOS/" + IdCustomer + "/");
                string destinationFile = Server.MapPath("CUSTOMERS_FILES/LOGOS/" + IdCustomer + "/" + file);
                if (!Directory.Exists(destinationDir))
                {
                    Directory.CreateDirectory(destinationDir);
                }
                File.Move(tempFile, destinationFile);
            }
        }
        #endregion

        /// <summary>
        /// Inserts one CustomersBuyers row per buyer under the given customer id; with no buyers
        /// the loop does nothing.
        /// </summary>
        private void InsertBuyers(string IdCustomer)
        {
            // The buyers are read from the table the grid shows, as typed: the grid's cells hold
            // "&nbsp;" for an empty value.
            DataTable dtBuyers = (DataTable)Session["dtBuyers"];
            // Loops over the grid's row count but reads the values from the session table, so the
            // two must have the same rows in the same order, which rebinding after every change
            // keeps.
            for (int i = 0; i <= GVCustomersBuyers.Rows.Count - 1; i++)
            {
                //OPEN SQL CONNECTION
                string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
                using SqlConnection conn = new SqlConnection(connectionString);
                // A new connection is opened for every buyer, and the using declaration disposes
                // it at the end of each pass.
                conn.Open();

                SqlCommand cmd;
                string sql = "INSERT INTO CustomersBuyers (BuyerName,BuyerEmail,BuyerPhone,IdCustomer) VALUES (@BuyerName,@BuyerEmail,@BuyerPhone,@IdCustomer);";
                cmd = new SqlCommand(sql, conn);

                // Values go in as parameters, as strings taken from the table, so an empty field
                // is stored as an empty string rather than NULL.
                cmd.Parameters.AddWithValue("@BuyerName", dtBuyers.Rows[i]["BuyerName"].ToString());
                cmd.Parameters.AddWithValue("@BuyerEmail", dtBuyers.Rows[i]["BuyerEmail"].ToString());
                cmd.Parameters.AddWithValue("@BuyerPhone", dtBuyers.Rows[i]["BuyerPhone"].ToString());
                cmd.Parameters.AddWithValue("@IdCustomer", IdCustomer);

                //EXECUTE QUERY
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                //CLOSE SQL CONNECTION
                conn.Close();
            }
        }

        /// <summary>
        /// Inserts the customer from the trimmed form fields and reads back the new identity in the
        /// same batch.
        /// </summary>
        private void InsertCustomer()
        {
            //OPEN SQL CONNECTION
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();

            SqlCommand cmd;
            // SCOPE_IDENTITY in the same batch returns the id generated by this insert, and
            // ExecuteScalar returns it as the first column of the only row.
            string sql = "INSERT INTO Customers (CustomerName,CustomerAbbrevation,VendorNo,TaxId,BillToStreet,BillToSuburb,BillToMunicipality,BillToZipCode,BillToState,BillToCountry,ShipToStreet,ShipToSuburb,ShipToMunicipality,ShipToZipCode,ShipToState,ShipToCountry,TermsPayment,Currency,CreationDate,ModifiedDate) VALUES (@CustomerName,@CustomerAbbrevation,@VendorNo,@TaxId,@BillToStreet,@BillToSuburb,@BillToMunicipality,@BillToZipCode,@BillToState,@BillToCountry,@ShipToStreet,@ShipToSuburb,@ShipToMunicipality,@ShipToZipCode,@ShipToState,@ShipToCountry,@TermsPayment,@Currency,@CreationDate,@ModifiedDate); SELECT SCOPE_IDENTITY()";
            cmd = new SqlCommand(sql, conn);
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
            // On a DropDownList, Text is the selected value, so the stored currency is the
            // option's value, not its shown text.
            cmd.Parameters.AddWithValue("@Currency", FormDropDownCurrency.Text.Trim());
            // The two DateTime.Now calls are separate and in server local time, so the two stamps
            // can differ by a few ticks.
            cmd.Parameters.AddWithValue("@CreationDate", DateTime.Now);
            cmd.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
            //EXECUTE QUERY
            object oResult = cmd.ExecuteScalar();
            // The id is stored as returned, and callers turn it into text with ToString, e.g. 42
            // becomes "42" for both the buyer rows and the folder names.
            Session["IdCustomer"] = oResult;
            cmd.Dispose();
            //CLOSE SQL CONNECTION
            conn.Close();
        }

        /// <summary>
        /// Drops this page's uploads by deleting each category's GUID folder with its contents,
        /// then sends the browser to the customer list; nothing touches the database.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            //Delete Folder temp (without the session's folder name the path would be all of TEMP)
            string directoryPath = Server.MapPath("CUSTOMERS_FILES/TAX_STATUS/TEMP/" + Session["NewUserGuid"] + "/");
            // Exists keeps Directory.Delete from throwing for a category that had no uploads,
            // while the null check guards the session key.
            if (Session["NewUserGuid"] != null && System.IO.Directory.Exists(directoryPath))
            {
                System.IO.Directory.Delete(directoryPath, true);
            }
            string directoryPath2 = Server.MapPath("CUSTOMERS_FILES/CONTRACT_DOCUMENTS/TEMP/" + Session["NewUserGuid"] + "/");
            if (Session["NewUserGuid"] != null && System.IO.Directory.Exists(directoryPath2))
            {
                System.IO.Directory.Delete(directoryPath2, true);
            }
            string directoryPath3 = Server.MapPath("CUSTOMERS_FILES/LOGOS/TEMP/" + Session["NewUserGuid"] + "/");
            if (Session["NewUserGuid"] != null && System.IO.Directory.Exists(directoryPath3))
            {
                System.IO.Directory.Delete(directoryPath3, true);
            }
            //Return to Customers Form
            Response.Redirect("/Customers.aspx");
        }
    }
}
