/*
 * Creates a material record together with per-customer part numbers and per-customer prices. On
 * the first request the page loads the Customers table twice, once for each of two picker popups,
 * and keeps each result as a DataView in session. It also creates two empty DataTables in session
 * that collect the part-number and price rows the user adds or deletes across postbacks. Searches
 * set a RowFilter on the stored view, and paging rebinds from that same view. Saving inserts the
 * material first, stores its new identity in session, and then inserts every staged row under that
 * id, so the staging tables must already exist from the first load.
 */
using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace PELROLIN
{
    public partial class MaterialsNew : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Session state is built only on the first request; every postback handler reads the
            // session keys set here and assumes they exist.
            if (!IsPostBack)
            {
                BindGrid_PNCustomers();
                BindGrid_Customers();

                // A fresh, non-postback load replaces both staging tables with empty ones, which
                // discards any rows staged earlier in the session.
                BindGrid_CustomersPartNumbersEmpty();
                BindGrid_CustomersPricesEmpty();

                FormPartNumber.Focus();
            }
        }

        /// <summary>
        /// Columns added by name only are string-typed, so every staged value, including ids, is
        /// held as text and later sent to SQL as text.
        /// </summary>
        private void BindGrid_CustomersPartNumbersEmpty()
        {
            DataTable dtEmpty = new DataTable();
            dtEmpty.Columns.Add("IdCustomer");
            dtEmpty.Columns.Add("CustomerName");
            dtEmpty.Columns.Add("PartNumber");

            Session["dtCustomerPartNumbers"] = dtEmpty;

            GVCustomersPartNumbers.DataSource = dtEmpty;
            GVCustomersPartNumbers.DataBind();
        }

        /// <summary>
        /// Same shape as the part-number table, with Price holding the formatted text built in
        /// btnAddCustomerPrice_Click.
        /// </summary>
        private void BindGrid_CustomersPricesEmpty()
        {
            DataTable dtEmpty = new DataTable();
            dtEmpty.Columns.Add("IdCustomer");
            dtEmpty.Columns.Add("CustomerName");
            dtEmpty.Columns.Add("Price");

            Session["dtCustomerPrices"] = dtEmpty;

            GVCustomersPrices.DataSource = dtEmpty;
            GVCustomersPrices.DataBind();
        }

        /// <summary>
        /// Loads all customers for the part-number popup and keeps the table's DefaultView in
        /// session, so search and paging work without another query. Each call stores a new
        /// unfiltered view, which clears any earlier search, and the count label shows the
        /// unfiltered total.
        /// </summary>
        private void BindGrid_PNCustomers()
        {
            String connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;

            using (SqlConnection sqlConnection1 = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT * FROM Customers Order By Id";
                    cmd.CommandText = query;
                    cmd.Connection = sqlConnection1;

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable table = new DataTable();
                        sda.Fill(table);

                        DataView dv = table.DefaultView;
                        Session["DVPNCustomers"] = dv;

                        GVPNCustomers.DataSource = dv;
                        GVPNCustomers.DataBind();

                        lblPNCustomersCount.Text = table.Rows.Count.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Uses its own session key, so a filter set in the price popup never affects the
        /// part-number popup, and the reverse.
        /// </summary>
        private void BindGrid_Customers()
        {
            String connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;

            using (SqlConnection sqlConnection1 = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT * FROM Customers Order By Id";
                    cmd.CommandText = query;
                    cmd.Connection = sqlConnection1;

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable table = new DataTable();
                        sda.Fill(table);

                        DataView dv = table.DefaultView;
                        Session["DVCustomers"] = dv;

                        GVCustomers.DataSource = dv;
                        GVCustomers.DataBind();

                        lblCount.Text = table.Rows.Count.ToString();
                    }
                }
            }
        }

        //----------------------CUSTOMERS-------------------------

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only text reloads from the database instead of filtering, which
            // also removes any earlier filter.
            if (txtSearchCustomer.Text.Trim() != "")
            {
                DataView dv = (DataView)Session["DVCustomers"];
                // The text is escaped so that quotes, wildcards and brackets match as typed in the
                // RowFilter literal. The view is the one held in session, so the filter stays on
                // it until BindGrid_Customers replaces it.
                dv.RowFilter = "CustomerName like '%" + MaterialsIncome.EscapeLikeValue(txtSearchCustomer.Text) + "%'";

                GVCustomers.DataSource = dv;
                GVCustomers.DataBind();

                // Counts only the rows that pass the filter, for example 3 when 3 of 40 customers
                // match.
                lblCount.Text = dv.Count.ToString();
                txtSearchCustomer.Focus();
            }
            else
            {
                BindGrid_Customers();
                txtSearchCustomer.Focus();
            }

            // The popup is shown after both branches because the postback would otherwise leave it
            // closed.
            ModalPopupExtenderMaterialsNew.Show();
        }

        protected void btnClearSearch_Click(object sender, EventArgs e)
        {
            txtSearchCustomer.Text = "";
            BindGrid_Customers();

            ModalPopupExtenderMaterialsNew.Show();
        }

        protected void GVCustomers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            /* NOTE: For it to work, the LinkButton command name must be the same of the if condition */
            if (e.CommandName == "SelectCustomer")
            {
                // The command argument is used as an index into GVCustomers.Rows, which holds only
                // the rows of the current page; cell 0 holds the id as text and cell 1 the link
                // whose text is the name.
                string idCustomer = GVCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;

                LinkButton lnkCustomerName = (System.Web.UI.WebControls.LinkButton)GVCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0];
                string strCustomerName = lnkCustomerName.Text;

                //Populate Form
                FormIdCustomer.Text = idCustomer;
                FormCustomerName.Text = strCustomerName;

                // Resets the search and paging after the values are read, so the next opening
                // starts unfiltered on page one; rebinding first would replace the rows being
                // read.
                txtSearchCustomer.Text = "";
                GVCustomers.PageIndex = 0;
                BindGrid_Customers();

                //Close Modal Popup
                ModalPopupExtenderMaterialsNew.Hide();

                // Clears the price box so a value typed for a previous customer is not carried
                // over.
                FormCustomerPrice.Text = "";
                FormCustomerPrice.Focus();
            }
        }

        /// <summary>
        /// The grid is rebound from the session view, so paging keeps any search filter. The popup
        /// is shown again because the postback hides it.
        /// </summary>
        protected void GVCustomers_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GVCustomers.PageIndex = e.NewPageIndex;
            GVCustomers.DataSource = (DataView)Session["DVCustomers"];
            GVCustomers.DataBind();

            ModalPopupExtenderMaterialsNew.Show();
        }

        protected void GVCustomersPrices_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            /* NOTE: For it to work, the LinkButton command name must be the same of the if condition */
            if (e.CommandName == "DeleteCustomerPrice")
            {
                DataTable dtCustomerPrices = (DataTable)Session["dtCustomerPrices"];
                // The argument is used directly as the row's position in the session table, so the
                // grid must list the table's rows in the same order.
                dtCustomerPrices.Rows.RemoveAt(Convert.ToInt16(e.CommandArgument));

                Session["dtCustomerPrices"] = dtCustomerPrices;
                GVCustomersPrices.DataSource = dtCustomerPrices;
                GVCustomersPrices.DataBind();
            }
        }

        protected void btnAddCustomerPrice_Click(object sender, EventArgs e)
        {
            // Only the name box is checked; the id box is filled at the same moment by
            // GVCustomers_RowCommand.
            if (FormCustomerName.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Select a Customer!')", true);
                FormCustomerName.Focus();
                return;
            }

            // Parsing follows the current culture and accepts group separators, so in en-US
            // "1,234.5" gives 1234.5, while "abc" or "" stops here.
            if (!double.TryParse(FormCustomerPrice.Text, out double customerPrice))
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Price missing!')", true);
                FormCustomerPrice.Focus();
                return;
            }

            //dtCustomerPrices
            DataTable dtCustomerPrices = (DataTable)Session["dtCustomerPrices"];

            //CREATE NEW ROW
            DataRow dr = dtCustomerPrices.NewRow();

            //ADD VALUES TO THE ROW
            dr["IdCustomer"] = FormIdCustomer.Text;
            // There is no duplicate check, so adding the same customer twice stages two rows, and
            // both are inserted on save.
            dr["CustomerName"] = FormCustomerName.Text;
            // The price is kept as formatted text, and this string is what later gets inserted.
            // For example, 1234.5 becomes "1,234.50" and 0.5 becomes "0.50". The separators follow
            // the current culture. Empty or non-numeric input was stopped above.
            dr["Price"] = String.Format("{0:#,###,##0.00}", customerPrice);

            //ADD ROW TO THE TABLE
            dtCustomerPrices.Rows.Add(dr);

            Session["dtCustomerPrices"] = dtCustomerPrices;
            GVCustomersPrices.DataSource = dtCustomerPrices;
            GVCustomersPrices.DataBind();

            //Clean Form
            FormIdCustomer.Text = "";
            FormCustomerName.Text = "";
            FormCustomerPrice.Text = "";
        }

        protected void FormPrice_TextChanged(object sender, EventArgs e)
        {
            // Reformats the price on change, e.g. 1234.5 becomes "1,234.50". Empty or non-numeric
            // text becomes "0.00", as a blank price is saved as 0.
            double.TryParse(FormPrice.Text, out double price);
            FormPrice.Text = String.Format("{0:#,###,##0.00}", price);
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Only the part number and description are required; a blank quantity or price is
            // saved as 0 by InsertMaterial.
            if (FormPartNumber.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Part Number missing!')", true);
                FormPartNumber.Focus();
                return;
            }

            if (FormDescription.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Description missing!')", true);
                FormDescription.Focus();
                return;
            }

            //INSERT MATERIAL
            InsertMaterial();

            // The stored identity is converted to text, for example "57", and passed to both
            // inserts; empty staging tables insert nothing.
            InsertMaterialCustomersPartNumbers(Session["IdMaterial"].ToString());
            InsertMaterialCustomersPrices(Session["IdMaterial"].ToString());

            // A startup script is used so the alert appears after the response loads and only then
            // sends the browser to Materials.aspx; the staging tables stay in session until this
            // page is loaded fresh.
            string msg = "alert('Material Created Successfully!'); window.location='" + Request.ApplicationPath + "Materials.aspx'";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", msg, true);
        }

        private void InsertMaterialCustomersPrices(string IdMaterial)
        {
            DataTable dtCustomerPrices = (DataTable)Session["dtCustomerPrices"];

            // Each staged row opens its own connection and runs one insert, so three prices mean
            // three connections opened and closed one after another.
            for (int i = 0; i <= dtCustomerPrices.Rows.Count - 1; i++)
            {
                String connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;

                using SqlConnection connection = new SqlConnection(connectionString);
                connection.Open();

                SqlCommand command;
                string query = "INSERT INTO MaterialsCustomersPrices (Price,IdMaterial,IdCustomer) " +
                                                     "VALUES (@Price,@IdMaterial,@IdCustomer);";

                command = new SqlCommand(query, connection);
                // The formatted price text, such as "1,234.50", is sent as a string parameter.
                command.Parameters.AddWithValue("@Price", dtCustomerPrices.Rows[i]["Price"].ToString());
                command.Parameters.AddWithValue("@IdMaterial", IdMaterial);
                command.Parameters.AddWithValue("@IdCustomer", dtCustomerPrices.Rows[i]["IdCustomer"].ToString());

                command.ExecuteNonQuery();
                command.Dispose();
                connection.Close();
            }
        }

        private void InsertMaterialCustomersPartNumbers(string IdMaterial)
        {
            DataTable dtCustomerPartNumbers = (DataTable)Session["dtCustomerPartNumbers"];

            // Works like InsertMaterialCustomersPrices, one connection and one insert per staged
            // part-number row.
            for (int i = 0; i <= dtCustomerPartNumbers.Rows.Count - 1; i++)
            {
                String connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;

                using SqlConnection connection = new SqlConnection(connectionString);
                connection.Open();

                SqlCommand command;
                string query = "INSERT INTO MaterialsCustomersPartNumbers (PartNumber,IdMaterial,IdCustomer) " +
                                                     "VALUES (@PartNumber,@IdMaterial,@IdCustomer);";

                command = new SqlCommand(query, connection);
                // The part number was upper-cased when it was staged, so it is sent unchanged
                // here.
                command.Parameters.AddWithValue("@PartNumber", dtCustomerPartNumbers.Rows[i]["PartNumber"].ToString());
                command.Parameters.AddWithValue("@IdMaterial", IdMaterial);
                command.Parameters.AddWithValue("@IdCustomer", dtCustomerPartNumbers.Rows[i]["IdCustomer"].ToString());

                command.ExecuteNonQuery();
                command.Dispose();
                connection.Close();
            }
        }

        private void InsertMaterial()
        {
            String connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;

            using SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();

            SqlCommand command;

            // The insert and the identity query run in one batch, so SCOPE_IDENTITY returns the id
            // created by this insert, and ExecuteScalar reads it from the first column of the
            // first row.
            string query = "INSERT INTO Materials (PartNumber,Description,Quantity,Price,CreationDate,ModifiedDate) " +
                                                 "VALUES (@PartNumber,@Description,@Quantity,@Price,@CreationDate,@ModifiedDate); " +
                                                 "SELECT SCOPE_IDENTITY()";

            command = new SqlCommand(query, connection);
            // The material's part number is trimmed and upper-cased, so " ab-1 " is stored as
            // "AB-1".
            command.Parameters.AddWithValue("@PartNumber", FormPartNumber.Text.Trim().ToUpper());
            command.Parameters.AddWithValue("@Description", FormDescription.Text.Trim());
            // Blank quantity or price is sent as "0". The quantity drops its group separators
            // ("1,234" is stored as 1234); the price's formatted text, such as "1,234.50", is
            // passed through as a string.
            command.Parameters.AddWithValue("@Quantity", (FormQuantity.Text.Trim() == "" ? "0" : FormQuantity.Text.Trim().Replace(",", string.Empty)));
            command.Parameters.AddWithValue("@Price", (FormPrice.Text.Trim() == "" ? "0" : FormPrice.Text.Trim()));
            // Both dates use the server's local clock from two separate calls, so they can differ
            // by a tiny amount.
            command.Parameters.AddWithValue("@CreationDate", DateTime.Now);
            command.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);

            object savedId = command.ExecuteScalar();
            // The value is kept in session as returned, untyped, and read back as text by
            // btnSave_Click.
            Session["IdMaterial"] = savedId;

            command.Dispose();
            connection.Close();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Leaves without saving anything; staged rows stay in session and are not written.
            Response.Redirect("/Materials.aspx");
        }

        //---------------- PN-CUSTOMERS -----------------------
        protected void btnSearchPNCustomer_Click(object sender, EventArgs e)
        {
            // Same flow as btnSearch_Click, but it works on the part-number popup's controls and
            // session view.
            if (txtSearchPNCustomer.Text.Trim() != "")
            {
                DataView dv = (DataView)Session["DVPNCustomers"];
                // Escaped as in the price popup's search. This filter applies only to the
                // part-number customer view.
                dv.RowFilter = "CustomerName like '%" + MaterialsIncome.EscapeLikeValue(txtSearchPNCustomer.Text) + "%'";

                GVPNCustomers.DataSource = dv;
                GVPNCustomers.DataBind();

                lblPNCustomersCount.Text = dv.Count.ToString();
                txtSearchPNCustomer.Focus();
            }
            else
            {
                // Blank text reloads this popup's customers from the database, which drops its
                // filter.
                BindGrid_PNCustomers();
                txtSearchPNCustomer.Focus();
            }

            // The part-number popup is shown again after each search, since the postback closes
            // it.
            ModalPopupExtenderPNCustomers.Show();
        }

        protected void btnClearSearchPNCustomer_Click(object sender, EventArgs e)
        {
            txtSearchPNCustomer.Text = "";
            // Rebinding stores a fresh unfiltered view, so clearing the box also clears the
            // filter.
            BindGrid_PNCustomers();

            ModalPopupExtenderPNCustomers.Show();
        }

        protected void GVPNCustomers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SelectPNCustomer")
            {
                // As in GVCustomers_RowCommand, the argument indexes the current page's rows; the
                // id comes from cell 0 and the name from the link in cell 1.
                string idCustomer = GVPNCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;

                LinkButton lnkCustomerName = (System.Web.UI.WebControls.LinkButton)GVPNCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0];
                string strCustomerName = lnkCustomerName.Text;

                //Populate Form
                FormPNCustomerIdCustomer.Text = idCustomer;
                FormPNCustomerCustomerName.Text = strCustomerName;

                txtSearchPNCustomer.Text = "";
                // Resetting and rebinding after reading the row makes the next opening start
                // unfiltered on page one.
                GVPNCustomers.PageIndex = 0;
                BindGrid_PNCustomers();
                ModalPopupExtenderPNCustomers.Hide();

                // The part-number box is cleared and focused so the next value typed belongs to
                // the customer just picked.
                FormPNCustomerPartNumber.Text = "";
                FormPNCustomerPartNumber.Focus();
            }
        }

        /// <summary>
        /// Rebinding from the session view keeps any search filter while changing pages.
        /// </summary>
        protected void GVPNCustomers_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GVPNCustomers.PageIndex = e.NewPageIndex;
            GVPNCustomers.DataSource = (DataView)Session["DVPNCustomers"];
            GVPNCustomers.DataBind();

            ModalPopupExtenderPNCustomers.Show();
        }

        protected void btnAddPNCustomer_Click(object sender, EventArgs e)
        {
            // Only the name box is checked; the id is filled alongside it when a customer is
            // picked.
            if (FormPNCustomerCustomerName.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Select a Customer!')", true);
                FormPNCustomerCustomerName.Focus();
                return;
            }

            // A whitespace-only part number is rejected here, but the text added below is not
            // trimmed.
            if (FormPNCustomerPartNumber.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Part Number missing!')", true);
                FormPNCustomerPartNumber.Focus();
                return;
            }

            //dtCustomerPartNumbers
            DataTable dtCustomerPartNumbers = (DataTable)Session["dtCustomerPartNumbers"];

            //CREATE NEW ROW
            DataRow dr = dtCustomerPartNumbers.NewRow();

            //ADD VALUES TO THE ROW
            dr["IdCustomer"] = FormPNCustomerIdCustomer.Text;
            dr["CustomerName"] = FormPNCustomerCustomerName.Text;
            // Upper-cased but not trimmed, unlike the material's own part number; for example
            // "ab-1 " is staged as "AB-1 ".
            dr["PartNumber"] = FormPNCustomerPartNumber.Text.ToUpper();

            //ADD ROW TO THE TABLE
            dtCustomerPartNumbers.Rows.Add(dr);

            Session["dtCustomerPartNumbers"] = dtCustomerPartNumbers;
            GVCustomersPartNumbers.DataSource = dtCustomerPartNumbers;
            GVCustomersPartNumbers.DataBind();

            //Clean Form
            FormPNCustomerIdCustomer.Text = "";
            // Clearing the form means a customer must be picked again for the next part number.
            FormPNCustomerCustomerName.Text = "";
            FormPNCustomerPartNumber.Text = "";
        }

        protected void GVCustomersPartNumbers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteCustomerPartNumber")
            {
                DataTable dtCustomerPartNumbers = (DataTable)Session["dtCustomerPartNumbers"];
                // As with prices, the argument is the row's position in the session table, so the
                // grid order must match the table order.
                dtCustomerPartNumbers.Rows.RemoveAt(Convert.ToInt16(e.CommandArgument));

                Session["dtCustomerPartNumbers"] = dtCustomerPartNumbers;
                GVCustomersPartNumbers.DataSource = dtCustomerPartNumbers;
                GVCustomersPartNumbers.DataBind();
            }
        }

        protected void FormQuantity_TextChanged(object sender, EventArgs e)
        {
            // Quantity is a whole number shown with group separators, so 1234 becomes "1,234".
            // Empty, fractional or non-numeric text becomes "0", as a blank quantity is saved as 0.
            int.TryParse(FormQuantity.Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out int quantity);
            FormQuantity.Text = String.Format("{0:#,###,##0}", quantity);
        }
    }
}
