/*
 * Records one incoming receipt of a material. The user picks a material and a supplier from popup
 * grids, lists request numbers and uploads customs entry documents. Page_Load creates a GUID for
 * the visit, and that GUID names a temporary upload folder. The request list is a DataTable kept
 * in session, and the material and supplier lists are DataViews in session that searching and
 * paging share. Saving runs in a fixed order: insert the income row and keep its new id in
 * session, insert the request rows against that id, move the uploaded files into a folder named by
 * the id, and add the quantity to the material's stock.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using System.IO;
using System.Linq;
using System.Globalization;

namespace PELROLIN
{
    public partial class MaterialsIncomeNew : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The GUID is made only on first load, so all postbacks in one visit share one
                // temp folder, and each new visit starts a fresh one.
                Session["NewCustomsEntryDocumentGuid"] = Guid.NewGuid();
                // This puts the request table in session before any add or delete handler casts
                // it.
                BindGrid_RequestsEmpty();

                BindGrid_Suppliers();
                BindGrid_Materials();
                // The date is prefilled in year-month-day form and is sent as @DateIncomming
                // unless the user edits it.
                FormDateIncomming.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }
        private void BindGrid_RequestsEmpty()
        {
            DataTable dt = new DataTable();
            // The single column is what the grid shows in its first cell, which InsertRequests
            // later reads back.
            dt.Columns.Add("RequestNumber");

            Session["dtRequests"] = dt;
            GVMaterialsRequests.DataSource = dt;
            GVMaterialsRequests.DataBind();

        }
        private void BindGrid_Materials()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection cnn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                // The select command reads Id, PartNumber and Description from fixed cell
                // positions, so the grid's column order must match this result.
                string sql = "SELECT * FROM Materials Order By Id";
                cmd.CommandText = sql;
                cmd.Connection = cnn;
                using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                {
                    DataTable dt = new DataTable();

                    sda.Fill(dt);

                    DataView DV = dt.DefaultView;

                    // The Materials page uses the same session key, so whichever page binds last
                    // owns the stored view.
                    Session["DVMaterials"] = DV;

                    GVMaterials.DataSource = DV;
                    GVMaterials.DataBind();
                    // The material count goes to lblCountMaterials, while lblCount is reserved for
                    // suppliers.
                    lblCountMaterials.Text = dt.Rows.Count.ToString();

                }
            }
        }
        private void BindGrid_Suppliers()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection cnn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                string sql = "SELECT * FROM Suppliers Order By Id";
                cmd.CommandText = sql;
                cmd.Connection = cnn;
                using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                {
                    DataTable dt = new DataTable();

                    sda.Fill(dt);

                    DataView DV = dt.DefaultView;

                    // The supplier popup's search and paging both reuse this stored view.
                    Session["DVSuppliers"] = DV;

                    GVSuppliers.DataSource = DV;
                    GVSuppliers.DataBind();
                    lblCount.Text = dt.Rows.Count.ToString();

                }
            }
        }


        protected void btnSaveRequest_Click(object sender, EventArgs e)
        {
            // This needs the table Page_Load stored; each click appends one row, and empty or
            // repeated request numbers are added as typed.
            DataTable dt = (DataTable)Session["dtRequests"];

            DataRow dr = dt.NewRow();
            dr["RequestNumber"] = FormRequestNumber.Text;

            dt.Rows.Add(dr);
            Session["dtRequests"] = dt;
            GVMaterialsRequests.DataSource = dt;
            GVMaterialsRequests.DataBind();

        }

        protected void btnCancelButton_Click(object sender, EventArgs e)
        {

        }

        protected void GVMaterialsRequests_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "DeleteRequest":
                    DataTable dt = (DataTable)Session["dtRequests"];
                    // The command argument is used directly as a position in the session table, so
                    // it must be the grid row's index over the same ordered rows.
                    dt.Rows.RemoveAt(Convert.ToInt16(e.CommandArgument));
                    Session["dtRequests"] = dt;
                    GVMaterialsRequests.DataSource = dt;
                    GVMaterialsRequests.DataBind();
                    break;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Only part number and description are checked; every other field is saved as typed.
            if (FormPartNumber.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Part Number missing!')", true);
                FormPartNumber.Focus();
                return;
            }
            if (FormDescription.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Description missing!')", true);
                FormDescription.Focus();
                return;
            }
            // This must run first, because it stores Session["IdMaterialIncome"], which the next
            // two steps read.
            InsertMaterialIncome();
            InsertRequests(Session["IdMaterialIncome"].ToString());
            // Only files listed in the grid are moved, and the grid fills only through the refresh
            // or delete handlers, so an upload never shown there stays in the temp folder.
            if (GVFilesCustomsEntryDocument.Rows.Count > 0) { CopyCustomsEntryDocuments(Session["IdMaterialIncome"].ToString()); }
            // Stock is raised for the material picked in the popup, using the same quantity text
            // the income row received.
            AddInventory(FormIdMaterial.Text.Trim());
            Response.Redirect("/MaterialsIncome.aspx");
        }
        private void AddInventory(string IdMaterial)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection cnn = new SqlConnection(connectionString);
            cnn.Open();

            SqlCommand cmd;

            // Both sides are cast to int in SQL, so with a stored value of 120 and a typed
            // "1,500", the comma is stripped to 1500 and the new quantity is 1620.
            string SQL = "UPDATE Materials SET Quantity   =  Cast(Quantity AS int) + Cast(@Quantity AS int) WHERE Id = @Id";
            cmd = new SqlCommand(SQL, cnn);
            cmd.Parameters.AddWithValue("@Quantity", FormQuantity.Text.Trim().Replace(",", string.Empty));
            cmd.Parameters.AddWithValue("@Id", IdMaterial);

            cmd.ExecuteNonQuery();
            cmd.Dispose();
            cnn.Close();
        }
        private void CopyCustomsEntryDocuments(string IdMaterialIncome)
        {
            for (int i = 0; i <= GVFilesCustomsEntryDocument.Rows.Count - 1; i++)
            {
                // The link is found through the first cell's second control, so this depends on
                // the file grid's template layout.
                LinkButton LnkBtn = (LinkButton)GVFilesCustomsEntryDocument.Rows[i].Cells[0].Controls[1].FindControl("lbCustomsEntryDocument");
                string filename = LnkBtn.Text;

                // The source is this visit's temp folder, and the file keeps the same name at its
                // destination.
                var filePathOrigin = Server.MapPath("MATERIALS_INCOME_FILES/TEMP/" + Session["NewCustomsEntryDocumentGuid"]?.ToString() + "/" + filename);

                var folderPath = Server.MapPath("MATERIALS_INCOME_FILES/" + IdMaterialIncome + "/");
                var filePath = Server.MapPath("MATERIALS_INCOME_FILES/" + IdMaterialIncome + "/" + filename);

                // The destination folder is created when the first file arrives.
                if (!System.IO.Directory.Exists(folderPath))
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                }

                // File.Move throws an IOException if a file of that name already exists in the
                // destination folder.
                System.IO.File.Move(filePathOrigin, filePath);
            }
        }
        private void InsertMaterialIncome()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection cnn = new SqlConnection(connectionString);
            cnn.Open();

            SqlCommand cmd;

            // SCOPE_IDENTITY returns the identity created by this insert, and ExecuteScalar hands
            // it back as the command's single result.
            string SQL = "INSERT INTO MaterialsIncome (IdMaterial,PartNumber,Description,ImportDocType,Quantity,ConditionOfGoods,BrandUsed,SerialNumber,ImportNo,LocalNo,DateIncomming,IdSupplier,ImportCarrier,LocalCarrier,AWBTrackingNo,BillLadingNo,RackLocation,CreationDate,ModifiedDate) VALUES (@IdMaterial,@PartNumber,@Description,@ImportDocType,@Quantity,@ConditionOfGoods,@BrandUsed,@SerialNumber,@ImportNo,@LocalNo,@DateIncomming,@IdSupplier,@ImportCarrier,@LocalCarrier,@AWBTrackingNo,@BillLadingNo,@RackLocation,@CreationDate,@ModifiedDate); SELECT SCOPE_IDENTITY()";
            cmd = new SqlCommand(SQL, cnn);
            // Every value is sent as trimmed text, and SQL Server converts it to the column's
            // type; text that cannot be converted makes the insert throw.
            cmd.Parameters.AddWithValue("@IdMaterial", FormIdMaterial.Text.Trim());
            cmd.Parameters.AddWithValue("@PartNumber", FormPartNumber.Text.Trim());
            cmd.Parameters.AddWithValue("@Description", FormDescription.Text.Trim());
            cmd.Parameters.AddWithValue("@ImportDocType", FormImportDocType.Text.Trim());
            // Group separators are stripped here exactly as in AddInventory, so the income row and
            // the stock increase use the same number.
            cmd.Parameters.AddWithValue("@Quantity", FormQuantity.Text.Trim().Replace(",", string.Empty));
            cmd.Parameters.AddWithValue("@ConditionOfGoods", FormConditionOfGoods.Text.Trim());
            cmd.Parameters.AddWithValue("@BrandUsed", FormBrandUsed.Text.Trim());
            cmd.Parameters.AddWithValue("@SerialNumber", FormSerialNumber.Text.Trim());
            cmd.Parameters.AddWithValue("@ImportNo", FormImportNo.Text.Trim());
            cmd.Parameters.AddWithValue("@LocalNo", FormLocalNo.Text.Trim());
            cmd.Parameters.AddWithValue("@DateIncomming", FormDateIncomming.Text.Trim());
            cmd.Parameters.AddWithValue("@IdSupplier", FormIdSupplier.Text.Trim());
            cmd.Parameters.AddWithValue("@ImportCarrier", FormImportCarrier.Text.Trim());
            cmd.Parameters.AddWithValue("@LocalCarrier", FormLocalCarrier.Text.Trim());
            cmd.Parameters.AddWithValue("@AWBTrackingNo", FormAWBTrackingNo.Text.Trim());
            cmd.Parameters.AddWithValue("@BillLadingNo", FormBillLadingNo.Text.Trim());
            cmd.Parameters.AddWithValue("@RackLocation", FormRackLocation.Text.Trim());
            cmd.Parameters.AddWithValue("@CreationDate", DateTime.Now);
            cmd.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
            var lastID = cmd.ExecuteScalar();
            // The save handler reads the new id from session and passes it on as a string.
            Session["IdMaterialIncome"] = lastID;
            cmd.Dispose();
            cnn.Close();
        }
        private void InsertRequests(string IdMaterialIncome)
        {
            // Request numbers are read from the grid's cells, not from the session table; each row
            // opens its own connection, and with no rows nothing is inserted.
            for (int i = 0; i <= GVMaterialsRequests.Rows.Count - 1; i++)
            {
                string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
                using SqlConnection cnn = new SqlConnection(connectionString);
                cnn.Open();

                SqlCommand cmd;

                string SQL = "INSERT INTO MaterialsIncomeRequests (RequestNumber,IdMaterial) VALUES (@RequestNumber,@IdMaterial);";
                cmd = new SqlCommand(SQL, cnn);
                cmd.Parameters.AddWithValue("@RequestNumber", GVMaterialsRequests.Rows[i].Cells[0].Text);
                // The IdMaterial column receives the new MaterialsIncome id passed in, not the
                // material chosen in the form.
                cmd.Parameters.AddWithValue("@IdMaterial", IdMaterialIncome);

                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cnn.Close();
            }
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("/MaterialsIncome.aspx");
        }

        protected void btnCancelSelectSupplier_Click(object sender, EventArgs e)
        {

        }

        protected void GVSuppliers_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GVSuppliers.PageIndex = e.NewPageIndex;
            GVSuppliers.DataSource = (DataView)Session["DVSuppliers"];
            GVSuppliers.DataBind();
            // Calling Show keeps the supplier popup open after the postback that paging causes.
            ModalPopupExtenderSuppliers.Show();
        }

        protected void GVSuppliers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "SelectSupplier":
                    // The command argument is the row's index in the current page; cell 0 holds
                    // the id, cell 1 the name link and cell 3 the tax id.
                    string Id = GVSuppliers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;
                    LinkButton lnkSelect = (LinkButton)GVSuppliers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0];
                    string SupplierName = lnkSelect.Text;
                    string TaxID = GVSuppliers.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[3].Text;

                    FormIdSupplier.Text = Id;
                    FormSupplierName.Text = SupplierName;
                    FormTaxID.Text = TaxID;
                    txtSearchSupplier.Text = "";
                    // Resetting to page one and rebinding from the database clears the search, so
                    // the next opening shows the full list.
                    GVSuppliers.PageIndex = 0;
                    BindGrid_Suppliers();
                    ModalPopupExtenderSuppliers.Hide();
                    break;
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearchSupplier.Text.Trim() != "")
            {
                //Search Data
                DataView dv = (DataView)Session["DVSuppliers"];
                // The filter is set on the stored view, so paging inside the popup stays within
                // the matching suppliers.
                dv.RowFilter = "SupplierName like '%" + MaterialsIncome.EscapeLikeValue(txtSearchSupplier.Text) + "%'";
                GVSuppliers.DataSource = dv;
                GVSuppliers.DataBind();

                lblCount.Text = dv.Count.ToString();

                txtSearchSupplier.Focus();
            }
            else
            {
                BindGrid_Suppliers();
                txtSearchSupplier.Focus();
            }
            // The popup is re-shown in both branches so the search result stays visible.
            ModalPopupExtenderSuppliers.Show();
        }

        protected void btnClearSearch_Click(object sender, EventArgs e)
        {
            txtSearchSupplier.Text = "";
            BindGrid_Suppliers();
            ModalPopupExtenderSuppliers.Show();
        }


        protected void btnSearchMaterial_Click(object sender, EventArgs e)
        {
            if (txtSearchMaterial.Text.Trim() != "")
            {
                //Search Data
                DataView dv = (DataView)Session["DVMaterials"];
                // As with suppliers, the stored materials view keeps this filter for later paging.
                dv.RowFilter = "PartNumber like '%" + MaterialsIncome.EscapeLikeValue(txtSearchMaterial.Text) + "%'";
                GVMaterials.DataSource = dv;
                GVMaterials.DataBind();

                lblCountMaterials.Text = dv.Count.ToString();

                txtSearchMaterial.Focus();
            }
            else
            {
                BindGrid_Materials();
                txtSearchMaterial.Focus();
            }
            ModalPopupExtenderMaterials.Show();
        }

        protected void btnClearSearchMaterial_Click(object sender, EventArgs e)
        {
            txtSearchMaterial.Text = "";
            BindGrid_Materials();
            ModalPopupExtenderMaterials.Show();
        }

        protected void GVMaterials_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "SelectMaterial":
                    string Id = GVMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;
                    // The part number comes from the link control in cell 1, and the description
                    // from the text of cell 2.
                    LinkButton lnkSelect = (LinkButton)GVMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[1].Controls[0];
                    string PartNumber = lnkSelect.Text;
                    string Description = GVMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[2].Text;

                    FormIdMaterial.Text = Id;
                    FormPartNumber.Text = PartNumber;
                    FormDescription.Text = Description;
                    txtSearchMaterial.Text = "";
                    GVMaterials.PageIndex = 0;
                    // This rebind drops the search and returns to page one for the next time the
                    // popup opens.
                    BindGrid_Materials();
                    ModalPopupExtenderMaterials.Hide();
                    break;
            }
        }

        protected void GVMaterials_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GVMaterials.PageIndex = e.NewPageIndex;
            GVMaterials.DataSource = (DataView)Session["DVMaterials"];
            GVMaterials.DataBind();
            ModalPopupExtenderMaterials.Show();
        }

        protected void btnCancelSelectMaterial_Click(object sender, EventArgs e)
        {

        }

        protected void AsyncFileUploadCustomsEntryDocument_UploadedComplete(object sender, AsyncFileUploadEventArgs e)
        {
            // A name that Uploads.Allowed rejects ends the handler, and nothing is saved.
            if (!Uploads.Allowed(e.FileName)) return;
            // If the session has no GUID, the null-conditional gives null and the path becomes the
            // TEMP folder itself.
            var folderPath = Server.MapPath("MATERIALS_INCOME_FILES/TEMP/" + Session["NewCustomsEntryDocumentGuid"]?.ToString() + "/");

            if (!System.IO.Directory.Exists(folderPath))
            {
                System.IO.Directory.CreateDirectory(folderPath);
            }

            // Path.GetFileName keeps only the final name segment of what the browser sent, so the
            // file lands directly in this folder.
            AsyncFileUploadCustomsEntryDocument.SaveAs(folderPath + Path.GetFileName(e.FileName));

        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // The upload handler only writes the file; the file list shows it after this rebuild.
            BindGrid_CustomsEntryDocument();
        }

        private void BindGrid_CustomsEntryDocument()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("file", typeof(string));
            try
            {
                // Before the first upload the folder does not exist, and GetFiles throws; the
                // catch below then reports it.
                var files = System.IO.Directory.GetFiles(Server.MapPath("/MATERIALS_INCOME_FILES/TEMP/" + Session["NewCustomsEntryDocumentGuid"]?.ToString()), "*");
                foreach (var file in files)
                {
                    dt.Rows.Add(Path.GetFileName(file));
                }
                GVFilesCustomsEntryDocument.DataSource = dt;
                GVFilesCustomsEntryDocument.DataBind();
            }
            catch (Exception ex)
            {
                // Any failure is shown as a browser alert, and the grid keeps the rows it already
                // had.
                Response.Write("<script>alert('" + ex.Message + "')</script>");
            }
        }

        protected void GVFilesCustomsEntryDocument_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "OpenCustomsEntryDocument")
            {
                // The file name is encoded for a JavaScript string before it goes into the
                // window.open call, which opens the temp copy in a new tab.
                string clientScript = "window.open('/MATERIALS_INCOME_FILES/TEMP/" + Session["NewCustomsEntryDocumentGuid"]?.ToString() + "/" + HttpUtility.JavaScriptStringEncode(e.CommandArgument?.ToString()) + "', '_blank');";
                // The script is registered against the update panel so it runs after the partial
                // postback.
                ScriptManager.RegisterClientScriptBlock(UpdatePanelMaterialIncomeNew, UpdatePanelMaterialIncomeNew.GetType(), "Open", clientScript, true);
            }

            if (e.CommandName == "DeleteCustomsEntryDocument")
            {
                var folderPath = Server.MapPath("MATERIALS_INCOME_FILES/TEMP/" + Session["NewCustomsEntryDocumentGuid"]?.ToString() + "/");

                // Path.GetFileName reduces the argument to a bare name, so the deletion targets
                // only this visit's temp folder.
                string filePath = folderPath + Path.GetFileName(e.CommandArgument?.ToString());
                // If the file is already gone, nothing happens and the grid is not rebound.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);

                    BindGrid_CustomsEntryDocument();
                }
            }

        }
        protected void FormQuantity_TextChanged(object sender, EventArgs e)
        {
            // A whole number with group separators; empty, fractional or non-numeric text is 0.
            int.TryParse(FormQuantity.Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out int quantity);
            // The pattern adds group separators, so 1234567 becomes 1,234,567 and 0 stays 0; the
            // save steps strip the commas again.
            FormQuantity.Text = string.Format("{0:#,###,##0}", quantity);
        }
    }
}
