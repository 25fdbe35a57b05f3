/*
 * Lists all suppliers in a paged grid with a name search, and sends the user to the new-supplier
 * or edit page. BindGrid_Suppliers loads the table and stores its DataView in
 * Session["DVSuppliers"]. Search, paging and the count label then work on that stored view without
 * querying again. A row's edit command puts that row's first-cell text in Session["SupplierID"]
 * before redirecting.
 */
using System;
using System.Data;

namespace PELROLIN
{
    public class Suppliers : System.Web.UI.Page
    {
        protected System.Web.UI.ScriptManagerProxy ScriptManagerProxy1;
        protected System.Web.UI.UpdateProgress UpdateProgress1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.Button btnNewSupplier;
        protected System.Web.UI.WebControls.TextBox txtSearchSupplier;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnClearSearch;
        protected System.Web.UI.WebControls.GridView GVSuppliers;
        protected System.Web.UI.WebControls.Label lblCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks keep the grid as shown, so a command reads the row the user clicked.
            if (!IsPostBack)
            {
                BindGrid_Suppliers();
            }
        }

        /// <summary>
        /// Reloads every supplier ordered by Id, replaces the session view and sets the count to
        /// the full row count; a new view is built, so any earlier search filter is dropped.
        /// </summary>
        private void BindGrid_Suppliers()
        {
            string StrCon = System.Configuration.ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(StrCon))
            {
                using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand())
                {
                    string StrSql = "SELECT * FROM Suppliers Order By Id";

                    cmd.CommandText = StrSql;
                    cmd.Connection = con;
                    using (System.Data.SqlClient.SqlDataAdapter adp = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        adp.Fill(dt);
                        DataView sessiondv = dt.DefaultView;
                        Session["DVSuppliers"] = sessiondv;
                        GVSuppliers.DataSource = sessiondv;
                        GVSuppliers.DataBind();
                        lblCount.Text = dt.Rows.Count.ToString();
                    }
                }
            }
        }

        protected void btnNewSupplier_Click(object sender, EventArgs e)
        {
            Response.Redirect("/SuppliersNew.aspx");
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearchSupplier.Text.Trim() != "")
            {
                DataView dv = (DataView)Session["DVSuppliers"];
                // Filters the stored view in memory. The untrimmed text goes through
                // MaterialsIncome.EscapeLikeValue before it is placed between the wildcards, e.g.
                // typing Acme gives SupplierName like '%Acme%'. The filter is set on the view held
                // in Session, which paging also binds from.
                dv.RowFilter = "SupplierName like '%" + MaterialsIncome.EscapeLikeValue(txtSearchSupplier.Text) + "%'";
                GVSuppliers.DataSource = dv;
                GVSuppliers.DataBind();
                // The count shows only the matching rows, not the table total.
                lblCount.Text = dv.Count.ToString();
                txtSearchSupplier.Focus();
            }
            else
            {
                // Blank search text reloads the full list from the database.
                BindGrid_Suppliers();
                txtSearchSupplier.Focus();
            }
        }

        protected void btnClearSearch_Click(object sender, EventArgs e)
        {
            txtSearchSupplier.Text = "";
            BindGrid_Suppliers();
            txtSearchSupplier.Focus();
        }

        protected void GVSuppliers_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditSupplier")
            {
                // CommandArgument is used as an index into the grid's current rows, and the first
                // cell's text is taken as the supplier id.
                string IdSupplier = ((System.Web.UI.WebControls.GridView)sender).Rows[Convert.ToInt16(e.CommandArgument)].Cells[0].Text;

                Session["SupplierID"] = IdSupplier;

                Response.Redirect("/SuppliersEdit.aspx");
            }
        }

        protected void GVSuppliers_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            // Rebinds from the session view, so changing pages keeps any active search filter and
            // does not query the database.
            GVSuppliers.PageIndex = e.NewPageIndex;
            GVSuppliers.DataSource = (DataView)Session["DVSuppliers"];
            GVSuppliers.DataBind();
        }
    }

}
