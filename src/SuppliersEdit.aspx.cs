/*
 * Edits one supplier, whose key is read from Session["SupplierID"], and manages its sellers. The
 * first request copies the supplier row into the form fields and lists its sellers from
 * SuppliersSellers. Seller adds and deletes are written to the database at once, and the grid is
 * then rebound from a fresh query. Save checks only that the name is not blank, updates the
 * supplier row and returns to the supplier list. Every seller change is tied to the supplier in
 * session, so that session key must stay set for the whole edit.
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
    public partial class SuppliersEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set outside the IsPostBack check, so the form keeps multipart encoding on postbacks
            // as well as on the first load.
            this.Page.Form.Enctype = "multipart/form-data";

            if (!IsPostBack)
            {
                // Busca informaÁıes do Form
                BindGrid_Suppliers();

                // Runs after BindGrid_Suppliers, so when that method redirects for an unknown id,
                // the seller query is never reached.
                BindGrid_SuppliersSellers();

                FormSupplierName.Focus();
            }
        }

        #region Screen Loaders

        // BindGrid Suppliers
        private void BindGrid_Suppliers()
        {
            // Cria conex√£o
            string CS = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(CS))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Consulta Select
                    string query = "SELECT * FROM Suppliers WHERE Id=@Id";

                    // Adiciona Parametro
                    cmd.Parameters.AddWithValue("@Id", Session["SupplierID"]);

                    // Atualiza os valores
                    cmd.CommandText = query;

                    // Atualiza o Command
                    cmd.Connection = con;

                    // Executa o DataAdapter
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        // Cria o DataTable
                        DataTable dt = new DataTable();

                        // Preenche o DataTable
                        sda.Fill(dt);

                        // A missing or expired SupplierID gives no rows: back to the list.
                        if (dt.Rows.Count == 0)
                        {
                            // Response.Redirect with one argument ends the response, so the reads
                            // of dt.Rows[0] below run only when the query found the supplier.
                            Response.Redirect("/Suppliers.aspx");
                        }

                        // Preenche o Form
                        FormSupplierID.Text = dt.Rows[0]["Id"].ToString();
                        // Each value is copied with ToString, so a database NULL shows as an empty
                        // text box rather than raising an error.
                        FormSupplierName.Text = dt.Rows[0]["SupplierName"].ToString();
                        FormSupplierAbbrevation.Text = dt.Rows[0]["SupplierAbbrevation"].ToString();
                        FormTaxID.Text = dt.Rows[0]["TaxID"].ToString();
                        FormStreet.Text = dt.Rows[0]["Street"].ToString();
                        FormSuburb.Text = dt.Rows[0]["Suburb"].ToString();
                        FormMunicipality.Text = dt.Rows[0]["Municipality"].ToString();
                        FormZipCode.Text = dt.Rows[0]["ZipCode"].ToString();
                        FormState.Text = dt.Rows[0]["State"].ToString();
                        FormCountry.Text = dt.Rows[0]["Country"].ToString();
                        FormTermsPayment.Text = dt.Rows[0]["TermsPayment"].ToString();
                        FormCurrency.Text = dt.Rows[0]["Currency"].ToString();
                        // Both dates are formatted in the server's culture and are only shown.
                        // UpdateSupplier never reads these two boxes: it sets ModifiedDate itself
                        // and leaves CreationDate as stored.
                        FormCreationDate.Text = dt.Rows[0]["CreationDate"].ToString();
                        FormModifiedDate.Text = dt.Rows[0]["ModifiedDate"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Lists the sellers of the supplier in session, ordered by IdSeller, and an id with no
        /// sellers gives an empty grid. It is called on first load and after each seller insert or
        /// delete, so the grid reflects the table after every change.
        /// </summary>
        private void BindGrid_SuppliersSellers()
        {
            // Cria conex√£o
            string CS = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;

            using (SqlConnection con = new SqlConnection(CS))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Consulta Select
                    string Query = "SELECT * FROM SuppliersSellers WHERE IdSupplier=@IdSupplier " +
                                    "ORDER BY IdSeller";

                    cmd.CommandText = Query;

                    cmd.Connection = con;

                    // Adiciona Parametro
                    cmd.Parameters.AddWithValue("@IdSupplier", Session["SupplierID"]);

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();

                        sda.Fill(dt);

                        GVSuppliersSellers.DataSource = dt;
                        GVSuppliersSellers.DataBind();
                    }
                }
            }
        }

        #endregion

        #region Sellers

        /// <summary>
        /// Inserts the seller straight into SuppliersSellers under the supplier in session, while
        /// the new-supplier page holds sellers in memory until its save. Fields are trimmed but not
        /// checked, so blank boxes insert empty strings.
        /// </summary>
        protected void btnSaveSeller_Click(object sender, EventArgs e)
        {
            string cs = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            // The using declaration closes the connection even if ExecuteNonQuery throws.
            using SqlConnection conn = new SqlConnection(cs);
            conn.Open();

            SqlCommand cmd;
            string sSQLcmd;

            sSQLcmd = "INSERT INTO SuppliersSellers (" +
                "SellerName, " +
                "SellerEmail, " +
                "SellerPhone, " +
                "IdSupplier" +
                ") VALUES (@SellerName, @SellerEmail, @SellerPhone, @IdSupplier)";

            cmd = new SqlCommand(sSQLcmd, conn);

            cmd.Parameters.AddWithValue("@SellerName", FormSellerName.Text.Trim());
            cmd.Parameters.AddWithValue("@SellerEmail", FormSellerEmail.Text.Trim());
            cmd.Parameters.AddWithValue("@SellerPhone", FormSellerPhone.Text.Trim());
            cmd.Parameters.AddWithValue("@IdSupplier", Session["SupplierID"]);

            cmd.ExecuteNonQuery();
            cmd.Dispose();

            conn.Close();

            // Rebinding from the database makes the new row appear with its generated IdSeller,
            // while the seller text boxes keep their typed values.
            BindGrid_SuppliersSellers();
        }

        protected void btnCancelButton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The command argument is passed to DeleteSeller as the seller id, and any other command
        /// name is ignored.
        /// </summary>
        protected void GVSuppliersSellers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteSeller")
            {
                DeleteSeller(e.CommandArgument.ToString());
            }
        }

        private void DeleteSeller(string IdSeller)
        {
            // Faz a conex√£o
            string cs = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conn = new SqlConnection(cs);
            conn.Open();

            // Declara as variaveis
            SqlCommand cmd;
            string sSQLcmd;

            // Monta o comando de Delete
            sSQLcmd = "DELETE SuppliersSellers WHERE " +
                "IdSupplier=@IdSupplier AND " +
                "IdSeller=@IdSeller";

            cmd = new SqlCommand(sSQLcmd, conn);

            // Atualiza os valores dos parametros
            cmd.Parameters.AddWithValue("@IdSupplier", Session["SupplierID"]);
            // Matching on both IdSupplier and IdSeller means a seller id that belongs to another
            // supplier deletes nothing, rather than removing that supplier's seller.
            cmd.Parameters.AddWithValue("@IdSeller", IdSeller);

            // Executa o cÛdigo
            cmd.ExecuteNonQuery();

            // Elimina o objeto
            cmd.Dispose();

            // Fecha a conex„o
            conn.Close();

            // Atualiza a grid
            BindGrid_SuppliersSellers();
        }

        #endregion

        // Botao Save
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Vefifica se o campo est√° vazio
            if (FormSupplierName.Text.Trim() == "")
            {
                // The alert runs when the returned page loads in the browser. Returning here skips
                // both the update and the redirect, so the user stays on the page with their
                // edits.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Supplier Name missing!')", true);

                FormSupplierName.Focus();

                return;
            }

            // Executa o procedimento de salvar
            UpdateSupplier();

            // Direciona para a Lista de Fornecedores
            Response.Redirect("/Suppliers.aspx");
        }

        // MÈtodo de Update de Supplier
        private void UpdateSupplier()
        {
            // Writes every form field back, trimmed, to the supplier row keyed by the session id.
            // CreationDate is not in the SET list, so it keeps its stored value.
            string cs = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conn = new SqlConnection(cs);
            conn.Open();

            // Declara as variaveis
            SqlCommand cmd;
            string sSQLcmd;

            // Monta o comando de Update
            sSQLcmd = "UPDATE Suppliers SET " +
                "SupplierName           =   @SupplierName," +
                "SupplierAbbrevation    =   @SupplierAbbrevation," +
                "TaxId                  =   @TaxId," +
                "Street           =   @Street," +
                "Suburb           =   @Suburb," +
                "Municipality     =   @Municipality," +
                "ZipCode          =   @ZipCode," +
                "State            =   @State," +
                "Country          =   @Country," +
                "TermsPayment           =   @TermsPayment," +
                "Currency               =   @Currency," +
                "ModifiedDate           =   @ModifiedDate " +
                "WHERE Id = @Id";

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
            // ModifiedDate takes the web server's local clock, not the database server's.
            cmd.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
            // With an id that no longer exists, the WHERE clause matches no row, so
            // ExecuteNonQuery changes nothing and raises no error.
            cmd.Parameters.AddWithValue("@Id", Session["SupplierID"]?.ToString());

            // Executa o cÛdigo
            cmd.ExecuteNonQuery();

            // Elimina o objeto
            cmd.Dispose();

            // Fecha a conex„o
            conn.Close();
        }

        /// <summary>
        /// Leaves without saving supplier fields, but any seller adds or deletes are already
        /// stored, since they are written as they are made.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Direciona para a pagina
            Response.Redirect("/Suppliers.aspx");
        }

    }

}
