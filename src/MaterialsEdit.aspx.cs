/*
 * Edits one material chosen by Session["MaterialID"] and manages its per-customer prices and
 * per-customer part numbers. On first load it fills the material form and four grids: two customer
 * pickers, each in its own modal popup, and the material's price and part-number lists. Each
 * picker keeps its DataView in session, and its search, paging and clear actions all work on that
 * stored view. Picking a row copies the customer id and name into the matching add form. The add
 * and delete handlers write to the link tables and rebind the grid they change, and Save updates
 * the material row and sends the browser back to the list.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;


namespace PELROLIN
{
    public partial class MaterialsEdit : System.Web.UI.Page
    {
        /// <summary>
        /// Grids are bound only on the first request. On later postbacks their rows come back from
        /// view state, and each handler below rebinds only the grid it changes.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                BindGrid_Materials();
                BindGrid_PNCustomers();
                BindGrid_Customers();
                BindGrid_CustomersPartNumbers();
                BindGrid_CustomersPrices();
                                
                FormPartNumber.Focus();
            }

        }

        /// <summary>
        /// Loads every customer for the part-number picker. Its DataView has its own session key,
        /// apart from the price picker's view, so a filter in one popup never affects the other.
        /// Calling this again stores a new, unfiltered view, which is how clearing a search drops
        /// the RowFilter.
        /// </summary>
        private void BindGrid_PNCustomers()
        {
            string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT * FROM Customers Order By Id";
                    cmd.CommandText = query;
                    cmd.Connection = conn;

                    using (SqlDataAdapter adpt = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        adpt.Fill(dt);

                        DataView Source = dt.DefaultView;
                        Session["DVPNCustomers"] = Source;

                        GVPNCustomers.DataSource = Source;
                        GVPNCustomers.DataBind();

                        lblPNCustomersCount.Text = dt.Rows.Count.ToString();
                       
                    }
                }
            }
        }
        /// <summary>
        /// Same query as the part-number picker, but it feeds the price popup. It stores the view
        /// under DVCustomers and puts the row count in lblCount.
        /// </summary>
        private void BindGrid_Customers()
        {
            string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT * FROM Customers Order By Id";
                    cmd.CommandText = query;
                    cmd.Connection = conn;

                    using (SqlDataAdapter adpt = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        adpt.Fill(dt);

                        DataView Source = dt.DefaultView;
                        Session["DVCustomers"] = Source;

                        GVCustomers.DataSource = Source;
                        GVCustomers.DataBind();

                        lblCount.Text = dt.Rows.Count.ToString();

                    }
                }
            }
        }

        /// <summary>
        /// Lists the material's customer part numbers. The LEFT JOIN keeps rows whose IdCustomer
        /// matches no customer, leaving CustomerName null. The table is bound directly and not kept
        /// in session, because this grid is rebound after each add or delete.
        /// </summary>
        private void BindGrid_CustomersPartNumbers()
        {
            string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT M.Id,M.PartNumber,M.IdMaterial,M.IdCustomer,C.CustomerName FROM MaterialsCustomersPartNumbers M LEFT JOIN Customers C ON M.IdCustomer = C.Id WHERE M.IdMaterial=@IdMaterial ORDER BY M.Id";
                    cmd.CommandText = query;
                    cmd.Connection = conn;
                    cmd.Parameters.AddWithValue("@IdMaterial", Session["MaterialID"]);

                    using (SqlDataAdapter adpt = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        adpt.Fill(dt);

                        GVCustomersPartNumbers.DataSource = dt;
                        GVCustomersPartNumbers.DataBind();
                    }
                }
            }
        }

        /// <summary>
        /// Lists the material's customer prices the same way as the part-number list, with the same
        /// LEFT JOIN and ordering by the link row's Id.
        /// </summary>
        private void BindGrid_CustomersPrices()
        {
            string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT M.Id,M.Price,M.IdMaterial,M.IdCustomer,C.CustomerName FROM MaterialsCustomersPrices M LEFT JOIN Customers C ON M.IdCustomer = C.Id WHERE M.IdMaterial=@IdMaterial ORDER BY M.Id";
                    cmd.CommandText = query;
                    cmd.Connection = conn;
                    cmd.Parameters.AddWithValue("@IdMaterial", Session["MaterialID"]);

                    using (SqlDataAdapter adpt = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        adpt.Fill(dt);

                        GVCustomersPrices.DataSource = dt;
                        GVCustomersPrices.DataBind();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a table with three untyped columns and no rows, keeps it in
        /// Session["dtCustomerPrices"] and binds it, so the price grid shows no entries.
        /// </summary>
        private void BindGrid_CustomersPricesEmpty()
        {
                DataTable dt = new DataTable();

                dt.Columns.Add("IdCustomer");
                dt.Columns.Add("CustomerName");
                dt.Columns.Add("Price");

                Session["dtCustomerPrices"] = dt;

                GVCustomersPrices.DataSource = dt;
                GVCustomersPrices.DataBind();
            
        }

        private void BindGrid_Materials()
        {
            string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Expects exactly one row. With no match (a missing or expired MaterialID) the
                    // page returns to the list.
                    string query = "SELECT * FROM Materials WHERE Id=@Id";
                    cmd.Parameters.AddWithValue("@Id", Session["MaterialID"]);
                    cmd.CommandText = query;
                    cmd.Connection = conn;
                    using (SqlDataAdapter adpt = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        adpt.Fill(dt);

                        if (dt.Rows.Count == 0)
                        {
                            Response.Redirect("/Materials.aspx");
                        }

                        // DBNull.ToString() returns an empty string, so a null column shows as an
                        // empty text box instead of throwing.
                        FormMaterialID.Text = dt.Rows[0]["Id"].ToString();
                        FormPartNumber.Text = dt.Rows[0]["PartNumber"].ToString();
                       FormDescription.Text = dt.Rows[0]["Description"].ToString();
                        FormQuantity.Text = dt.Rows[0]["Quantity"].ToString();
                        FormPrice.Text =dt.Rows[0]["Price"].ToString();

                    }
                }
            }
        }


        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("/Materials.aspx");
        }

        /// <summary>
        /// CommandArgument carries the Id of the MaterialsCustomersPrices row and is passed on as
        /// text.
        /// </summary>
        protected void GVCustomersPrices_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteCustomerPrice")
            {

                DeleteCustomerPrice(e.CommandArgument.ToString());




            }
        }
        /// <summary>
        /// Opens its own connection, deletes at most one row by Id and then rebinds the price grid
        /// so the row disappears. An Id that matches nothing deletes nothing, and the affected-row
        /// count from ExecuteNonQuery is not checked.
        /// </summary>
        private void DeleteCustomerPrice(string IdMaterialsCustomersPrices)
        {
            string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conn = new SqlConnection(connectionstring);
            conn.Open();

            SqlCommand cmd;
            string commandText = "DELETE MaterialsCustomersPrices WHERE Id=@Id";
            cmd = new SqlCommand(commandText, conn);

            cmd.Parameters.AddWithValue("@Id", IdMaterialsCustomersPrices);

            cmd.ExecuteNonQuery();
            cmd.Dispose();

            conn.Close();

            BindGrid_CustomersPrices();


        }

        /// <summary>
        /// Checks the customer first, then the price. Each failure shows one alert, focuses the
        /// field and stops. The name box is what gets checked, but the insert uses FormIdCustomer;
        /// GVCustomers_RowCommand fills both together.
        /// </summary>
        protected void btnAddCustomerPrice_Click(object sender, EventArgs e)
        {
            if (FormCustomerName.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(Page, this.GetType(), "alertMessage", "alert('Select a Customer!')", true);
                FormCustomerName.Focus();
                return;
            }
            // Double.TryParse uses the current culture and allows thousands separators, so
            // "1,234.50" parses to 1234.5, while empty text fails and shows the alert.
            if (!Double.TryParse(FormCustomerPrice.Text, out double customerPrice))
            {
                ScriptManager.RegisterClientScriptBlock(Page, this.GetType(), "alertMessage", "alert('Price missing!')", true);
                FormCustomerPrice.Focus();
                return;
            }

            string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conn = new SqlConnection(connectionstring);
            conn.Open();

            SqlCommand cmd;
            string commandText = "INSERT INTO MaterialsCustomersPrices (Price, IdMaterial, IdCustomer) VALUES (@Price, @IdMaterial, @IdCustomer)";
            cmd = new SqlCommand(commandText, conn);

            // The price is sent as formatted text with current-culture separators, for example
            // 1234.5 as "1,234.50" and 7 as "7.00".
            cmd.Parameters.AddWithValue("@Price", String.Format("{0:#,###,##0.00}", customerPrice));
            cmd.Parameters.AddWithValue("@IdMaterial", Session["MaterialID"]);
            cmd.Parameters.AddWithValue("@IdCustomer", FormIdCustomer.Text.Trim());


            cmd.ExecuteNonQuery();
            cmd.Dispose();

            conn.Close();

            // The customer and price are cleared, so a customer must be picked for the next entry.
            BindGrid_CustomersPrices();

            FormIdCustomer.Text = "";
            FormCustomerName.Text = "";
            FormCustomerPrice.Text = "";
            

        }

        /// <summary>
        /// CommandArgument is a row index within the grid's current page, because Rows holds only
        /// the displayed rows. On any page, index 2 is the third visible row. Cells[0] holds the
        /// customer Id as plain text, and Cells[1] holds a LinkButton whose text is the name.
        /// </summary>
        protected void GVCustomers_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SelectCustomer")
            {

                string CustomerID = GVCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;

                System.Web.UI.WebControls.LinkButton lnkCustomerName = (System.Web.UI.WebControls.LinkButton)GVCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0]; // Get the Link from Cell 1
                string CustomerName = lnkCustomerName.Text;



                FormIdCustomer.Text = CustomerID;
                FormCustomerName.Text = CustomerName;

                txtSearchCustomer.Text = "";
                // The search box and page index are reset before rebinding, so the popup next
                // opens on page one with the full, unfiltered list.
                GVCustomers.PageIndex = 0;
                BindGrid_Customers();

                // Closes the popup and clears and focuses the price, so the next entry is a price
                // for the customer just picked.
                ModalPopupExtenderMaterialsEdit.Hide();
                               
                FormCustomerPrice.Text = "";
                FormCustomerPrice.Focus();

            }
        }

        protected void GVCustomers_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            // Paging rebinds the session view, so the page is taken from the filtered list.
            GVCustomers.PageIndex = e.NewPageIndex;
            GVCustomers.DataSource = (DataView)Session["DVCustomers"];
            GVCustomers.DataBind();
            // Show keeps the popup open after this postback, which comes from inside it.
            ModalPopupExtenderMaterialsEdit.Show();
        }

        /// <summary>
        /// Rebinding from the database replaces the filtered session view and restores the full
        /// count.
        /// </summary>
        protected void btnClearSearch_Click(object sender, EventArgs e)
        {
            txtSearchCustomer.Text = "";
            BindGrid_Customers();
            ModalPopupExtenderMaterialsEdit.Show();
        }

        /// <summary>
        /// Whitespace-only text counts as empty and reloads the full list. Non-empty text is placed
        /// in the filter untrimmed, so a leading space becomes part of the pattern.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearchCustomer.Text.Trim() != "")
            {
                // The filter is set on the stored session view itself, so later paging keeps
                // showing only the matches.
                DataView dv = (DataView)Session["DVCustomers"];
                // The text is escaped so names like O'Brien or "A*B" match as typed inside the
                // filter string literal. The % on both sides matches the text anywhere in the
                // name; "ac" matches "Pacific".
                dv.RowFilter = "CustomerName like '%" + MaterialsIncome.EscapeLikeValue(txtSearchCustomer.Text) + "%'";

                GVCustomers.DataSource = dv;
                GVCustomers.DataBind();
                // Counts every match, not only the rows on the grid's page.
                lblCount.Text = dv.Count.ToString();
                txtSearchCustomer.Focus();
            }
            else
            {
                BindGrid_Customers();
                txtSearchCustomer.Focus();
            }
            ModalPopupExtenderMaterialsEdit.Show();
        }





        /// <summary>
        /// CommandArgument carries the Id of the MaterialsCustomersPartNumbers row.
        /// </summary>
        protected void GVCustomersPartNumbers_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteCustomerPartNumber")
            {
                DeleteCustomerPartNumber(e.CommandArgument.ToString());
            }

        }

        /// <summary>
        /// Mirrors DeleteCustomerPrice for part numbers: it deletes by Id on its own connection and
        /// then rebinds the part-number grid.
        /// </summary>
        private void DeleteCustomerPartNumber(string IdMaterialsCustomersPartNumbers)
        {
            string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conn = new SqlConnection(connectionstring);
            conn.Open();

            SqlCommand cmd;
            string commandText = "DELETE MaterialsCustomersPartNumbers WHERE Id=@Id";
            cmd = new SqlCommand(commandText, conn);

            cmd.Parameters.AddWithValue("@Id", IdMaterialsCustomersPartNumbers);

            cmd.ExecuteNonQuery();
            cmd.Dispose();

            conn.Close();

            BindGrid_CustomersPartNumbers();
        }

        /// <summary>
        /// Checks the customer and then the part number; each failure alerts, focuses the field and
        /// stops. After the insert the grid is rebound and all three add-form boxes are cleared, so
        /// the next entry needs a customer picked again.
        /// </summary>
        protected void btnAddPNCustomer_Click(object sender, EventArgs e)
        {
            if (FormPNCustomerCustomerName.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(Page, this.GetType(), "alertMessage", "alert('Select a Customer!')", true);
                FormPNCustomerCustomerName.Focus();
                return;
            }
            if (FormPNCustomerPartNumber.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(Page, this.GetType(), "alertMessage", "alert('Part Number missing!')", true);
                FormPNCustomerPartNumber.Focus();
                return;
            }

            string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conn = new SqlConnection(connectionstring);
            conn.Open();

            SqlCommand cmd;
            string commandText = "INSERT INTO MaterialsCustomersPartNumbers (PartNumber, IdMaterial, IdCustomer) VALUES (@PartNumber, @IdMaterial, @IdCustomer)";
            cmd = new SqlCommand(commandText, conn);

            // Stored trimmed and upper-cased, so " ab-12 " is saved as "AB-12".
            cmd.Parameters.AddWithValue("@PartNumber", FormPNCustomerPartNumber.Text.Trim().ToUpper());
            cmd.Parameters.AddWithValue("@IdMaterial", Session["MaterialID"]);
            cmd.Parameters.AddWithValue("@IdCustomer", FormPNCustomerIdCustomer.Text.Trim());


            cmd.ExecuteNonQuery();
            cmd.Dispose();

            conn.Close();

            BindGrid_CustomersPartNumbers();

            FormPNCustomerIdCustomer.Text = "";
            FormPNCustomerCustomerName.Text = "";
            FormPNCustomerPartNumber.Text = "";
            

        }

        /// <summary>
        /// Mirrors GVCustomers_RowCommand for the part-number picker. The index in CommandArgument
        /// is relative to the current page, and the Id comes from Cells[0] and the name from the
        /// LinkButton in Cells[1].
        /// </summary>
        protected void GVPNCustomers_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SelectPNCustomer")
            {

                string CustomerID = GVPNCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;

                System.Web.UI.WebControls.LinkButton lnkCustomerName = (System.Web.UI.WebControls.LinkButton)GVPNCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0]; // Get the Link from Cell 1
                string CustomerName = lnkCustomerName.Text;



                FormPNCustomerIdCustomer.Text = CustomerID;
                FormPNCustomerCustomerName.Text = CustomerName;

                // Resets the search and paging so the picker reopens on the full list, then closes
                // it and focuses an empty part-number box.
                txtSearchPNCustomer.Text = "";
                GVPNCustomers.PageIndex = 0;
                BindGrid_PNCustomers();

                ModalPopupExtenderPNCustomers.Hide();

               

                FormPNCustomerPartNumber.Text = "";
                FormPNCustomerPartNumber.Focus();





            }
        }

        /// <summary>
        /// Pages through the stored view, so an active search filter carries across pages. Show
        /// keeps the popup open.
        /// </summary>
        protected void GVPNCustomers_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            GVPNCustomers.PageIndex = e.NewPageIndex;
            GVPNCustomers.DataSource = (DataView)Session["DVPNCustomers"];
            GVPNCustomers.DataBind();
            ModalPopupExtenderPNCustomers.Show();
        }

        /// <summary>
        /// Clears the text and rebinds from the database, which drops the stored filter and
        /// restores the full count.
        /// </summary>
        protected void btnClearSearchPNCustomer_Click(object sender, EventArgs e)
        {
            txtSearchPNCustomer.Text = "";
            BindGrid_PNCustomers();
            ModalPopupExtenderPNCustomers.Show();
        }

        /// <summary>
        /// Whitespace-only text reloads the full list; otherwise the session view is filtered and
        /// the label shows the number of matching rows.
        /// </summary>
        protected void btnSearchPNCustomer_Click(object sender, EventArgs e)
        {
            if (txtSearchPNCustomer.Text.Trim() != "")
            {
                DataView dv = (DataView)Session["DVPNCustomers"];
                // Escaped to keep the search text inside the RowFilter literal, matching as typed.
                dv.RowFilter = "CustomerName like '%" + MaterialsIncome.EscapeLikeValue(txtSearchPNCustomer.Text) + "%'";

                GVPNCustomers.DataSource = dv;
                GVPNCustomers.DataBind();
                lblPNCustomersCount.Text = dv.Count.ToString();
                txtSearchPNCustomer.Focus();
            }
            else
            {
                BindGrid_PNCustomers();
                txtSearchPNCustomer.Focus();
            }
            ModalPopupExtenderPNCustomers.Show();
        }



        protected void FormPrice_TextChanged(object sender, EventArgs e)
        {
            // Reformats on change. "1234.5" becomes "1,234.50", and "1,234.50" parses back to the
            // same value. Empty or non-numeric text becomes "0.00", which Save can store.
            Double.TryParse(FormPrice.Text, out double price);
            FormPrice.Text = String.Format("{0:#,###,##0.00}", price);
        }


        /// <summary>
        /// Validates the part number and the description in that order, then updates.
        /// RegisterStartupScript runs after the page renders, so the alert appears first and then
        /// the browser moves to the list. The validation alerts use RegisterClientScriptBlock with
        /// the same "alertMessage" key.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (FormPartNumber.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(Page, this.GetType(), "alertMessage", "alert('Part Number missing!')", true);
                FormPartNumber.Focus();
                return;
            }
            if (FormDescription.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(Page, this.GetType(), "alertMessage", "alert('Description missing!')", true);
                FormDescription.Focus();
                return;
            }


            UpdateMaterial();

            string message = "alert('Material Updated Successfully!'); window.location='" + Request.ApplicationPath + "Materials.aspx'";
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "alertMessage", message, true);


        }

        /// <summary>
        /// Writes PartNumber, Description, Price and ModifiedDate to the row whose Id is in
        /// Session["MaterialID"]; Quantity is shown in the form but is not written here. With no
        /// session Id the parameter is DBNull, and "Id = NULL" matches no row.
        /// </summary>
        private void UpdateMaterial()
        {
           string connectionstring = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
           using SqlConnection conn = new SqlConnection(connectionstring);
            conn.Open();

            SqlCommand cmd;
            string commandText = "UPDATE Materials " +
                                 "SET PartNumber             =   @PartNumber," +
                                 "Description            =   @Description," +
                                "Price                  =   @Price," +
                                "ModifiedDate           =   @ModifiedDate " +

                                "WHERE Id = @Id";


            cmd = new SqlCommand(commandText, conn);

        
            cmd.Parameters.AddWithValue("@PartNumber", FormPartNumber.Text.Trim());
            cmd.Parameters.AddWithValue("@Description", FormDescription.Text.Trim());
            // The text is parsed and formatted again. "1,234.50" parses to 1234.5 and is sent as
            // "1,234.50".
            cmd.Parameters.AddWithValue("@Price", String.Format("{0:#,###,##0.00}", Double.Parse(FormPrice.Text.Trim())));
            
            // Uses the web server's local clock, not UTC.
            cmd.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
            cmd.Parameters.AddWithValue("@Id", Session["MaterialID"] ?? DBNull.Value);
           
            cmd.ExecuteNonQuery();
            cmd.Dispose();

            conn.Close();

           

        }



    }
}
