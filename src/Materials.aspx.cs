/*
 * Lists all materials in a paged grid, with labels for the row count and total quantity, a
 * part-number search, and buttons that lead to the new and edit pages. BindGrid_Materials loads
 * every row and keeps the resulting DataView in session under "DVMaterials". Search sets a
 * RowFilter on that same stored view, and paging rebinds from it. A filter therefore lasts across
 * pages until something reloads from the database. The edit command passes the chosen row's id to
 * the edit page through Session["MaterialID"].
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PELROLIN
{
    public partial class Materials : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks keep the grid as shown, so a command reads the row the user clicked.
            if (!IsPostBack)
            {
                BindGrid_Materials();
            }
        }
        private void BindGrid_Materials()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection cnn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                string sql = "SELECT M.Id,M.PartNumber,M.Description,M.Quantity,M.CreationDate,M.ModifiedDate FROM Materials M ORDER BY M.Id";
                cmd.CommandText = sql;
                cmd.Connection = cnn;
                using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                {
                    DataTable dt = new DataTable();

                    // Fill opens and closes the connection itself, which is why there is no
                    // explicit Open.
                    sda.Fill(dt);

                    DataView DV = dt.DefaultView;

                    // Each load stores a fresh view with no RowFilter, so rebinding from the
                    // database also clears any earlier search.
                    Session["DVMaterials"] = DV;

                    GVMaterials.DataSource = DV;
                    GVMaterials.DataBind();

                    lblCount.Text = dt.Rows.Count.ToString();

                    int sumQuantity = 0;

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Quantity is parsed from its text form, so every row must hold a whole
                        // number; rows of 3, 5 and 12 give a total of 20.
                        sumQuantity += int.Parse(dt.Rows[i]["Quantity"].ToString());
                    }

                    // N0 adds group separators and drops decimals, so 12345 shows as 12,345 under
                    // an English culture.
                    lblQuantity.Text = sumQuantity.ToString("N0");

                }
            }
        }

        protected void btnNewMaterials_Click(object sender, EventArgs e)
        {
            Response.Redirect("/MaterialsNew.aspx");
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearchMaterials.Text.Trim() != "")
            {
                //Search Data
                DataView dv = (DataView)Session["DVMaterials"];
                // The filter is set on the session view itself, not on a copy, so later paging
                // sees it too.
                dv.RowFilter = "PartNumber like '%" + MaterialsIncome.EscapeLikeValue(txtSearchMaterials.Text) + "%'";
                GVMaterials.DataSource = dv;
                GVMaterials.DataBind();

                // dv.Count counts only the rows that pass the filter, so the count and the sum
                // describe the search result.
                lblCount.Text = dv.Count.ToString();

                int sumQuantity = 0;

                for (int i = 0; i < dv.Count; i++)
                {
                    sumQuantity += int.Parse(dv[i]["Quantity"].ToString());
                }

                lblQuantity.Text = sumQuantity.ToString("N0");


                txtSearchMaterials.Focus();
            }
            else
            {
                // A blank search reloads from the database, which replaces the filtered view with
                // an unfiltered one.
                BindGrid_Materials();
                txtSearchMaterials.Focus();
            }
        }

        protected void btnClearSearch_Click(object sender, EventArgs e)
        {
            txtSearchMaterials.Text = "";
            BindGrid_Materials();
            txtSearchMaterials.Focus();
        }

        protected void GVMaterials_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "EditMaterials":
                    // The command argument is the row's index within the current grid page, so
                    // Rows reads the visible row, and its first cell holds Id.
                    string Id = GVMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;
                    Session["MaterialID"] = Id;
                    Response.Redirect("/MaterialsEdit.aspx");
                    break;
            }
        }

        protected void GVMaterials_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The page index must be set before DataBind so that the bind renders the requested
            // page.
            GVMaterials.PageIndex = e.NewPageIndex;
            // The view in session keeps the search's filter, so paging stays within the matches.
            GVMaterials.DataSource = (DataView)Session["DVMaterials"];
            GVMaterials.DataBind();
        }
    }
}
