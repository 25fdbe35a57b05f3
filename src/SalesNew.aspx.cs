/*
 * Drives a page that builds a new sale. The user picks a customer, then a material, then one
 * incoming-stock record of that material, enters quantity and price, and adds the line to a list
 * before saving. State between postbacks lives in Session: cached DataViews for the customer,
 * material and income pickers, a one-row table for the chosen income record, and two index-aligned
 * tables holding the sale lines and their stock details. Choosing a customer or a material clears
 * the later selections, so the steps must run in that order. Saving writes a header row, then one
 * Sales row per line using the header's new identity, then takes the sold quantities off Materials
 * stock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.Security;

namespace PELROLIN
{
    public partial class SalesNew : System.Web.UI.Page
    {
        /// <summary>
        /// Runs the database loads and creates the empty Session tables only on the first request.
        /// Every postback handler reads those Session entries back, so a postback arriving without
        /// them would dereference null in the casts that follow.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindGrid_SelectCustomers();
                BindGrid_SelectMaterials();
                BindGrid_SelectMaterialsIncome();
                // The three tables created here exist only in Session. They must be present before
                // any select, add or delete handler runs, because those handlers cast and modify
                // them in place.
                BindGrid_MaterialsIncomeSelectedEmpty();
                BindGrid_SaleItemsMaterialsIncomeEmpty();
                BindGrid_SaleItemsEmpty();

                // Defaults both dates to today's date on the server clock. InsertSalesHeader later
                // sends the trimmed text as written, so this format reaches the header row unless
                // the user edits it.
                FormDateOfDelivery.Text = DateTime.Now.ToString("yyyy-MM-dd");
                FormDateBilling.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        private void BindGrid_SaleItemsEmpty()
        {
            // Builds the sale-lines table behind ListSaleItems. Columns added by name only are
            // string-typed, so Price and Subtotal hold formatted text such as "1,250.50" rather
            // than numbers. Row i here always describes the same line as row i of
            // dtSaleItemsMaterialsIncome, and add, delete and clear keep the two in step.
            DataTable dt = new DataTable();
            dt.Columns.Add("IdMaterialIncome");
            dt.Columns.Add("IdMaterial");
            dt.Columns.Add("PartNumber");
            dt.Columns.Add("PartNumberCustomer");
            dt.Columns.Add("Description");
            dt.Columns.Add("Quantity");
            dt.Columns.Add("Price");
            dt.Columns.Add("Subtotal");
            Session["dtSaleItems"] = dt;
            ListSaleItems.DataSource = dt;
            ListSaleItems.DataBind();
        }

        private void BindGrid_SelectCustomers()
        {
            // Loads every customer once and keeps the table's DefaultView in Session, so search
            // and paging filter that cached view instead of querying again. The count label shows
            // the unfiltered total here, and a search later replaces it with the filtered count.
            string constr = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(constr))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string strSQL = "SELECT * FROM Customers Order By Id";
                    cmd.CommandText = strSQL;
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        DataView dv = dt.DefaultView;
                        Session["DVCustomers"] = dv;
                        GVSelectCustomers.DataSource = dv;
                        GVSelectCustomers.DataBind();
                        lblCountCustomers.Text = dt.Rows.Count.ToString();
                    }
                }
            }
        }

        protected void btnSearchCustomer_Click(object sender, EventArgs e)
        {
            // A non-blank search sets a row filter on the cached view and rebinds from it. The
            // filter stays on that view in Session, so later paging keeps it. A blank search
            // reloads from the database instead, which yields a fresh view with no filter. Show is
            // called at the end so the picker stays open after the postback.
            if (txtSearchCustomer.Text.Trim() != "")
            {
                DataView dv = (DataView)Session["DVCustomers"];
                // The user text goes through MaterialsIncome.EscapeLikeValue before it is wrapped
                // in % wildcards. The match runs in memory on the DataView, not in SQL.
                dv.RowFilter = "CustomerName like '%" + MaterialsIncome.EscapeLikeValue(txtSearchCustomer.Text) + "%'";
                GVSelectCustomers.DataSource = dv;
                GVSelectCustomers.DataBind();
                lblCountCustomers.Text = dv.Count.ToString();
                txtSearchCustomer.Focus();
            }
            else
            {
                BindGrid_SelectCustomers();
                txtSearchCustomer.Focus();
            }
            ModalPopupExtenderSelectCustomers.Show();
        }

        protected void btnClearSearchCustomer_Click(object sender, EventArgs e)
        {
            // Clearing drops any filter by replacing the cached view with a freshly queried one.
            txtSearchCustomer.Text = "";
            BindGrid_SelectCustomers();
            ModalPopupExtenderSelectCustomers.Show();
        }

        /// <summary>
        /// The command argument is the clicked row's index among the rows currently rendered. Cell
        /// 0 of that row holds the id, and cell 1 holds a LinkButton whose text is the name.
        /// Convert.ToInt16 limits the index to the range of a short.
        /// </summary>
        protected void GVSelectCustomers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SelectCustomer")
            {
                string idCustomer = GVSelectCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;
                LinkButton lnkCustomerName = (LinkButton)GVSelectCustomers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0];
                string strCustomerName = lnkCustomerName.Text;

                FormIdCustomer.Text = idCustomer;
                FormCustomerName.Text = strCustomerName;

                // Changing the customer invalidates the material choice, because the customer's
                // own part number and price were looked up for the previous customer. The material
                // button is enabled, and the later steps stay disabled until a material is picked
                // again.
                FormIdMaterial.Text = "";
                FormPartNumber.Text = "";
                FormDescription.Text = "";
                FormPartNumberCustomer.Text = "";

                txtSearchCustomer.Text = "";
                // Resetting the page index and search before reloading leaves the picker
                // unfiltered and on its first page the next time it opens.
                GVSelectCustomers.PageIndex = 0;
                BindGrid_SelectCustomers();
                ModalPopupExtenderSelectCustomers.Hide();

                btnSelectMaterial.Enabled = true;
                btnSelectMaterialIncome.Enabled = false;
                FormQuantity.Enabled = false;
                FormPrice.Enabled = false;
                FormQuotationNo.Text = "";
                FormAdditionalComments.Text = "";
                FormAmountOfCommissionsToPay.Text = "";
                FormSalesmanSalesCommission.Text = "";
                FormPrice.Text = "";
                FormQuantity.Text = "";
                FormQuantity.Focus();
                btnAddMaterial.Enabled = false;

                // Any chosen income record and all sale lines belonged to the previous customer,
                // so both are discarded. The guard matters because RemoveMaterialsIncomeSelected
                // reads row 0 and would throw on an empty table.
                if (GVMaterialsIncomeSelected.Rows.Count > 0)
                {
                    RemoveMaterialsIncomeSelected();
                }

                if(ListSaleItems.Items.Count > 0)
                {
                    RemoveSaleItems();
                }
            }
        }

        protected void GVSelectCustomers_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging rebinds the cached Session view, so any search filter set on it stays in
            // effect across pages.
            GVSelectCustomers.PageIndex = e.NewPageIndex;
            GVSelectCustomers.DataSource = (DataView)Session["DVCustomers"];
            GVSelectCustomers.DataBind();
            ModalPopupExtenderSelectCustomers.Show();
        }

        private void BindGrid_SelectMaterials()
        {
            // Uses the same caching scheme as the customer picker, here for the Materials table.
            // The view stored in Session is what material search and paging filter.
            string constr = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(constr))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string strSQL = "SELECT * FROM Materials Order By Id";
                    cmd.CommandText = strSQL;
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        DataView dv = dt.DefaultView;
                        Session["DVMaterials"] = dv;
                        GVSelectMaterials.DataSource = dv;
                        GVSelectMaterials.DataBind();
                        lblCountMaterials.Text = dt.Rows.Count.ToString();
                    }
                }
            }
        }

        protected void btnSearchMaterial_Click(object sender, EventArgs e)
        {
            // Searches by PartNumber only, as a contains-match on the cached view. A blank box
            // reloads all materials instead.
            if (txtSearchMaterial.Text.Trim() != "")
            {
                DataView dv = (DataView)Session["DVMaterials"];
                dv.RowFilter = "PartNumber like '%" + MaterialsIncome.EscapeLikeValue(txtSearchMaterial.Text) + "%'";
                GVSelectMaterials.DataSource = dv;
                GVSelectMaterials.DataBind();
                lblCountMaterials.Text = dv.Count.ToString();
                txtSearchMaterial.Focus();
            }
            else
            {
                BindGrid_SelectMaterials();
                txtSearchMaterial.Focus();
            }
            ModalPopupExtenderSelectMaterials.Show();
        }

        protected void btnClearSearchMaterial_Click(object sender, EventArgs e)
        {
            txtSearchMaterial.Text = "";
            BindGrid_SelectMaterials();
            ModalPopupExtenderSelectMaterials.Show();
        }

        protected void GVSelectMaterials_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SelectMaterial")
            {
                // Cells 0, 1, 2 and 4 of the clicked row give the id, the part number (as a
                // LinkButton's text), the description and the default price.
                string idMaterial = GVSelectMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;
                LinkButton lnkPartNumber = (LinkButton)GVSelectMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0];
                string strPartNumber = lnkPartNumber.Text;
                string strDescription = GVSelectMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[2].Text;
                string strPrice = GVSelectMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[4].Text;

                FormIdMaterial.Text = idMaterial;
                FormPartNumber.Text = strPartNumber;
                FormDescription.Text = strDescription;
                FormPartNumberCustomer.Text = "";
                // Order matters here. The grid's price is written first, and the customer-specific
                // lookups below run after it, so a customer price, when one exists, replaces it.
                // Both lookups use FormIdCustomer, which a customer selection must already have
                // filled.
                FormPrice.Text = strPrice;
                SearchCustomerPartNumber(idMaterial, FormIdCustomer.Text);
                SearchCustomerPrice(idMaterial, FormIdCustomer.Text);

                txtSearchMaterial.Text = "";
                GVSelectMaterials.PageIndex = 0;
                BindGrid_SelectMaterials();
                ModalPopupExtenderSelectMaterials.Hide();

                // Picking a material opens the next step, the income records, but keeps Add
                // disabled until a specific income record is chosen.
                btnSelectMaterialIncome.Enabled = true;
                FormQuantity.Enabled = false;
                FormPrice.Enabled = true;
                FormQuotationNo.Text = "";
                FormAdditionalComments.Text = "";
                FormAmountOfCommissionsToPay.Text = "";
                FormSalesmanSalesCommission.Text = "";
                FormQuantity.Text = "";
                FormQuantity.Focus();
                btnAddMaterial.Enabled = false;

                if (GVMaterialsIncomeSelected.Rows.Count > 0)
                {
                    RemoveMaterialsIncomeSelected();
                }

                // Reloads the income picker now that FormIdMaterial holds the new material's id,
                // which is that query's only parameter.
                BindGrid_SelectMaterialsIncome();
            }
        }

        /// <summary>
        /// Looks up the part number this customer uses for the material. Only the first matching
        /// row is read. With no match the field keeps what the caller left in it, which is empty.
        /// </summary>
        private void SearchCustomerPartNumber(string MaterialID, string CustomerID)
        {
            string constr = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(constr))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string strSQL = "SELECT * FROM MaterialsCustomersPartNumbers WHERE IdMaterial=@IdMaterial AND IdCustomer=@IdCustomer";
                    cmd.CommandText = strSQL;
                    cmd.Connection = con;

                    cmd.Parameters.AddWithValue("@IdMaterial", MaterialID);
                    cmd.Parameters.AddWithValue("@IdCustomer", CustomerID);

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt.Rows.Count > 0)
                        {
                            FormPartNumberCustomer.Text = dt.Rows[0]["PartNumber"].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a customer-specific price. Only the first matching row is used, and its value
        /// is shown as the database returns it, not reformatted. With no match FormPrice keeps the
        /// material's default price set by the caller.
        /// </summary>
        private void SearchCustomerPrice(string MaterialID, string CustomerID)
        {
            string constr = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(constr))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string strSQL = "SELECT * FROM MaterialsCustomersPrices WHERE IdMaterial=@IdMaterial AND IdCustomer=@IdCustomer";
                    cmd.CommandText = strSQL;
                    cmd.Connection = con;

                    cmd.Parameters.AddWithValue("@IdMaterial", MaterialID);
                    cmd.Parameters.AddWithValue("@IdCustomer", CustomerID);

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt.Rows.Count > 0)
                        {
                            FormPrice.Text = dt.Rows[0]["Price"].ToString();
                        }
                    }
                }
            }
        }

        protected void GVSelectMaterials_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging reuses the cached material view together with any active filter.
            GVSelectMaterials.PageIndex = e.NewPageIndex;
            GVSelectMaterials.DataSource = (DataView)Session["DVMaterials"];
            GVSelectMaterials.DataBind();
            ModalPopupExtenderSelectMaterials.Show();
        }

        //Materials Income------------------------------------------------------------
        private void BindGrid_MaterialsIncomeSelectedEmpty()
        {
            // Holds the single income record currently chosen. Its columns mirror the picker query
            // so a row can be copied over field by field. Handlers keep it at zero or one row by
            // removing the old row before adding a new one and after each Add.
            DataTable dt = new DataTable();
            dt.Columns.Add("Id");
            dt.Columns.Add("IdMaterial");
            dt.Columns.Add("PartNumber");
            dt.Columns.Add("Description");
            dt.Columns.Add("ImportDocType");
            dt.Columns.Add("Quantity");
            dt.Columns.Add("ConditionOfGoods");
            dt.Columns.Add("BrandUsed");
            dt.Columns.Add("SerialNumber");
            dt.Columns.Add("ImportNo");
            dt.Columns.Add("LocalNo");
            dt.Columns.Add("DateIncomming");
            dt.Columns.Add("IdSupplier");
            dt.Columns.Add("SupplierName");
            dt.Columns.Add("TaxId");
            dt.Columns.Add("ImportCarrier");
            dt.Columns.Add("LocalCarrier");
            dt.Columns.Add("AWBTrackingNo");
            dt.Columns.Add("BillLadingNo");
            dt.Columns.Add("CreationDate");
            dt.Columns.Add("ModifiedDate");
            Session["dtMaterialsIncomeSelected"] = dt;
            GVMaterialsIncomeSelected.DataSource = dt;
            GVMaterialsIncomeSelected.DataBind();
        }

        private void BindGrid_SaleItemsMaterialsIncomeEmpty()
        {
            // Builds the stock-detail companion to dtSaleItems and keeps it only in Session,
            // without binding it to a grid here. Besides the income fields it carries the per-line
            // quotation number, comments and commission values, which InsertSales reads by the
            // same row index as the visible line.
            DataTable dt = new DataTable();
            dt.Columns.Add("Id");
            dt.Columns.Add("IdMaterial");
            dt.Columns.Add("PartNumber");
            dt.Columns.Add("Description");
            dt.Columns.Add("ImportDocType");
            dt.Columns.Add("Quantity");
            dt.Columns.Add("ConditionOfGoods");
            dt.Columns.Add("BrandUsed");
            dt.Columns.Add("SerialNumber");
            dt.Columns.Add("ImportNo");
            dt.Columns.Add("LocalNo");
            dt.Columns.Add("DateIncomming");
            dt.Columns.Add("IdSupplier");
            dt.Columns.Add("SupplierName");
            dt.Columns.Add("TaxId");
            dt.Columns.Add("ImportCarrier");
            dt.Columns.Add("LocalCarrier");
            dt.Columns.Add("AWBTrackingNo");
            dt.Columns.Add("BillLadingNo");
            dt.Columns.Add("QuotationNo");
            dt.Columns.Add("AdditionalComments");
            dt.Columns.Add("AmountOfCommissionsToPay");
            dt.Columns.Add("SalesmanSalesCommission");
            Session["dtSaleItemsMaterialsIncome"] = dt;
        }

        private void BindGrid_SelectMaterialsIncome()
        {
            // Lists incoming-stock records for the material in FormIdMaterial, highest Id first,
            // with the supplier name and tax id joined in. The LEFT JOIN keeps records that have
            // no matching supplier and leaves those two columns empty. Both the view and the raw
            // table go to Session: the view for binding, the table for the row command to copy
            // from.
            string constr = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(constr))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string strSQL = "SELECT M.Id,M.IdMaterial,M.PartNumber,M.Description,M.ImportDocType,M.Quantity,M.ConditionOfGoods,M.BrandUsed,M.SerialNumber,M.ImportNo,M.LocalNo,M.DateIncomming,M.IdSupplier,S.SupplierName,S.TaxID,M.ImportCarrier,M.LocalCarrier,M.AWBTrackingNo,M.BillLadingNo,M.CreationDate,M.ModifiedDate FROM MaterialsIncome M LEFT JOIN Suppliers S ON M.IdSupplier = S.Id WHERE M.IdMaterial=@IdMaterial ORDER BY M.Id DESC";
                    cmd.CommandText = strSQL;
                    cmd.Connection = con;

                    cmd.Parameters.AddWithValue("@IdMaterial", FormIdMaterial.Text);

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        DataView dv = dt.DefaultView;
                        Session["DVMaterialsIncome"] = dv;
                        Session["DTMaterialsIncome"] = dt;
                        GVSelectMaterialsIncome.DataSource = dv;
                        GVSelectMaterialsIncome.DataBind();
                        lblCountMaterialIncomes.Text = dt.Rows.Count.ToString();
                    }
                }
            }
        }

        protected void GVSelectMaterialsIncome_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Selecting a record first drops any earlier choice, so the selected table keeps at
            // most one row. The command argument is used directly as a row number in the cached
            // table. Every value is copied with ToString, so a DBNull column becomes an empty
            // string.
            if (e.CommandName == "SelectMaterialIncome")
            {
                if (GVMaterialsIncomeSelected.Rows.Count > 0)
                {
                    RemoveMaterialsIncomeSelected();
                }

                int idRow = int.Parse(e.CommandArgument.ToString());
                Session["MaterialIncomeRowIndex"] = idRow;
                DataTable dt = (DataTable)Session["DTMaterialsIncome"];
                DataTable dtMaterialsIncomeSelected = (DataTable)Session["dtMaterialsIncomeSelected"];
                DataRow drMaterialsIncomeSelected = dtMaterialsIncomeSelected.NewRow();
                drMaterialsIncomeSelected["Id"] = dt.Rows[idRow]["Id"].ToString();
                drMaterialsIncomeSelected["IdMaterial"] = dt.Rows[idRow]["IdMaterial"].ToString();
                drMaterialsIncomeSelected["PartNumber"] = dt.Rows[idRow]["PartNumber"].ToString();
                drMaterialsIncomeSelected["Description"] = dt.Rows[idRow]["Description"].ToString();
                drMaterialsIncomeSelected["ImportDocType"] = dt.Rows[idRow]["ImportDocType"].ToString();
                drMaterialsIncomeSelected["Quantity"] = dt.Rows[idRow]["Quantity"].ToString();
                drMaterialsIncomeSelected["ConditionOfGoods"] = dt.Rows[idRow]["ConditionOfGoods"].ToString();
                drMaterialsIncomeSelected["BrandUsed"] = dt.Rows[idRow]["BrandUsed"].ToString();
                drMaterialsIncomeSelected["SerialNumber"] = dt.Rows[idRow]["SerialNumber"].ToString();
                drMaterialsIncomeSelected["ImportNo"] = dt.Rows[idRow]["ImportNo"].ToString();
                drMaterialsIncomeSelected["LocalNo"] = dt.Rows[idRow]["LocalNo"].ToString();
                drMaterialsIncomeSelected["DateIncomming"] = dt.Rows[idRow]["DateIncomming"].ToString();
                drMaterialsIncomeSelected["IdSupplier"] = dt.Rows[idRow]["IdSupplier"].ToString();
                drMaterialsIncomeSelected["SupplierName"] = dt.Rows[idRow]["SupplierName"].ToString();
                drMaterialsIncomeSelected["TaxId"] = dt.Rows[idRow]["TaxId"].ToString();
                drMaterialsIncomeSelected["ImportCarrier"] = dt.Rows[idRow]["ImportCarrier"].ToString();
                drMaterialsIncomeSelected["LocalCarrier"] = dt.Rows[idRow]["LocalCarrier"].ToString();
                drMaterialsIncomeSelected["AWBTrackingNo"] = dt.Rows[idRow]["AWBTrackingNo"].ToString();
                drMaterialsIncomeSelected["BillLadingNo"] = dt.Rows[idRow]["BillLadingNo"].ToString();
                drMaterialsIncomeSelected["CreationDate"] = dt.Rows[idRow]["CreationDate"].ToString();
                drMaterialsIncomeSelected["ModifiedDate"] = dt.Rows[idRow]["ModifiedDate"].ToString();
                dtMaterialsIncomeSelected.Rows.Add(drMaterialsIncomeSelected);
                Session["dtMaterialsIncomeSelected"] = dtMaterialsIncomeSelected;
                GVMaterialsIncomeSelected.DataSource = dtMaterialsIncomeSelected;
                GVMaterialsIncomeSelected.DataBind();

                // With a record chosen, the user can enter quantity and price and the Add button
                // becomes usable. The per-line extra fields are cleared for the new line.
                FormQuantity.Enabled = true;
                FormPrice.Enabled = true;
                FormQuotationNo.Text = "";
                FormAdditionalComments.Text = "";
                FormAmountOfCommissionsToPay.Text = "";
                FormSalesmanSalesCommission.Text = "";
                FormQuantity.Text = "";
                FormQuantity.Focus();
                btnAddMaterial.Enabled = true;
            }
        }

        /// <summary>
        /// Always removes row 0, relying on the table holding at most one row. On an empty table
        /// Rows[0] throws, which is why the selection handlers check the rendered grid's row count
        /// first. The grid is rebound so the removal shows on the page.
        /// </summary>
        protected void RemoveMaterialsIncomeSelected()
        {
            DataTable dtMaterialsIncomeSelected = (DataTable)Session["dtMaterialsIncomeSelected"];
            DataRow drMaterialsIncomeSelected = dtMaterialsIncomeSelected.Rows[0];
            dtMaterialsIncomeSelected.Rows.Remove(drMaterialsIncomeSelected);

            Session["dtMaterialsIncomeSelected"] = dtMaterialsIncomeSelected;
            GVMaterialsIncomeSelected.DataSource = dtMaterialsIncomeSelected;
            GVMaterialsIncomeSelected.DataBind();
        }

        protected void GVSelectMaterialsIncome_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Unlike the other pickers, paging here queries the database again for the current
            // material instead of reusing a cached view.
            GVSelectMaterialsIncome.PageIndex = e.NewPageIndex;
            BindGrid_SelectMaterialsIncome();
            ModalPopupExtenderSelectMaterialsIncomes.Show();
        }

        /// <summary>
        /// Adds one sale line. Quantity and price must each parse as a double under the current
        /// culture; otherwise an alert is registered and nothing is added. The method then reads
        /// row 0 of the selected income table, so a record must have been chosen first.
        /// </summary>
        protected void btnAddMaterial_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(FormQuantity.Text, out double quantity))
            {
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

            DataTable dtMaterialsIncomeSelected = (DataTable)Session["dtMaterialsIncomeSelected"];
            DataTable dtSaleItems = (DataTable)Session["dtSaleItems"];
            DataRow drSaleItems = dtSaleItems.NewRow();
            // Price and Subtotal are stored as formatted text. Quantity 3 and price 1250.5 give
            // Price "1,250.50" and Subtotal "3,751.50", and a price of 0.5 gives "0.50" because
            // the pattern's last digits are fixed. Quantity is kept exactly as typed.
            drSaleItems["IdMaterialIncome"] = dtMaterialsIncomeSelected.Rows[0]["Id"].ToString();
            drSaleItems["IdMaterial"] = dtMaterialsIncomeSelected.Rows[0]["IdMaterial"].ToString();
            drSaleItems["PartNumber"] = dtMaterialsIncomeSelected.Rows[0]["PartNumber"].ToString();
            drSaleItems["PartNumberCustomer"] = FormPartNumberCustomer.Text.Trim();
            drSaleItems["Description"] = dtMaterialsIncomeSelected.Rows[0]["Description"].ToString();
            drSaleItems["Quantity"] = FormQuantity.Text.Trim();
            drSaleItems["Price"] = string.Format("{0:#,###,##0.00}", price);
            drSaleItems["Subtotal"] = string.Format("{0:#,###,##0.00}", quantity * price);
            
            dtSaleItems.Rows.Add(drSaleItems);
            Session["dtSaleItems"] = dtSaleItems;
            ListSaleItems.DataSource = dtSaleItems;
            ListSaleItems.DataBind();

            // The matching stock-detail row is appended right after the visible line, so both
            // tables grow together and share the same index. InsertSales and the delete handler
            // depend on that pairing.
            DataTable dtSaleItemsMaterialsIncome = (DataTable)Session["dtSaleItemsMaterialsIncome"];
            DataRow drSaleItemsMaterialsIncome = dtSaleItemsMaterialsIncome.NewRow();
            drSaleItemsMaterialsIncome["Id"] = dtMaterialsIncomeSelected.Rows[0]["Id"].ToString();
            drSaleItemsMaterialsIncome["IdMaterial"] = dtMaterialsIncomeSelected.Rows[0]["IdMaterial"].ToString();
            drSaleItemsMaterialsIncome["PartNumber"] = dtMaterialsIncomeSelected.Rows[0]["PartNumber"].ToString();
            drSaleItemsMaterialsIncome["Description"] = dtMaterialsIncomeSelected.Rows[0]["Description"].ToString();
            drSaleItemsMaterialsIncome["ImportDocType"] = dtMaterialsIncomeSelected.Rows[0]["ImportDocType"].ToString();
            drSaleItemsMaterialsIncome["Quantity"] = dtMaterialsIncomeSelected.Rows[0]["Quantity"].ToString();
            drSaleItemsMaterialsIncome["ConditionOfGoods"] = dtMaterialsIncomeSelected.Rows[0]["ConditionOfGoods"].ToString();
            drSaleItemsMaterialsIncome["BrandUsed"] = dtMaterialsIncomeSelected.Rows[0]["BrandUsed"].ToString();
            drSaleItemsMaterialsIncome["SerialNumber"] = dtMaterialsIncomeSelected.Rows[0]["SerialNumber"].ToString();
            drSaleItemsMaterialsIncome["ImportNo"] = dtMaterialsIncomeSelected.Rows[0]["ImportNo"].ToString();
            drSaleItemsMaterialsIncome["LocalNo"] = dtMaterialsIncomeSelected.Rows[0]["LocalNo"].ToString();
            drSaleItemsMaterialsIncome["DateIncomming"] = dtMaterialsIncomeSelected.Rows[0]["DateIncomming"].ToString();
            drSaleItemsMaterialsIncome["IdSupplier"] = dtMaterialsIncomeSelected.Rows[0]["IdSupplier"].ToString();
            drSaleItemsMaterialsIncome["SupplierName"] = dtMaterialsIncomeSelected.Rows[0]["SupplierName"].ToString();
            drSaleItemsMaterialsIncome["TaxId"] = dtMaterialsIncomeSelected.Rows[0]["TaxId"].ToString();
            drSaleItemsMaterialsIncome["ImportCarrier"] = dtMaterialsIncomeSelected.Rows[0]["ImportCarrier"].ToString();
            drSaleItemsMaterialsIncome["LocalCarrier"] = dtMaterialsIncomeSelected.Rows[0]["LocalCarrier"].ToString();
            drSaleItemsMaterialsIncome["AWBTrackingNo"] = dtMaterialsIncomeSelected.Rows[0]["AWBTrackingNo"].ToString();
            drSaleItemsMaterialsIncome["BillLadingNo"] = dtMaterialsIncomeSelected.Rows[0]["BillLadingNo"].ToString();
            drSaleItemsMaterialsIncome["QuotationNo"] = FormQuotationNo.Text.Trim();
            drSaleItemsMaterialsIncome["AdditionalComments"] = FormAdditionalComments.Text.Trim();
            drSaleItemsMaterialsIncome["AmountOfCommissionsToPay"] = FormAmountOfCommissionsToPay.Text.Trim();
            drSaleItemsMaterialsIncome["SalesmanSalesCommission"] = FormSalesmanSalesCommission.Text.Trim();
            dtSaleItemsMaterialsIncome.Rows.Add(drSaleItemsMaterialsIncome);
            Session["dtSaleItemsMaterialsIncome"] = dtSaleItemsMaterialsIncome;

            // Clears the chosen record and the material fields, so the next line must start again
            // from material selection. The customer stays selected.
            RemoveMaterialsIncomeSelected();
            FormQuantity.Enabled = false;
            FormPrice.Enabled = false;
            FormQuotationNo.Text = "";
            FormAdditionalComments.Text = "";
            FormAmountOfCommissionsToPay.Text = "";
            FormSalesmanSalesCommission.Text = "";
            FormQuantity.Text = "";
            FormPrice.Text = "";
            btnAddMaterial.Enabled = false;
            FormIdMaterial.Text = "";
            FormPartNumber.Text = "";
            FormDescription.Text = "";
            FormPartNumberCustomer.Text = "";
            btnSelectMaterialIncome.Enabled = false;
            // Count and total read the rebound ListSaleItems, so they must run after the DataBind
            // above.
            CountSaleItems();
            TotalSaleItems();
        }

        /// <summary>
        /// Collapses or expands the nested stock-detail panel of the line whose index arrives in
        /// the command argument, by toggling the panel's inline display style. It then shows the
        /// plus button in place of the minus button.
        /// </summary>
        protected void imgMinus_Command(object sender, CommandEventArgs e)
        {
            int count = int.Parse(e.CommandArgument.ToString());
            ListViewDataItem item = ListSaleItems.Items[count];
            Panel panelGVSaleItemsMaterialsIncome = (Panel)item.FindControl("panelGVSaleItemsMaterialsIncome");
            if (panelGVSaleItemsMaterialsIncome.Style["display"].ToString() == "normal")
            {
                panelGVSaleItemsMaterialsIncome.Style["display"] = "none";
            }
            else
            {
                panelGVSaleItemsMaterialsIncome.Style["display"] = "normal";
            }

            ImageButton btnMinus = (ImageButton)item.FindControl("imgMinus");
            btnMinus.Visible = false;

            ImageButton btnPlus = (ImageButton)item.FindControl("imgPlus");
            btnPlus.Visible = true;
        }

        /// <summary>
        /// Toggles the same panel, swaps to the minus button, and binds the line's nested grid. The
        /// line's IdMaterialIncome comes from the ListView data keys and filters the stock-detail
        /// table's DefaultView. For example, an income id of 42 shows the rows whose Id is 42.
        /// </summary>
        protected void imgPlus_Command(object sender, CommandEventArgs e)
        {
            int count = int.Parse(e.CommandArgument.ToString());
            ListViewDataItem item = ListSaleItems.Items[count];
            Panel panelGVSaleItemsMaterialsIncome = (Panel)item.FindControl("panelGVSaleItemsMaterialsIncome");
            GridView GVSaleItemsMaterialsIncome = (GridView)item.FindControl("GVSaleItemsMaterialsIncome");
            if (panelGVSaleItemsMaterialsIncome.Style["display"].ToString() == "normal")
            {
                panelGVSaleItemsMaterialsIncome.Style["display"] = "none";
            }
            else
            {
                panelGVSaleItemsMaterialsIncome.Style["display"] = "normal";
            }

            ImageButton btnMinus = (ImageButton)item.FindControl("imgMinus");
            btnMinus.Visible = true;

            ImageButton btnPlus = (ImageButton)item.FindControl("imgPlus");
            btnPlus.Visible = false;

            string idMaterialIncome = this.ListSaleItems.DataKeys[count]["IdMaterialIncome"].ToString();

            DataTable dtSaleItemsMaterialsIncome = (DataTable)Session["dtSaleItemsMaterialsIncome"];
            DataView dv = dtSaleItemsMaterialsIncome.DefaultView;
            // The filter is set on the table's own DefaultView, and that table lives in Session,
            // so the filter stays on the view after this request.
            dv.RowFilter = "Id = " + idMaterialIncome;
            GVSaleItemsMaterialsIncome.DataSource = dv;
            GVSaleItemsMaterialsIncome.DataBind();

        }

        protected void btnDeleteSalesItem_Command(object sender, CommandEventArgs e)
        {
            int idRow = int.Parse(e.CommandArgument.ToString());

            DataTable dt = (DataTable)Session["dtSaleItems"];
            DataRow dr = dt.Rows[idRow];
            dt.Rows.Remove(dr);

            Session["dtSaleItems"] = dt;
            ListSaleItems.DataSource = dt;
            ListSaleItems.DataBind();

            CountSaleItems();
            TotalSaleItems();

            RemoveGVSaleItemsMaterialsIncome(idRow);
        }

        /// <summary>
        /// Removes by position rather than by Id, which is what keeps this table aligned with the
        /// line just removed from dtSaleItems.
        /// </summary>
        private void RemoveGVSaleItemsMaterialsIncome(int idRow)
        {
            DataTable dt = (DataTable)Session["dtSaleItemsMaterialsIncome"];
            DataRow dr = dt.Rows[idRow];
            dt.Rows.Remove(dr);

            Session["dtSaleItemsMaterialsIncome"] = dt;
        }

        /// <summary>
        /// Empties the sale lines from the last row back to the first, so each index used is still
        /// valid after the earlier removals; with three rows it removes indexes 2, 1 and 0. The
        /// stock-detail table is replaced by a new empty one instead of being emptied row by row.
        /// Count and total then read an empty list and show "0" and "0.00".
        /// </summary>
        protected void RemoveSaleItems()
        {
            DataTable dt = (DataTable)Session["dtSaleItems"];
            int tRows = dt.Rows.Count;
            for (int i = 0; i <= tRows - 1; i++)
            {
                DataRow dr = dt.Rows[(tRows - 1) - i];
                dt.Rows.Remove(dr);
            }

            Session["dtSaleItems"] = dt;
            ListSaleItems.DataSource = dt;
            ListSaleItems.DataBind();
            BindGrid_SaleItemsMaterialsIncomeEmpty();

            CountSaleItems();
            TotalSaleItems();
        }

        private void CountSaleItems()
        {
            // Counts the rendered list items one by one, so the result always equals
            // ListSaleItems.Items.Count. The format adds grouping, so 1200 shows as "1,200" and 0
            // as "0".
            int t_sales = 0;
            for (int t = 0; t <= this.ListSaleItems.Items.Count - 1; t++)
            {
                t_sales = t_sales + 1;
            }
            lblCountSaleItems.Text = t_sales.ToString("#,###,##0");
        }

        private void TotalSaleItems()
        {
            // Sums the Subtotal labels of the rendered items rather than the Session table, so it
            // must follow a DataBind. double.Parse uses the current culture and accepts its group
            // separators: "1,250.50" plus "100.00" gives 1350.5, shown as "1,350.50".
            double total = 0;
            for (int t = 0; t <= this.ListSaleItems.Items.Count - 1; t++)
            {
                ListViewDataItem item = ListSaleItems.Items[t];
                Label lblSubtotal = (Label)item.FindControl("ListlblSubtotal");
                total += double.Parse(lblSubtotal.Text);
            }

            lblTotalSaleItems.Text = total.ToString("#,###,##0.00");
        }

        //SAVE------------------------------------------------------------------
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The checks run in order and stop at the first failure: customer, then at least one
            // line, then net days credit. Nothing is written to the database until all three pass.
            if (FormCustomerName.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Customer missing!')", true);
                btnSelectCustomer.Focus();
                return;
            }

            if (ListSaleItems.Items.Count < 1)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('You need to Add Materials!')", true);
                btnSelectMaterial.Focus();
                return;
            }

            if (FormNetDaysCredit.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Net Days Credit missing!')", true);
                FormNetDaysCredit.Focus();
                return;
            }

            // This order is required. InsertSalesHeader stores the new header id in Session and
            // InsertSales reads it from there. RemoveInventory then decrements stock for the same
            // rendered lines.
            InsertSalesHeader();
            InsertSales(Session["IdSalesHeader"].ToString());
            RemoveInventory();

            // Registered as a startup script, so the alert runs once the page has loaded and then
            // navigates away. With an application path of "/" the target is "/Sales.aspx".
            string strScriptMessage = "alert('Sale Created Successfully!'); window.location='" +
            Request.ApplicationPath + "Sales.aspx'";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", strScriptMessage, true);
        }

        private void RemoveInventory()
        {
            // For each rendered line, subtracts its quantity from the material's Quantity in
            // Materials, matching on the line's IdMaterial data key. Commas are stripped first, so
            // "1,200" reaches SQL as "1200". Both sides are cast to int in SQL, so stock "10"
            // minus a sale of "3" becomes 7. Each line opens and closes its own connection.
            for (int t = 0; t <= this.ListSaleItems.Items.Count - 1; t++)
            {
                ListViewDataItem item = ListSaleItems.Items[t];
                Label lblQuantity = (Label)item.FindControl("ListlblQuantity");

                string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
                using SqlConnection conn = new SqlConnection(connectionString);
                conn.Open();

                SqlCommand cmd;
                string sqlStatement = "UPDATE Materials SET Quantity   =  Cast(Quantity AS int) - Cast(@Quantity AS int) WHERE Id = @IdMaterial";
                cmd = new SqlCommand(sqlStatement, conn);
                cmd.Parameters.AddWithValue("@Quantity", lblQuantity.Text.Replace(",", string.Empty));
                cmd.Parameters.AddWithValue("@IdMaterial", this.ListSaleItems.DataKeys[t]["IdMaterial"].ToString());
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
            }
        }

        private void InsertSalesHeader()
        {
            // Inserts one SalesHeader row and reads back SCOPE_IDENTITY, the identity produced by
            // that insert in the same batch. The value is stored in Session["IdSalesHeader"] for
            // InsertSales to use.
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();

            SqlCommand cmd;
            string sqlStatement = "INSERT INTO SalesHeader (PaymentStatus,IdCustomer,CustomerName,DateOfDelivery,NetDaysCredit,DaysPassed,RemainingDays,DatePaymentDue,TotalQuoted,Tax,TotalInvoiced,DateBilling,TaxIdInvoiced,InternalFolioNo,PaymentDate,MonthDeclarationPeriod,InvoicePaymentReceptionFolioID,CreationDate,ModifiedDate) VALUES (@PaymentStatus,@IdCustomer,@CustomerName,@DateOfDelivery,@NetDaysCredit,@DaysPassed,@RemainingDays,@DatePaymentDue,@TotalQuoted,@Tax,@TotalInvoiced,@DateBilling,@TaxIdInvoiced,@InternalFolioNo,@PaymentDate,@MonthDeclarationPeriod,@InvoicePaymentReceptionFolioID,@CreationDate,@ModifiedDate); SELECT SCOPE_IDENTITY()";
            cmd = new SqlCommand(sqlStatement, conn);
            // A new sale starts with payment status "RECEIVABLE". Customer, delivery date and
            // credit days come from the form text as entered.
            cmd.Parameters.AddWithValue("@PaymentStatus", "RECEIVABLE");
            cmd.Parameters.AddWithValue("@IdCustomer", FormIdCustomer.Text.Trim());
            cmd.Parameters.AddWithValue("@CustomerName", FormCustomerName.Text.Trim());
            cmd.Parameters.AddWithValue("@DateOfDelivery", FormDateOfDelivery.Text.Trim());
            cmd.Parameters.AddWithValue("@NetDaysCredit", FormNetDaysCredit.Text.Trim());

            // Tracking and invoicing fields that have no form input are written as the literal
            // "0". TotalQuoted is the displayed total text with group separators included, for
            // example "1,350.50".
            cmd.Parameters.AddWithValue("@DaysPassed", "0");
            cmd.Parameters.AddWithValue("@RemainingDays", "0");
            cmd.Parameters.AddWithValue("@DatePaymentDue", "0");
            cmd.Parameters.AddWithValue("@TotalQuoted", lblTotalSaleItems.Text.Trim());
            cmd.Parameters.AddWithValue("@Tax", "0");
            cmd.Parameters.AddWithValue("@TotalInvoiced", "0");

            cmd.Parameters.AddWithValue("@DateBilling", FormDateBilling.Text.Trim());
            cmd.Parameters.AddWithValue("@TaxIdInvoiced", FormTaxIdInvoiced.Text.Trim());
            cmd.Parameters.AddWithValue("@InternalFolioNo", "F007");
            // Payment date, declaration period and reception folio start as empty strings.
            // Creation and modified dates are both set to the server's current time.
            cmd.Parameters.AddWithValue("@PaymentDate", "");
            cmd.Parameters.AddWithValue("@MonthDeclarationPeriod", "");
            cmd.Parameters.AddWithValue("@InvoicePaymentReceptionFolioID", "");
            cmd.Parameters.AddWithValue("@CreationDate", DateTime.Now);
            cmd.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
            object idSalesHeader = cmd.ExecuteScalar();
            Session["IdSalesHeader"] = idSalesHeader;
            cmd.Dispose();
            conn.Close();
        }

        private void InsertSales(string IdSalesHeader)
        {
            // Writes one Sales row per rendered line. Item i of ListSaleItems supplies the
            // quantity, price and subtotal labels and the IdMaterial data key. Row i of the
            // stock-detail table supplies the import, supplier, commission and comment fields.
            // That pairing holds only because adds, deletes and clears keep both in the same
            // order.
            for (int i = 0; i <= this.ListSaleItems.Items.Count - 1; i++)
            {
                ListViewDataItem item = ListSaleItems.Items[i];
                Label lblQuantity = (Label)item.FindControl("ListlblQuantity");
                Label lblPrice = (Label)item.FindControl("ListlblPrice");
                Label lblSubtotal = (Label)item.FindControl("ListlblSubtotal");

                DataTable dtSaleItemsMaterialsIncome = (DataTable)Session["dtSaleItemsMaterialsIncome"];
                
                string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
                using SqlConnection conn = new SqlConnection(connectionString);
                conn.Open();

                SqlCommand cmd;
                string sqlStatement = "INSERT INTO Sales (IdSalesHeader,ImportNo,QuotationNo,IdMaterial,PartNumber,Quantity,IdPurchaseOrder,PurchaseOrder,Company,RequiredBy,UnitaryPrice,TotalQuoted,Tax,TotalInvoiced,ExpensesRecordedForAccounting,AmountOfCommissionsToPay,SalesmanSalesCommission,AdditionalComments,IdSupplier,SupplierName,TaxID,ConditionOfGoods,FractionTariff,ImportDocType,CommonDescription,BrandUsed,IdCustomsEntryDocument,CarrierImport,CarrierLocal,SerialNo,CreationDate,ModifiedDate) VALUES (@IdSalesHeader,@ImportNo,@QuotationNo,@IdMaterial,@PartNumber,@Quantity,@IdPurchaseOrder,@PurchaseOrder,@Company,@RequiredBy,@UnitaryPrice,@TotalQuoted,@Tax,@TotalInvoiced,@ExpensesRecordedForAccounting,@AmountOfCommissionsToPay,@SalesmanSalesCommission,@AdditionalComments,@IdSupplier,@SupplierName,@TaxID,@ConditionOfGoods,@FractionTariff,@ImportDocType,@CommonDescription,@BrandUsed,@IdCustomsEntryDocument,@CarrierImport,@CarrierLocal,@SerialNo,@CreationDate,@ModifiedDate);";
                cmd = new SqlCommand(sqlStatement, conn);
                cmd.Parameters.AddWithValue("@IdSalesHeader", IdSalesHeader);

                cmd.Parameters.AddWithValue("@ImportNo", dtSaleItemsMaterialsIncome.Rows[i]["ImportNo"].ToString());
                cmd.Parameters.AddWithValue("@QuotationNo", dtSaleItemsMaterialsIncome.Rows[i]["QuotationNo"].ToString());
                cmd.Parameters.AddWithValue("@IdMaterial", this.ListSaleItems.DataKeys[i]["IdMaterial"].ToString());
                cmd.Parameters.AddWithValue("@PartNumber", dtSaleItemsMaterialsIncome.Rows[i]["PartNumber"].ToString());
                cmd.Parameters.AddWithValue("@Quantity", lblQuantity.Text);
                cmd.Parameters.AddWithValue("@IdPurchaseOrder", "0");
                cmd.Parameters.AddWithValue("@PurchaseOrder", "0");
                cmd.Parameters.AddWithValue("@Company", "JALSAVIK");

                cmd.Parameters.AddWithValue("@RequiredBy", "");
                cmd.Parameters.AddWithValue("@UnitaryPrice", lblPrice.Text);
                cmd.Parameters.AddWithValue("@TotalQuoted", lblSubtotal.Text);
                // Tax is the subtotal times 0.16, and TotalInvoiced adds the tax back to the
                // subtotal: a subtotal of "1,250.50" gives 200.08 and 1450.58, within double
                // rounding. Both are sent as numbers, while UnitaryPrice and TotalQuoted go as the
                // formatted label text.
                cmd.Parameters.AddWithValue("@Tax", double.Parse(lblSubtotal.Text)*0.16);
                cmd.Parameters.AddWithValue("@TotalInvoiced", (double.Parse(lblSubtotal.Text)*0.16) + (double.Parse(lblSubtotal.Text)));

                cmd.Parameters.AddWithValue("@ExpensesRecordedForAccounting", "");
                cmd.Parameters.AddWithValue("@AmountOfCommissionsToPay", dtSaleItemsMaterialsIncome.Rows[i]["AmountOfCommissionsToPay"].ToString());
                cmd.Parameters.AddWithValue("@SalesmanSalesCommission", dtSaleItemsMaterialsIncome.Rows[i]["SalesmanSalesCommission"].ToString());
                cmd.Parameters.AddWithValue("@AdditionalComments", dtSaleItemsMaterialsIncome.Rows[i]["AdditionalComments"].ToString());
                cmd.Parameters.AddWithValue("@IdSupplier", dtSaleItemsMaterialsIncome.Rows[i]["IdSupplier"].ToString());
                cmd.Parameters.AddWithValue("@SupplierName", dtSaleItemsMaterialsIncome.Rows[i]["SupplierName"].ToString());
                cmd.Parameters.AddWithValue("@TaxID", dtSaleItemsMaterialsIncome.Rows[i]["TaxID"].ToString());

                cmd.Parameters.AddWithValue("@ConditionOfGoods", dtSaleItemsMaterialsIncome.Rows[i]["ConditionOfGoods"].ToString());
                cmd.Parameters.AddWithValue("@FractionTariff", "");
                cmd.Parameters.AddWithValue("@ImportDocType", dtSaleItemsMaterialsIncome.Rows[i]["ImportDocType"].ToString());
                cmd.Parameters.AddWithValue("@CommonDescription", "");
                cmd.Parameters.AddWithValue("@BrandUsed", dtSaleItemsMaterialsIncome.Rows[i]["BrandUsed"].ToString());
                cmd.Parameters.AddWithValue("@IdCustomsEntryDocument", "0");
                // Column names differ between the two sides here. ImportCarrier, LocalCarrier and
                // SerialNumber from the stock-detail table fill CarrierImport, CarrierLocal and
                // SerialNo.
                cmd.Parameters.AddWithValue("@CarrierImport", dtSaleItemsMaterialsIncome.Rows[i]["ImportCarrier"].ToString());
                cmd.Parameters.AddWithValue("@CarrierLocal", dtSaleItemsMaterialsIncome.Rows[i]["LocalCarrier"].ToString());
                cmd.Parameters.AddWithValue("@SerialNo", dtSaleItemsMaterialsIncome.Rows[i]["SerialNumber"].ToString());

                cmd.Parameters.AddWithValue("@CreationDate", DateTime.Now);
                cmd.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the sale list at the site root without saving anything built on this
            // page.
            Response.Redirect("/Sales.aspx");
        }
    }
}
