/*
 * Creates a supplier together with its sellers in one save. Sellers added before saving live only
 * in a DataTable kept in Session["dtSellers"], which the add and delete handlers edit and rebind
 * to the grid, so nothing reaches the database until Save. Save requires a name and an
 * abbreviation, inserts the supplier and stores its new identity in Session["IdSupplier"]. It then
 * inserts one SuppliersSellers row per listed seller under that id and redirects to the supplier
 * list. The supplier insert must run first, because the seller inserts read the id it leaves in
 * session.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PELROLIN
{
    public partial class SuppliersNew : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Column names must match the GridView bindings and the columns read back in
                // InsertSellers: name, email, phone.
                DataTable DTSellers = new DataTable();
                DTSellers.Columns.Add("SellerName");
                DTSellers.Columns.Add("SellerEmail");
                DTSellers.Columns.Add("SellerPhone");

                // Store the DataTable in Session
                Session["dtSellers"] = DTSellers;

                GVSuppliersSellers.DataSource = DTSellers;
                GVSuppliersSellers.DataBind();

                FormSupplierName.Focus();
            }
        }

        #region Sellers

        /// <summary>
        /// Appends a row to the session table and rebinds the grid. The text is stored untrimmed
        /// and unchecked, so an all-blank seller is added too.
        /// </summary>
        protected void btnSaveSeller_Click(object sender, EventArgs e)
        {
            DataTable DTSellers = (DataTable)Session["dtSellers"];

            DataRow drow = DTSellers.NewRow();

            drow["SellerName"] = FormSellerName.Text;
            drow["SellerEmail"] = FormSellerEmail.Text;
            drow["SellerPhone"] = FormSellerPhone.Text;

            DTSellers.Rows.Add(drow);

            Session["dtSellers"] = DTSellers;

            GVSuppliersSellers.DataSource = DTSellers;
            GVSuppliersSellers.DataBind();
        }

        protected void btnCancelButton_Click(object sender, EventArgs e)
        {

        }

        protected void GVSuppliersSellers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteSeller")
            {
                DataTable DTSellers = (DataTable)Session["dtSellers"];

                // Convert.ToInt16 reads the argument as a position in the session table, limited
                // to 32767. RemoveAt shifts every later row down by one, and the rebind renumbers
                // the grid to match; for example, removing 1 from three rows moves the former row
                // 2 to index 1.
                DTSellers.Rows.RemoveAt(Convert.ToInt16(e.CommandArgument));

                Session["dtSellers"] = DTSellers;

                GVSuppliersSellers.DataSource = DTSellers;
                GVSuppliersSellers.DataBind();
            }
        }

        #endregion

        // SAVE
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Vefifica se o campo SupplierName est√° vazio
            if (FormSupplierName.Text.Trim() == "")
            {
                // The alert shows when the returned page loads. The return keeps both inserts from
                // running, so nothing is written while the name is blank.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Supplier Name missing!')", true);

                FormSupplierName.Focus();

                return;
            }

            // Vefifica se o campo SupplierAbbrevation est√° vazio
            if (FormSupplierAbbrevation.Text.Trim() == "")
            {
                // Checked after the name, so with both fields blank only the name alert appears.
                // The edit page checks only the name, not the abbreviation.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Supplier Abbrevation missing!')", true);

                FormSupplierAbbrevation.Focus();

                return;
            }

            // Inser√ß√£o do Fornecedor
            InsertSupplier();

            // Inser√ß√£o dos Vendedores
            InsertSellers(Session["IdSupplier"].ToString());

            // Direciona para a Lista de Fornecedores
            Response.Redirect("/Suppliers.aspx");
        }

        // MÈtodo de InserÁ„o de Supplier
        private void InsertSupplier()
        {
            // Faz a conex„o
            string cs = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            // The using declaration closes the connection even if ExecuteScalar throws.
            using SqlConnection conn = new SqlConnection(cs);
            conn.Open();

            // Declara as variaveis
            SqlCommand cmd;
            string sSQLcmd;

            // Monta o comando de Insert
            sSQLcmd = "INSERT INTO Suppliers (" +
                                                "SupplierName," +
                                                "SupplierAbbrevation," +
                                                "TaxId," +
                                                "Street," +
                                                "Suburb," +
                                                "Municipality," +
                                                "ZipCode," +
                                                "State," +
                                                "Country," +
                                                "TermsPayment," +
                                                "Currency," +
                                                "CreationDate," +
                                                "ModifiedDate" +
                                                ") VALUES (" +
                                                "@SupplierName," +
                                                "@SupplierAbbrevation," +
                                                "@TaxId," +
                                                "@Street," +
                                                "@Suburb," +
                                                "@Municipality," +
                                                "@ZipCode," +
                                                "@State," +
                                                "@Country," +
                                                "@TermsPayment," +
                                                "@Currency," +
                                                "@CreationDate," +
                                                "@ModifiedDate); " +
                                                "SELECT SCOPE_IDENTITY()";

            // The INSERT and SELECT SCOPE_IDENTITY() run as one batch, and SCOPE_IDENTITY returns
            // the identity made by this INSERT in this scope, so a concurrent insert from another
            // request is not picked up.
            cmd = new SqlCommand(sSQLcmd, conn);

            // Atualiza os valores dos parametros
            cmd.Parameters.AddWithValue("@SupplierName", FormSupplierName.Text.Trim());
            cmd.Parameters.AddWithValue("@SupplierAbbrevation", FormSupplierAbbrevation.Text.Trim());
            cmd.Parameters.AddWithValue("@TaxId", FormTaxID.Text.Trim());
            cmd.Parameters.AddWithValue("@Street", FormStreet.Text.Trim());
            cmd.Parameters.AddWithValue("@Suburb", FormSuburb.Text.Trim());
            cmd.Parameters.AddWithValue("@Municipality", FormMunicipality.Text.Trim());
            cmd.Parameters.AddWithValue("@ZipCode", FormZipCode.Text.Trim());
            cmd.Parameters.AddWithValue("@State", FormState.Text.Trim());
            cmd.Parameters.AddWithValue("@Country", FormCountry.Text.Trim());
            cmd.Parameters.AddWithValue("@TermsPayment", FormTermsPayment.Text.Trim());
            cmd.Parameters.AddWithValue("@Currency", FormCurrency.Text.Trim());
            // CreationDate and ModifiedDate get two separate DateTime.Now reads, so the two stored
            // values can differ by a few ticks.
            cmd.Parameters.AddWithValue("@CreationDate", DateTime.Now);
            cmd.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);

            // Captura o ID recÈm-criado do Supplier
            object newSupplierId = cmd.ExecuteScalar();
            // SCOPE_IDENTITY comes back as a SQL numeric, which arrives as a decimal.
            // btnSave_Click turns it into text with ToString, so an id of 42 reaches InsertSellers
            // as "42".
            Session["IdSupplier"] = newSupplierId; // Armazena o ID do novo Supplier

            // Elimina o objeto
            cmd.Dispose();

            // Fecha a conex„o
            conn.Close();
        }

        /// <summary>
        /// Reads sellers from the Session DataTable the grid shows, as typed: the grid's cells hold
        /// "&nbsp;" for an empty value.
        /// </summary>
        private void InsertSellers(string IdSupplier)
        {
            // The session table supplies the values, while the loop count comes from the grid's
            // rows: row i of the grid is taken as row i of the table.
            DataTable DTSellers = (DataTable)Session["dtSellers"];

            // Loop de execuÁ„o de inser√ß√£o de Vendedores
            for (int i = 0; i <= GVSuppliersSellers.Rows.Count - 1; i++)
            {

                // Faz a conex„o
                string cs = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
                using SqlConnection conn = new SqlConnection(cs);
                // Each seller gets its own connection. The using declaration is inside the loop
                // body, so the connection is disposed at the end of every pass.
                conn.Open();

                // Declara as variaveis
                SqlCommand cmd;
                string sSQLcmd;

                // Monta o comando de Insert
                sSQLcmd = "INSERT INTO SuppliersSellers (" +
                                                    "SellerName," +
                                                    "SellerEmail," +
                                                    "SellerPhone," +
                                                    "IdSupplier) " +
                                                    "VALUES (" +
                                                    "@SellerName," +
                                                    "@SellerEmail," +
                                                    "@SellerPhone," +
                                                    "@IdSupplier);";

                cmd = new SqlCommand(sSQLcmd, conn);

                // Atualiza os valores dos parametros
                cmd.Parameters.AddWithValue("@SellerName", DTSellers.Rows[i]["SellerName"].ToString());
                cmd.Parameters.AddWithValue("@SellerEmail", DTSellers.Rows[i]["SellerEmail"].ToString());
                cmd.Parameters.AddWithValue("@SellerPhone", DTSellers.Rows[i]["SellerPhone"].ToString());
                // Every seller row uses the same supplier id text. The rows are inserted one at a
                // time with no transaction, so a failure part way leaves the supplier and the
                // earlier sellers stored.
                cmd.Parameters.AddWithValue("@IdSupplier", IdSupplier);

                // Executa o cÛdigo
                cmd.ExecuteNonQuery();

                // Elimina o objeto
                cmd.Dispose();

                // Fecha a conex„o
                conn.Close();
            }
        }

        /// <summary>
        /// Leaves without saving. Because the sellers are held only in session, going back writes
        /// nothing, and the next first load replaces the table with an empty one.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Direciona para a pagina
            Response.Redirect("/Suppliers.aspx");
        }

    }

}
