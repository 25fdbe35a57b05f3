/*
 * Lists all customers in a grid, narrows them by a name search, pages through them, and opens one
 * for editing or goes to the create page. BindGrid_Customers loads the whole table and keeps its
 * DataView in Session["DVCustomers"]. Search and paging rebind from that same view, so a RowFilter
 * set by a search stays in force while paging until a reload replaces the view. Editing passes the
 * chosen id to the next page through Session["CustomerID"].
 */
using System;
using System.Data;

namespace PELROLIN
{
    public class Customers : System.Web.UI.Page
    {
        protected System.Web.UI.ScriptManagerProxy ScriptManagerProxy1;
        protected System.Web.UI.UpdateProgress UpdateProgress1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.Button btnNewCustomer;
        protected System.Web.UI.WebControls.TextBox txtSearchCustomer;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnClearSearch;
        protected System.Web.UI.WebControls.GridView GVCustomers;
        protected System.Web.UI.WebControls.Label lblCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks keep the grid as shown, so a command reads the row the user clicked.
            if (!IsPostBack)
            {
                BindGrid_Customers();
            }
        }

        /// <summary>
        /// Reads every row ordered by Id, so the first page always starts at the lowest Id, and the
        /// count label shows all rows, not only the rows on the current page.
        /// </summary>
        private void BindGrid_Customers()
        {
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(StrCon))
            {
                using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand())
                {
                    string StrSql = "SELECT * FROM Customers Order By Id";

                    cmd.CommandText = StrSql;
                    cmd.Connection = con;
                    using (System.Data.SqlClient.SqlDataAdapter adp = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        adp.Fill(dt);
                        DataView sessiondv = dt.DefaultView;
                        // The view is kept in session so later postbacks can filter and page it
                        // without querying again.
                        Session["DVCustomers"] = sessiondv;
                        GVCustomers.DataSource = sessiondv;
                        GVCustomers.DataBind();
                        lblCount.Text = dt.Rows.Count.ToString();
                    }
                }
            }
        }

        protected void btnNewCustomer_Click(object sender, EventArgs e)
        {
            Response.Redirect("/CustomersNew.aspx");
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only text reloads the whole table, which also drops any earlier
            // filter.
            if (txtSearchCustomer.Text.Trim() != "")
            {
                DataView dv = (DataView)Session["DVCustomers"];
                // Filters the stored view in place, so the filter lasts through later paging. The
                // typed text passes through MaterialsIncome.EscapeLikeValue before going between
                // the wildcards; for example, Acme gives CustomerName like '%Acme%'.
                dv.RowFilter = "CustomerName like '%" + MaterialsIncome.EscapeLikeValue(txtSearchCustomer.Text) + "%'";
                GVCustomers.DataSource = dv;
                GVCustomers.DataBind();
                // Counts the rows that pass the filter across all pages, not just the rows shown
                // on one page.
                lblCount.Text = dv.Count.ToString();
                txtSearchCustomer.Focus();
            }
            else
            {
                BindGrid_Customers();
                txtSearchCustomer.Focus();
            }
        }

        protected void btnClearSearch_Click(object sender, EventArgs e)
        {
            txtSearchCustomer.Text = "";
            BindGrid_Customers();
            txtSearchCustomer.Focus();
        }

        protected void GVCustomers_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditCustomer")
            {
                // The command argument is read as an index into the rows of the grid's current
                // page, and the first cell of that row is taken as the customer id.
                string IdCustomer = ((System.Web.UI.WebControls.GridView)sender).Rows[Convert.ToInt16(e.CommandArgument)].Cells[0].Text;

                Session["CustomerID"] = IdCustomer;

                Response.Redirect("/CustomersEdit.aspx");
            }
        }

        protected void GVCustomers_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            GVCustomers.PageIndex = e.NewPageIndex;
            // Rebinding from the session view keeps any search filter while the page changes.
            GVCustomers.DataSource = (DataView)Session["DVCustomers"];
            GVCustomers.DataBind();
        }
    }

}
