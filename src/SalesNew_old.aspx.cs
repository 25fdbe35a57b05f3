/*
 * Runs a page that builds a sale step by step: the user picks a customer from a popup grid, then a
 * material, then one incoming lot of that material, and types a quantity and a price. The event
 * handlers share state through Session: the customer and material views serve searching and
 * paging, the lot table and the chosen row index serve adding, and two item tables hold one row
 * per added item at the same index. Buttons and fields are switched on in order, customer, then
 * material, then lot, then add. Saving writes one header, then one Sales row per item using the
 * header id, then lowers the stock of each material.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELROLIN
{
    public partial class SalesNew_old : System.Web.UI.Page
    {
        /// <summary>
        /// Builds the grids and the session tables only on the first request. Every later event is
        /// a postback that must find the same session tables again.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A rebind on postback would replace the session item tables with new empty ones and
            // drop every item added so far.
            if (!IsPostBack)
            {
                // Datasets
                BindGrid_Customers();
                // The lot grid is loaded here with whatever FormIdMaterial holds;
                // GVMaterials_RowCommand loads it again once a material has been chosen.
                BindGrid_Materials();
                BindGrid_MaterialsIncome();
                BindGrid_MaterialsIncomeSelectedEmpty();
                BindGrid_MaterialsAddedEmpty();
                BindGrid_QPEmpty();
                // Both date boxes start at today, written as year-month-day text, which
                // InsertSalesHeader sends to the database as typed.
                FormDateOfDelivery.Text = DateTime.Now.ToString("yyyy-MM-dd");
                FormDateBilling.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Reads every customer ordered by Id, binds the grid and keeps the DataView in Session.
        /// The search and paging handlers then filter and page that stored view without a new
        /// query. Calling this again replaces the stored view, and with it any RowFilter that
        /// btnSearch_Click has set.
        /// </summary>
        private void BindGrid_Customers()
        {
            // Each data helper reads the connection string and opens its own connection, so none
            // of them depends on another's connection.
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT * FROM Customers Order By Id";
                    cmd.CommandText = query;
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        // use a datatable as the datasource
                        DataTable dt = new DataTable();
                        // Fill opens the closed connection and closes it again afterwards, which
                        // is why no explicit Open is needed here.
                        sda.Fill(dt);
                        DataView dv = dt.DefaultView;

                        // The view stored here is the same instance bound to the grid, so a later
                        // RowFilter on it changes what paging shows.
                        Session["DVCustomers"] = dv;
                        GVCustomers.DataSource = dv;
                        GVCustomers.DataBind();

                        // Records count
                        lblCount.Text = dt.Rows.Count.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as BindGrid_Customers for the material list. GVMaterials_RowCommand reads
        /// the id, part number, description and price back from fixed cell positions of this grid.
        /// </summary>
        private void BindGrid_Materials()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT * FROM Materials Order By Id";
                    cmd.CommandText = query;
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        // use a datatable as the datasource
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        DataView dv = dt.DefaultView;

                        Session["DVMaterials"] = dv;
                        GVMaterials.DataSource = dv;
                        GVMaterials.DataBind();

                        // Records count
                        lblCountMaterials.Text = dt.Rows.Count.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the lots of the material in FormIdMaterial, newest first, and keeps both the view
        /// and the table in Session. GVMaterialsIncome_RowCommand and btnAddMaterial_Click read
        /// this table by the row index the grid reports, so the grid rows must come in the same
        /// order as the table rows.
        /// </summary>
        private void BindGrid_MaterialsIncome()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // The LEFT JOIN keeps a lot that has no matching supplier; its SupplierName
                    // and TaxID then come back as nulls.
                    string query = "SELECT M.Id,M.IdMaterial,M.PartNumber,M.Description,M.ImportDocType,M.Quantity,M.ConditionOfGoods,M.BrandUsed,M.SerialNumber,M.ImportNo,M.LocalNo,M.DateIncomming,M.IdSupplier,S.SupplierName,S.TaxID,M.ImportCarrier,M.LocalCarrier,M.AWBTrackingNo,M.BillLadingNo,M.CreationDate,M.ModifiedDate FROM MaterialsIncome M LEFT JOIN Suppliers S ON M.IdSupplier = S.Id WHERE M.IdMaterial=@IdMaterial ORDER BY M.Id DESC";
                    cmd.CommandText = query;
                    cmd.Connection = con;
                    // FormIdMaterial must already hold the chosen material id, since this is the
                    // only filter on the query.
                    cmd.Parameters.AddWithValue("@IdMaterial", FormIdMaterial.Text);
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        // use a datatable as the datasource
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        DataView dv = dt.DefaultView;

                        Session["DVMaterialsIncome"] = dv;
                        // The table is stored besides the view because rows are later copied from
                        // it by index and column name.
                        Session["DTMaterialsIncome"] = dt;
                        GVMaterialsIncome.DataSource = dv;
                        GVMaterialsIncome.DataBind();

                        // Records count
                        lblCountMaterialsIncome.Text = dt.Rows.Count.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the session table that holds the lot currently picked. It has at most one row,
        /// since GVMaterialsIncome_RowCommand clears it before adding. Columns added by name alone
        /// are string columns, so every value copied in is text.
        /// </summary>
        private void BindGrid_MaterialsIncomeSelectedEmpty()
        {
            //Declare DataTable
            DataTable dtMaterialsIncomeSelected = new DataTable();

            // Define the columns of the table  
            dtMaterialsIncomeSelected.Columns.Add("Id");
            dtMaterialsIncomeSelected.Columns.Add("IdMaterial");
            dtMaterialsIncomeSelected.Columns.Add("PartNumber");
            dtMaterialsIncomeSelected.Columns.Add("Description");
            dtMaterialsIncomeSelected.Columns.Add("ImportDocType");
            dtMaterialsIncomeSelected.Columns.Add("Quantity");
            dtMaterialsIncomeSelected.Columns.Add("ConditionOfGoods");
            dtMaterialsIncomeSelected.Columns.Add("BrandUsed");
            dtMaterialsIncomeSelected.Columns.Add("SerialNumber");
            dtMaterialsIncomeSelected.Columns.Add("ImportNo");
            dtMaterialsIncomeSelected.Columns.Add("LocalNo");
            dtMaterialsIncomeSelected.Columns.Add("DateIncomming");
            dtMaterialsIncomeSelected.Columns.Add("IdSupplier");
            dtMaterialsIncomeSelected.Columns.Add("SupplierName");
            // Column lookups on a DataTable ignore case when the name is unique, so this TaxId
            // column also answers to the query's TaxID.
            dtMaterialsIncomeSelected.Columns.Add("TaxId");
            dtMaterialsIncomeSelected.Columns.Add("ImportCarrier");
            dtMaterialsIncomeSelected.Columns.Add("LocalCarrier");
            dtMaterialsIncomeSelected.Columns.Add("AWBTrackingNo");
            dtMaterialsIncomeSelected.Columns.Add("BillLadingNo");
            dtMaterialsIncomeSelected.Columns.Add("CreationDate");
            dtMaterialsIncomeSelected.Columns.Add("ModifiedDate");

            // The grid and the handlers work on this same table object through Session, so changes
            // made in one event are seen in the next.
            Session["dtMaterialsIncomeSelected"] = dtMaterialsIncomeSelected;
            GVMaterialsIncomeSelected.DataSource = dtMaterialsIncomeSelected;
            GVMaterialsIncomeSelected.DataBind();
        }

        /// <summary>
        /// Creates the session table of added items: the lot's columns plus four fields typed on
        /// the form. Its rows stay at the same index as the rows of dtQPAdded, and GVQP_RowCommand
        /// and the save methods rely on that to pair them.
        /// </summary>
        private void BindGrid_MaterialsAddedEmpty()
        {
            //Declare DataTable
            DataTable dtMaterialsAdded = new DataTable();

            // Define the columns of the table  
            dtMaterialsAdded.Columns.Add("Id");
            dtMaterialsAdded.Columns.Add("IdMaterial");
            dtMaterialsAdded.Columns.Add("PartNumber");
            dtMaterialsAdded.Columns.Add("Description");
            dtMaterialsAdded.Columns.Add("ImportDocType");
            dtMaterialsAdded.Columns.Add("Quantity");
            dtMaterialsAdded.Columns.Add("ConditionOfGoods");
            dtMaterialsAdded.Columns.Add("BrandUsed");
            dtMaterialsAdded.Columns.Add("SerialNumber");
            dtMaterialsAdded.Columns.Add("ImportNo");
            dtMaterialsAdded.Columns.Add("LocalNo");
            dtMaterialsAdded.Columns.Add("DateIncomming");
            dtMaterialsAdded.Columns.Add("IdSupplier");
            dtMaterialsAdded.Columns.Add("SupplierName");
            dtMaterialsAdded.Columns.Add("TaxId");
            dtMaterialsAdded.Columns.Add("ImportCarrier");
            dtMaterialsAdded.Columns.Add("LocalCarrier");
            dtMaterialsAdded.Columns.Add("AWBTrackingNo");
            dtMaterialsAdded.Columns.Add("BillLadingNo");
            dtMaterialsAdded.Columns.Add("CreationDate");
            dtMaterialsAdded.Columns.Add("ModifiedDate");
            // These last four columns are filled from the form in btnAddMaterial_Click and not
            // from the lot.
            dtMaterialsAdded.Columns.Add("QuotationNo");
            dtMaterialsAdded.Columns.Add("AdditionalComments");
            dtMaterialsAdded.Columns.Add("AmountOfCommissionsToPay");
            dtMaterialsAdded.Columns.Add("SalesmanSalesCommission");

            Session["dtMaterialsAdded"] = dtMaterialsAdded;
            GVMaterialsAdded.DataSource = dtMaterialsAdded;
            GVMaterialsAdded.DataBind();
        }

        /// <summary>
        /// Creates the quote lines that GVQP shows, one per added item. Other methods read quantity
        /// from cell 3, price from cell 4 and subtotal from cell 5 of GVQP, so the grid must show
        /// the columns in these positions.
        /// </summary>
        private void BindGrid_QPEmpty()
        {
            //Declare DataTable
            DataTable dtQP = new DataTable();

            // Define the columns of the table  
            dtQP.Columns.Add("IdMaterial");
            dtQP.Columns.Add("PartNumber");
            dtQP.Columns.Add("PartNumberCustomer");
            dtQP.Columns.Add("Quantity");
            dtQP.Columns.Add("Price");
            // Subtotal holds formatted text such as "3,085.00", and the totals are parsed back
            // from that text.
            dtQP.Columns.Add("Subtotal");

            Session["dtQPAdded"] = dtQP;
            GVQP.DataSource = dtQP;
            GVQP.DataBind();
        }

        /// <summary>
        /// Filters the stored customer view by name, or reloads the list from the database when the
        /// box is blank or only spaces.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Search by Customer Name
            if (txtSearchCustomer.Text.Trim() != "")
            {
                DataView dv = (DataView)Session["DVCustomers"];
                // The text is escaped so a name such as O'Neil or A*B matches as typed in the
                // RowFilter literal. The filter is set on the DataView stored in session, so it
                // stays on that view until BindGrid_Customers replaces it.
                dv.RowFilter = "CustomerName like '%" + MaterialsIncome.EscapeLikeValue(txtSearchCustomer.Text) + "%'";
                GVCustomers.DataSource = dv;
                GVCustomers.DataBind();
                // The count follows the filtered view, so 3 matches out of 40 customers show "3".
                lblCount.Text = dv.Count.ToString();
                txtSearchCustomer.Focus();
            }
            else
            {          
                // Reload Grid
                BindGrid_Customers();
                txtSearchCustomer.Focus();
            }
            // The button causes a postback, so the popup is shown again on both branches to stay
            // open.
            ModalPopupExtenderCustomersSalesNew.Show();
        }

        /// <summary>
        /// Reloading replaces the stored view, which also removes the name filter from paging.
        /// </summary>
        protected void btnClearSearch_Click(object sender, EventArgs e)
        {
            txtSearchCustomer.Text = "";

            // Reload Grid
            BindGrid_Customers();
            ModalPopupExtenderCustomersSalesNew.Show();
        }

        /// <summary>
        /// CommandArgument is the row's position in GVCustomers.Rows, that is on the page shown
        /// now. Cell 0 carries the id as bound text and cell 1 a LinkButton whose text is the name.
        /// </summary>
        protected void GVCustomers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SelectCustomer")
            {
                string CustomerID = GVCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text; //Bound Field
                LinkButton lnk = (LinkButton)GVCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0]; //Template Field
                string CustomerName = lnk.Text;

                FormIdCustomer.Text = CustomerID;
                FormCustomerName.Text = CustomerName;
                // The material fields are cleared because the customer part number and price
                // looked up for them belonged to the customer chosen before.
                FormIdMaterial.Text = "";
                FormPartNumber.Text = "";
                FormDescription.Text = "";
                FormPartNumberCustomer.Text = "";
                FormPrice.Text = "";
                txtSearchCustomer.Text = "";

                // Return to the first page
                GVCustomers.PageIndex = 0;

                // Reload Grid
                BindGrid_Customers();
                ModalPopupExtenderCustomersSalesNew.Hide();
                // Choosing a material is the next step; quantity and price stay locked until a lot
                // is picked.
                btnSelectMaterial.Enabled = true;
                FormQuantity.Enabled = false;
                FormPrice.Enabled = false;
            }
        }

        /// <summary>
        /// Without setting DataSource again the grid would render no rows after the page change,
        /// since it is not bound from view state here.
        /// </summary>
        protected void GVCustomers_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GVCustomers.PageIndex = e.NewPageIndex;

            // Reload Grid from the view in session, which keeps the search
            GVCustomers.DataSource = (DataView)Session["DVCustomers"];
            GVCustomers.DataBind();
            ModalPopupExtenderCustomersSalesNew.Show();
        }

        /// <summary>
        /// Filters the stored material view by part number, or reloads the full list when the box
        /// is blank.
        /// </summary>
        protected void btnSearchMaterial_Click(object sender, EventArgs e)
        {
            // Search by PartNumber
            if (txtSearchMaterial.Text.Trim() != "")
            {
                DataView dv = (DataView)Session["DVMaterials"];
                // Escaped as in the customer search. The filter matches PartNumber anywhere in
                // the text.
                dv.RowFilter = "PartNumber like '%" + MaterialsIncome.EscapeLikeValue(txtSearchMaterial.Text) + "%'";
                GVMaterials.DataSource = dv;
                GVMaterials.DataBind();
                lblCountMaterials.Text = dv.Count.ToString();
                txtSearchMaterial.Focus();
            }
            else
            {
                // Reload Grid
                BindGrid_Materials();
                txtSearchMaterial.Focus();
            }
            // Shown again so the popup survives the postback.
            ModalPopupExtenderMaterials.Show();
        }

        /// <summary>
        /// A new query replaces the stored view and so drops the part number filter.
        /// </summary>
        protected void btnClearSearchMaterial_Click(object sender, EventArgs e)
        {
            txtSearchMaterial.Text = "";

            // Reload Grid
            BindGrid_Materials();
            ModalPopupExtenderMaterials.Show();
        }

        /// <summary>
        /// Fills the material fields from the clicked row, then replaces price and customer part
        /// number with the customer's own values when they exist. It clears any lot picked for the
        /// material chosen before and reloads the lot grid for the new one. Cell 3 is not read; the
        /// price comes from cell 4.
        /// </summary>
        protected void GVMaterials_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SelectMaterial")
            {
                string MaterialID = GVMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text; //Bound Field
                LinkButton lnk = (LinkButton)GVMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0]; //Template Field
                string MaterialPartNumber = lnk.Text;
                string MaterialDescription = GVMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[2].Text; //Bound Field
                string MaterialPrice = GVMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[4].Text; //Bound Field

                // FormIdMaterial is set before BindGrid_MaterialsIncome at the end, which uses it
                // as its only filter.
                FormIdMaterial.Text = MaterialID;
                FormPartNumber.Text = MaterialPartNumber;
                FormDescription.Text = MaterialDescription;
                FormPartNumberCustomer.Text = "";
                // The list price goes in first and SearchCustomerPrice overwrites it only when the
                // customer has a price row, so a list price of "100.00" stays when none is found.
                FormPrice.Text = MaterialPrice;

                // Search for customer part number
                SearchCustomerPartNumber(MaterialID, FormIdCustomer.Text);
                // Search for customer price
                SearchCustomerPrice(MaterialID, FormIdCustomer.Text);

                txtSearchMaterial.Text = "";

                // Return to the first page
                GVMaterials.PageIndex = 0;

                // Reload Grid
                BindGrid_Materials();
                ModalPopupExtenderMaterials.Hide();
                // A lot can be picked only once a material is set. The price can be edited from
                // now on, while quantity and adding wait for a lot of this material.
                btnSelectMaterialIncome.Enabled = true;
                FormQuantity.Enabled = false;
                FormPrice.Enabled = true;
                btnAddMaterial.Enabled = false;
                // RemoveMaterialIncome takes out row 0 without a check of its own, so it is called
                // only when a lot is shown.
                if (GVMaterialsIncomeSelected.Rows.Count > 0)
                {
                    RemoveMaterialIncome();
                }

                // Bind GVMaterialsIncome
                BindGrid_MaterialsIncome();
            }
        }

        /// <summary>
        /// Looks up a price for the customer and material pair and writes it to FormPrice. With no
        /// row FormPrice is left as it is; with several rows only the first one returned is used,
        /// and the query has no ORDER BY to fix which one that is.
        /// </summary>
        private void SearchCustomerPrice(string MaterialID, string CustomerID)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT * FROM MaterialsCustomersPrices WHERE IdMaterial=@IdMaterial AND IdCustomer=@IdCustomer";
                    cmd.CommandText = query;
                    cmd.Connection = con;
                    cmd.Parameters.AddWithValue("@IdMaterial", MaterialID);
                    cmd.Parameters.AddWithValue("@IdCustomer", CustomerID);
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        // use a datatable as the datasource
                        DataTable dt = new DataTable();
                        sda.Fill(dt);

                        // If record exists
                        if (dt.Rows.Count > 0)
                        {
                            // A null price becomes empty text through ToString, which then clears
                            // the list price.
                            FormPrice.Text = dt.Rows[0]["Price"].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as SearchCustomerPrice, for the customer's own part number;
        /// FormPartNumberCustomer was cleared just before, so it stays empty when no row is found.
        /// </summary>
        private void SearchCustomerPartNumber(string MaterialID, string CustomerID)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string query = "SELECT * FROM MaterialsCustomersPartNumbers WHERE IdMaterial=@IdMaterial AND IdCustomer=@IdCustomer";
                    cmd.CommandText = query;
                    cmd.Connection = con;
                    cmd.Parameters.AddWithValue("@IdMaterial", MaterialID);
                    cmd.Parameters.AddWithValue("@IdCustomer", CustomerID);
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        // use a datatable as the datasource
                        DataTable dt = new DataTable();
                        sda.Fill(dt);

                        // If record exists
                        if (dt.Rows.Count > 0)
                        {
                            // A null part number becomes empty text.
                            FormPartNumberCustomer.Text = dt.Rows[0]["PartNumber"].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The stored view keeps the part number filter across page changes.
        /// </summary>
        protected void GVMaterials_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GVMaterials.PageIndex = e.NewPageIndex;

            // Reload Grid from the view in session, which keeps the search
            GVMaterials.DataSource = (DataView)Session["DVMaterials"];
            GVMaterials.DataBind();
            ModalPopupExtenderMaterials.Show();
        }

        protected void btnSearchMaterialIncome_Click(object sender, EventArgs e)
        {

        }

        protected void btnClearSearchMaterialIncome_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps exactly one lot picked: it clears the previous pick, copies the clicked row from
        /// the session lot table into the pick table and remembers its index. The index is the
        /// grid's row position, used as a row number of DTMaterialsIncome.
        /// </summary>
        protected void GVMaterialsIncome_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SelectMaterialIncome")
            {
                // Without removing the earlier row the pick table would hold two lots, while
                // btnAddMaterial_Click and RemoveMaterialIncome work with a single one.
                if (GVMaterialsIncomeSelected.Rows.Count > 0)
                {
                    // Remove selected rows
                    RemoveMaterialIncome();
                }

                // Indice de la fila que se creara (en este caso solo se inyecta la primer fila)
                int rowindex = int.Parse(e.CommandArgument.ToString());
                // btnAddMaterial_Click reads this index later against DTMaterialsIncome, so it
                // points at whatever table is stored there at that time.
                Session["MaterialIncomeRowIndex"] = rowindex;

                // DataTables
                DataTable dtMaterialsIncome = (DataTable)Session["DTMaterialsIncome"];
                DataTable dtMaterialsIncomeSelected = (DataTable)Session["dtMaterialsIncomeSelected"];

                //Declare DataRow  
                DataRow drow = dtMaterialsIncomeSelected.NewRow();

                // add new row to DataTable  
                drow["Id"] = dtMaterialsIncome.Rows[rowindex]["Id"].ToString();
                // ToString turns a null into empty text and a date into text in the current
                // culture, since these columns hold strings.
                drow["IdMaterial"] = dtMaterialsIncome.Rows[rowindex]["IdMaterial"].ToString();
                drow["PartNumber"] = dtMaterialsIncome.Rows[rowindex]["PartNumber"].ToString();
                drow["Description"] = dtMaterialsIncome.Rows[rowindex]["Description"].ToString();
                drow["ImportDocType"] = dtMaterialsIncome.Rows[rowindex]["ImportDocType"].ToString();
                drow["Quantity"] = dtMaterialsIncome.Rows[rowindex]["Quantity"].ToString();
                drow["ConditionOfGoods"] = dtMaterialsIncome.Rows[rowindex]["ConditionOfGoods"].ToString();
                drow["BrandUsed"] = dtMaterialsIncome.Rows[rowindex]["BrandUsed"].ToString();
                drow["SerialNumber"] = dtMaterialsIncome.Rows[rowindex]["SerialNumber"].ToString();
                drow["ImportNo"] = dtMaterialsIncome.Rows[rowindex]["ImportNo"].ToString();
                drow["LocalNo"] = dtMaterialsIncome.Rows[rowindex]["LocalNo"].ToString();
                drow["DateIncomming"] = dtMaterialsIncome.Rows[rowindex]["DateIncomming"].ToString();
                drow["IdSupplier"] = dtMaterialsIncome.Rows[rowindex]["IdSupplier"].ToString();
                drow["SupplierName"] = dtMaterialsIncome.Rows[rowindex]["SupplierName"].ToString();
                // The query returns TaxID; the lookup by TaxId finds it because column names are
                // matched without case when they are unique.
                drow["TaxId"] = dtMaterialsIncome.Rows[rowindex]["TaxId"].ToString();
                drow["ImportCarrier"] = dtMaterialsIncome.Rows[rowindex]["ImportCarrier"].ToString();
                drow["LocalCarrier"] = dtMaterialsIncome.Rows[rowindex]["LocalCarrier"].ToString();
                drow["AWBTrackingNo"] = dtMaterialsIncome.Rows[rowindex]["AWBTrackingNo"].ToString();
                drow["BillLadingNo"] = dtMaterialsIncome.Rows[rowindex]["BillLadingNo"].ToString();
                drow["CreationDate"] = dtMaterialsIncome.Rows[rowindex]["CreationDate"].ToString();
                drow["ModifiedDate"] = dtMaterialsIncome.Rows[rowindex]["ModifiedDate"].ToString();
                dtMaterialsIncomeSelected.Rows.Add(drow);
                // The table was changed in place; storing it again keeps the session entry on the
                // same object.
                Session["dtMaterialsIncomeSelected"] = dtMaterialsIncomeSelected;
                GVMaterialsIncomeSelected.DataSource = dtMaterialsIncomeSelected;
                GVMaterialsIncomeSelected.DataBind();

                // Enable section
                FormQuantity.Enabled = true;
                FormPrice.Enabled = true;
                FormQuantity.Focus();
                btnAddMaterial.Enabled = true;
            }
        }

        protected void GVMaterialsIncome_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

        }

        /// <summary>
        /// Adds one item: it checks quantity and price, writes a row to dtMaterialsAdded and a
        /// matching row to dtQPAdded, updates count and total, and resets the form for the next
        /// material. double.TryParse accepts grouping separators, so the formatted "1,250.00" left
        /// by FormPrice_TextChanged parses as 1250.
        /// </summary>
        protected void btnAddMaterial_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(FormQuantity.Text, out double quantity))
            {
                // The alert script runs in the browser when the response loads; the same key means
                // only one such block is registered per response.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Quantity missing!')", true);
                FormQuantity.Focus();
                return;
            }

            if (!double.TryParse(FormPrice.Text, out double price))
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Price missing!')", true);
                FormPrice.Focus();
                return;
            }

            // DataTables and row
            DataTable dtMaterialsIncome = (DataTable)Session["DTMaterialsIncome"];
            // Set by GVMaterialsIncome_RowCommand; the add button is enabled only after that
            // handler has run.
            int MaterialIncomeRowIndex = int.Parse(Session["MaterialIncomeRowIndex"].ToString());
            DataTable dtMaterialsAdded = (DataTable)Session["dtMaterialsAdded"];

            //Declare DataRow  
            DataRow drow = dtMaterialsAdded.NewRow();

            // add new row to DataTable  
            drow["Id"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["Id"].ToString();
            drow["IdMaterial"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["IdMaterial"].ToString();
            drow["PartNumber"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["PartNumber"].ToString();
            drow["Description"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["Description"].ToString();
            drow["ImportDocType"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["ImportDocType"].ToString();
            // This is the lot's own quantity; the quantity typed for the sale goes only to the
            // quote row.
            drow["Quantity"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["Quantity"].ToString();
            drow["ConditionOfGoods"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["ConditionOfGoods"].ToString();
            drow["BrandUsed"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["BrandUsed"].ToString();
            drow["SerialNumber"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["SerialNumber"].ToString();
            drow["ImportNo"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["ImportNo"].ToString();
            drow["LocalNo"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["LocalNo"].ToString();
            drow["DateIncomming"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["DateIncomming"].ToString();
            drow["IdSupplier"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["IdSupplier"].ToString();
            drow["SupplierName"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["SupplierName"].ToString();
            drow["TaxId"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["TaxId"].ToString();
            drow["ImportCarrier"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["ImportCarrier"].ToString();
            drow["LocalCarrier"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["LocalCarrier"].ToString();
            drow["AWBTrackingNo"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["AWBTrackingNo"].ToString();
            drow["BillLadingNo"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["BillLadingNo"].ToString();
            drow["CreationDate"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["CreationDate"].ToString();
            drow["ModifiedDate"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["ModifiedDate"].ToString();
            // Values typed on the form are stored trimmed.
            drow["QuotationNo"] = FormQuotationNo.Text.Trim();
            drow["AdditionalComments"] = FormAdditionalComments.Text.Trim();
            // The commission is stored with grouping and two decimals, so 1234.5 becomes
            // "1,234.50"; an empty or non-numeric commission is 0.00.
            double.TryParse(FormAmountOfCommissionsToPay.Text, out double commissions);
            drow["AmountOfCommissionsToPay"] = string.Format("{0:#,###,##0.00}", commissions);
            drow["SalesmanSalesCommission"] = FormSalesmanSalesCommission.Text.Trim();
            dtMaterialsAdded.Rows.Add(drow);
            Session["dtMaterialsAdded"] = dtMaterialsAdded;
            GVMaterialsAdded.DataSource = dtMaterialsAdded;
            GVMaterialsAdded.DataBind();

            // Customer Materials Table
            DataTable dtQP = (DataTable)Session["dtQPAdded"];

            //Declare DataRow  
            DataRow drQP = dtQP.NewRow();

            // add new row to DataTable  
            drQP["IdMaterial"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["IdMaterial"].ToString();
            drQP["PartNumber"] = dtMaterialsIncome.Rows[MaterialIncomeRowIndex]["PartNumber"].ToString();
            drQP["PartNumberCustomer"] = FormPartNumberCustomer.Text.Trim();
            // Quantity and price are stored as the text the TextChanged handlers left, such as
            // "1,234" and "2.50".
            drQP["Quantity"] = FormQuantity.Text.Trim();
            drQP["Price"] = FormPrice.Text.Trim();
            // Quantity 1234 times price 2.50 is 3085, stored as "3,085.00".
            drQP["Subtotal"] = string.Format("{0:#,###,##0.00}", quantity * price);
            dtQP.Rows.Add(drQP);
            Session["dtQPAdded"] = dtQP;
            GVQP.DataSource = dtQP;
            GVQP.DataBind();

            // count total records
            int GVQPTotal = 0;
            // The loop just counts GVQP.Rows, the rows the grid rendered.
            for (int i = 0; i < GVQP.Rows.Count; i++)
            {
                GVQPTotal++;
            }

            // count
            lblCountItems.Text = GVQPTotal.ToString("#,###,##0");

            // Calculate total
            double total = 0;
            // The total parses the formatted subtotal cells back, so "3,085.00" and "50.00" add up
            // to 3135, shown as "3,135.00"; double.Parse accepts the grouping commas.
            for (int i = 0; i < GVQP.Rows.Count; i++)
            {
                total = total + (double.Parse(GVQP.Rows[i].Cells[5].Text));
            }

            // show total
            lblTotal.Text = total.ToString("#,###,##0.00");

            // RemoveMaterialIncome
            RemoveMaterialIncome();

            // Clear values
            FormQuantity.Text = "";
            // With the lot removed above, the material and lot fields are cleared and locked, so
            // the next item starts again from material selection while the customer stays.
            FormPrice.Text = "";
            FormQuotationNo.Text = "";
            FormAdditionalComments.Text = "";
            FormAmountOfCommissionsToPay.Text = "";
            FormSalesmanSalesCommission.Text = "";

            // Clear disables           
            FormQuantity.Enabled = false;
            FormPrice.Enabled = false;
            btnSelectMaterialIncome.Enabled = false;
            FormIdMaterial.Text = "";
            FormPartNumber.Text = "";
            FormDescription.Text = "";
            FormPartNumberCustomer.Text = "";

            btnAddMaterial.Enabled = false;
        }

        /// <summary>
        /// The formatted text is what btnAddMaterial_Click later parses and copies into the quote
        /// row.
        /// </summary>
        protected void FormQuantity_TextChanged(object sender, EventArgs e)
        {
            // The quantity is a whole number reformatted with grouping, so "1234" shows as "1,234".
            // Fractional text or text that is not a number shows as 0.
            int.TryParse(FormQuantity.Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out int quantity);
            FormQuantity.Text = string.Format("{0:#,###,##0}", quantity);
        }

        /// <summary>
        /// btnAddMaterial_Click parses this formatted text again and the total is built from it.
        /// </summary>
        protected void FormPrice_TextChanged(object sender, EventArgs e)
        {
            // The price is shown with grouping and two decimals, so "1250" becomes "1,250.00".
            // Text that is not a number shows as 0.00.
            double.TryParse(FormPrice.Text, out double price);
            FormPrice.Text = string.Format("{0:#,###,##0.00}", price);
        }

        /// <summary>
        /// Deletes the first row of the pick table and rebinds its grid. Rows[0] throws when the
        /// table is empty, so callers check that a row is shown or, as btnAddMaterial_Click does,
        /// run only after a lot was picked.
        /// </summary>
        protected void RemoveMaterialIncome()
        {
            DataTable dtMaterialsIncomeSelected = (DataTable)Session["dtMaterialsIncomeSelected"];
            DataRow dRow = dtMaterialsIncomeSelected.Rows[0];

            // DELETE ROW
            dtMaterialsIncomeSelected.Rows.Remove(dRow);

            Session["dtMaterialsIncomeSelected"] = dtMaterialsIncomeSelected;
            GVMaterialsIncomeSelected.DataSource = dtMaterialsIncomeSelected;
            GVMaterialsIncomeSelected.DataBind();
        }

        /// <summary>
        /// Deletes an item by the same index from both item tables so that they stay paired, then
        /// recounts and re-totals like btnAddMaterial_Click. CommandArgument is the row position in
        /// GVQP, used as the index into both tables.
        /// </summary>
        protected void GVQP_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteSalesItem")
            {
                // Materials
                DataTable dtMaterialsAdded = (DataTable)Session["dtMaterialsAdded"];
                // Remove whole row
                dtMaterialsAdded.Rows.RemoveAt(Convert.ToInt16(e.CommandArgument));
                // The tables were changed in place; they are stored and bound again so both grids
                // show the removal.
                Session["dtMaterialsAdded"] = dtMaterialsAdded;
                GVMaterialsAdded.DataSource = dtMaterialsAdded;
                GVMaterialsAdded.DataBind();

                // Customer Quotation
                DataTable dtQP = (DataTable)Session["dtQPAdded"];
                // Remove whole row
                dtQP.Rows.RemoveAt(Convert.ToInt16(e.CommandArgument));
                // The quote grid must be bound again before the loops below, which read its
                // rendered rows.
                Session["dtQPAdded"] = dtQP;
                GVQP.DataSource = dtQP;
                GVQP.DataBind();

                // count total records
                int GVQPTotal = 0;
                // The count is the number of rows GVQP rendered after the delete.
                for (int i = 0; i < GVQP.Rows.Count; i++)
                {
                    GVQPTotal++;
                }

                // count
                lblCountItems.Text = GVQPTotal.ToString("#,###,##0");

                // Calculate total
                double total = 0;
                // Deleting a line of "3,085.00" from a total of "3,135.00" leaves 50, shown as
                // "50.00".
                for (int i = 0; i < GVQP.Rows.Count; i++)
                {
                    total = total + (double.Parse(GVQP.Rows[i].Cells[5].Text));
                }

                // show total
                lblTotal.Text = total.ToString("#,###,##0.00");
            }
        }

        /// <summary>
        /// Checks that a customer and at least one item exist, then writes the header, the item
        /// rows and the stock changes, and goes to the sales list. The header goes first because
        /// InsertSalesHeader stores its new id in Session, which InsertSales then reads.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Validate Customer
            if (FormCustomerName.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Customer missing!')", true);
                btnSelectCustomer.Focus();
                return;
            }

            // Validate grid data quotation view Re:Request no data to save
            if (GVQP.Rows.Count < 1)
            {
                // GVQP shows one row per added item, so no rows means nothing was added.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('You need to add materials!')", true);
                btnSelectMaterial.Focus();
                return;
            }

            // Insert Sales First
            InsertSalesHeader();

            // Insert Sales Second
            InsertSales(Session["IdSalesHeader"].ToString());

            // Remove material from inventory
            RemoveInventory();

            // Redirect
            Response.Redirect("/Sales.aspx");
        }

        /// <summary>
        /// For each quote row, subtracts the sold quantity from the stock of a material, with both
        /// values cast to int in SQL. Grouping commas are stripped first, so "1,234" is sent as
        /// "1234". Row i of GVQP and row i of GVMaterialsAdded describe the same item because their
        /// tables are kept paired. Each row gets its own connection, which the using declaration
        /// disposes at the end of each pass.
        /// </summary>
        private void RemoveInventory()
        {
            for (int i = 0; i <= GVQP.Rows.Count - 1; i++)
            {
                //Connect DB  
                string conn = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
                using SqlConnection conDB = new SqlConnection(conn);
                conDB.Open();

                // Create a UPDATE command 
                string sqlStatement = "UPDATE Materials SET Quantity   =  Cast(Quantity AS int) - Cast(@Quantity AS int) WHERE Id = @Id";
                SqlCommand DBCommand = new SqlCommand(sqlStatement, conDB);

                // Cell 3 of GVQP is the quantity typed for the sale.
                DBCommand.Parameters.AddWithValue("@Quantity", GVQP.Rows[i].Cells[3].Text.Replace(",", string.Empty));
                // The row to update is found by cell 1 of GVMaterialsAdded, which depends on the
                // column order of that grid's markup.
                DBCommand.Parameters.AddWithValue("@Id", GVMaterialsAdded.Rows[i].Cells[1].Text);

                // ExecuteNonQuery sends the update; an id that matches no row changes nothing and
                // raises no error.
                DBCommand.ExecuteNonQuery();
                DBCommand.Dispose();
                conDB.Close();
            }
        }

        /// <summary>
        /// Writes one Sales row per added item, linked to the header id. The lot's values come
        /// from the session table that GVMaterialsAdded shows, as typed: grid cells hold
        /// HTML-encoded text and "&nbsp;" for an empty value. The GVQP Cells[n] indexes follow
        /// its column order in the markup.
        /// </summary>
        private void InsertSales(string IdSalesHeader)
        {
            // Values of the lot are read from the session table by index i while quantity, price
            // and totals come from GVQP row i, which describes the same item.
            DataTable dtMaterialsAdded = (DataTable)Session["dtMaterialsAdded"];
            for (int i = 0; i <= GVMaterialsAdded.Rows.Count - 1; i++)
            {
                //Connect DB  
                string conn = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
                using SqlConnection conDB = new SqlConnection(conn);
                // One connection per item, disposed by the using declaration at the end of each
                // pass.
                conDB.Open();

                // Create a INSERT command 
                string sqlStatement = "INSERT INTO Sales (IdSalesHeader,ImportNo,QuotationNo,IdMaterial,PartNumber,Quantity,IdPurchaseOrder,PurchaseOrder,Company,RequiredBy,UnitaryPrice,TotalQuoted,Tax,TotalInvoiced,ExpensesRecordedForAccounting,AmountOfCommissionsToPay,SalesmanSalesCommission,AdditionalComments,IdSupplier,SupplierName,TaxID,ConditionOfGoods,FractionTariff,ImportDocType,CommonDescription,BrandUsed,IdCustomsEntryDocument,CarrierImport,CarrierLocal,SerialNo,CreationDate,ModifiedDate) VALUES (@IdSalesHeader,@ImportNo,@QuotationNo,@IdMaterial,@PartNumber,@Quantity,@IdPurchaseOrder,@PurchaseOrder,@Company,@RequiredBy,@UnitaryPrice,@TotalQuoted,@Tax,@TotalInvoiced,@ExpensesRecordedForAccounting,@AmountOfCommissionsToPay,@SalesmanSalesCommission,@AdditionalComments,@IdSupplier,@SupplierName,@TaxID,@ConditionOfGoods,@FractionTariff,@ImportDocType,@CommonDescription,@BrandUsed,@IdCustomsEntryDocument,@CarrierImport,@CarrierLocal,@SerialNo,@CreationDate,@ModifiedDate);";
                SqlCommand DBCommand = new SqlCommand(sqlStatement, conDB);

                // The header id is the text of the value InsertSalesHeader stored in Session.
                DBCommand.Parameters.AddWithValue("@IdSalesHeader", IdSalesHeader);
                DBCommand.Parameters.AddWithValue("@ImportNo", dtMaterialsAdded.Rows[i]["ImportNo"].ToString());
                DBCommand.Parameters.AddWithValue("@QuotationNo", dtMaterialsAdded.Rows[i]["QuotationNo"].ToString());
                DBCommand.Parameters.AddWithValue("@IdMaterial", dtMaterialsAdded.Rows[i]["IdMaterial"].ToString());
                DBCommand.Parameters.AddWithValue("@PartNumber", dtMaterialsAdded.Rows[i]["PartNumber"].ToString());
                // The quantity goes in as the cell's text, with grouping as
                // FormQuantity_TextChanged formatted it.
                DBCommand.Parameters.AddWithValue("@Quantity", GVQP.Rows[i].Cells[3].Text);
                // These columns get fixed values for every row.
                DBCommand.Parameters.AddWithValue("@IdPurchaseOrder", "0");
                DBCommand.Parameters.AddWithValue("@PurchaseOrder", "0");
                DBCommand.Parameters.AddWithValue("@Company", "JALSAVIK");
                DBCommand.Parameters.AddWithValue("@RequiredBy", "");
                // Unit price and quoted total are the formatted cell texts, such as "2.50" and
                // "3,085.00".
                DBCommand.Parameters.AddWithValue("@UnitaryPrice", GVQP.Rows[i].Cells[4].Text);
                DBCommand.Parameters.AddWithValue("@TotalQuoted", GVQP.Rows[i].Cells[5].Text);
                // Tax is the subtotal times 0.16 and TotalInvoiced is subtotal plus tax, so a
                // subtotal of "1,000.00" gives 160 and 1160, both sent as doubles.
                DBCommand.Parameters.AddWithValue("@Tax", double.Parse(GVQP.Rows[i].Cells[5].Text) * 0.16);
                DBCommand.Parameters.AddWithValue("@TotalInvoiced", (double.Parse(GVQP.Rows[i].Cells[5].Text) * 0.16) + double.Parse(GVQP.Rows[i].Cells[5].Text));
                DBCommand.Parameters.AddWithValue("@ExpensesRecordedForAccounting", "");
                DBCommand.Parameters.AddWithValue("@AmountOfCommissionsToPay", dtMaterialsAdded.Rows[i]["AmountOfCommissionsToPay"].ToString());
                DBCommand.Parameters.AddWithValue("@SalesmanSalesCommission", dtMaterialsAdded.Rows[i]["SalesmanSalesCommission"].ToString());
                DBCommand.Parameters.AddWithValue("@AdditionalComments", dtMaterialsAdded.Rows[i]["AdditionalComments"].ToString());
                DBCommand.Parameters.AddWithValue("@IdSupplier", dtMaterialsAdded.Rows[i]["IdSupplier"].ToString());
                DBCommand.Parameters.AddWithValue("@SupplierName", dtMaterialsAdded.Rows[i]["SupplierName"].ToString());
                DBCommand.Parameters.AddWithValue("@TaxID", dtMaterialsAdded.Rows[i]["TaxId"].ToString());
                DBCommand.Parameters.AddWithValue("@ConditionOfGoods", dtMaterialsAdded.Rows[i]["ConditionOfGoods"].ToString());
                DBCommand.Parameters.AddWithValue("@FractionTariff", "");
                DBCommand.Parameters.AddWithValue("@ImportDocType", dtMaterialsAdded.Rows[i]["ImportDocType"].ToString());
                DBCommand.Parameters.AddWithValue("@CommonDescription", "");
                DBCommand.Parameters.AddWithValue("@BrandUsed", dtMaterialsAdded.Rows[i]["BrandUsed"].ToString());
                DBCommand.Parameters.AddWithValue("@IdCustomsEntryDocument", "0");
                // The lot columns ImportCarrier and LocalCarrier feed the Sales columns
                // CarrierImport and CarrierLocal, and SerialNumber feeds SerialNo.
                DBCommand.Parameters.AddWithValue("@CarrierImport", dtMaterialsAdded.Rows[i]["ImportCarrier"].ToString());
                DBCommand.Parameters.AddWithValue("@CarrierLocal", dtMaterialsAdded.Rows[i]["LocalCarrier"].ToString());
                DBCommand.Parameters.AddWithValue("@SerialNo", dtMaterialsAdded.Rows[i]["SerialNumber"].ToString());
                DBCommand.Parameters.AddWithValue("@CreationDate", DateTime.Now);
                DBCommand.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
                // Each item is written by its own command, one after another.
                DBCommand.ExecuteNonQuery();
                DBCommand.Dispose();
                conDB.Close();
            }
        }

        /// <summary>
        /// Inserts the sale header from the form and reads back its new id, which it stores in
        /// Session for InsertSales. TotalQuoted takes the label text, formatted with grouping,
        /// while Tax and TotalInvoiced are sent as "0".
        /// </summary>
        private void InsertSalesHeader()
        {
            //Connect DB  
            string conn = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conDB = new SqlConnection(conn);
            // The insert and the SELECT SCOPE_IDENTITY() run in one batch on this connection, so
            // the id returned is the one created by this insert.
            conDB.Open();

            // Create a INSERT command 
            string sqlStatement = "INSERT INTO SalesHeader (PaymentStatus,IdCustomer,CustomerName,DateOfDelivery,NetDaysCredit,DaysPassed,RemainingDays,DatePaymentDue,TotalQuoted,Tax,TotalInvoiced,DateBilling,TaxIdInvoiced,InternalFolioNo,PaymentDate,MonthDeclarationPeriod,InvoicePaymentReceptionFolioID,CreationDate,ModifiedDate) VALUES (@PaymentStatus,@IdCustomer,@CustomerName,@DateOfDelivery,@NetDaysCredit,@DaysPassed,@RemainingDays,@DatePaymentDue,@TotalQuoted,@Tax,@TotalInvoiced,@DateBilling,@TaxIdInvoiced,@InternalFolioNo,@PaymentDate,@MonthDeclarationPeriod,@InvoicePaymentReceptionFolioID,@CreationDate,@ModifiedDate); SELECT SCOPE_IDENTITY()";
            SqlCommand DBCommand = new SqlCommand(sqlStatement, conDB);

            // PaymentStatus and the day counters are fixed starting values for every new header.
            DBCommand.Parameters.AddWithValue("@PaymentStatus", "RECEIVABLE");
            DBCommand.Parameters.AddWithValue("@IdCustomer", FormIdCustomer.Text.Trim());
            DBCommand.Parameters.AddWithValue("@CustomerName", FormCustomerName.Text.Trim());
            DBCommand.Parameters.AddWithValue("@DateOfDelivery", FormDateOfDelivery.Text.Trim());
            DBCommand.Parameters.AddWithValue("@NetDaysCredit", FormNetDaysCredit.Text.Trim());
            DBCommand.Parameters.AddWithValue("@DaysPassed", "0");
            DBCommand.Parameters.AddWithValue("@RemainingDays", "0");
            DBCommand.Parameters.AddWithValue("@DatePaymentDue", "0");
            // lblTotal holds text such as "3,135.00", as btnAddMaterial_Click or GVQP_RowCommand
            // last wrote it.
            DBCommand.Parameters.AddWithValue("@TotalQuoted", lblTotal.Text.Trim());
            DBCommand.Parameters.AddWithValue("@Tax", "0");
            DBCommand.Parameters.AddWithValue("@TotalInvoiced", "0");
            // The date boxes are sent as typed, starting from the year-month-day text set in
            // Page_Load.
            DBCommand.Parameters.AddWithValue("@DateBilling", FormDateBilling.Text.Trim());
            DBCommand.Parameters.AddWithValue("@TaxIdInvoiced", FormTaxIdInvoiced.Text.Trim());
            DBCommand.Parameters.AddWithValue("@InternalFolioNo", "F007");
            DBCommand.Parameters.AddWithValue("@PaymentDate", "");
            DBCommand.Parameters.AddWithValue("@MonthDeclarationPeriod", "");
            DBCommand.Parameters.AddWithValue("@InvoicePaymentReceptionFolioID", "");
            DBCommand.Parameters.AddWithValue("@CreationDate", DateTime.Now);
            DBCommand.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
            // SCOPE_IDENTITY returns a numeric value, so the object here is a decimal, and its
            // text such as "42" is what InsertSales receives.
            object SalesHeaderIDReturned = DBCommand.ExecuteScalar(); //Get scope identity
            Session["IdSalesHeader"] = SalesHeaderIDReturned;
            DBCommand.Dispose();
            conDB.Close();
        }

        /// <summary>
        /// Leaves without saving; the session item tables stay until the next first load of the
        /// page builds new ones.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("/Sales.aspx");
        }
    }
}
