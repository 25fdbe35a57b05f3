using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PELROLIN
{
    public partial class MaterialsIncome : System.Web.UI.Page
    {
        /// <summary>
        /// The grid is filled on the first request only. Postbacks keep the grid as shown, so a
        /// search's filter stays and a row command reads the row the user clicked.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindGrid_MaterialsIncome();
            }
        }

        /// <summary>
        /// Newest income first (M.Id DESC); the LEFT JOIN keeps materials whose supplier is
        /// missing, with null supplier columns.
        /// </summary>
        private void BindGrid_MaterialsIncome()
        {
            // Cria conexão
            string CS = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection con = new SqlConnection(CS))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Consulta Select
                    string query = "SELECT " +
                        "M.Id," +
                        "M.IdMaterial," +
                        "M.PartNumber," +
                        "M.Description," +
                        "M.ImportDocType," +
                        "M.Quantity," +
                        "M.ConditionOfGoods," +
                        "M.BrandUsed," +
                        "M.SerialNumber," +
                        "M.ImportNo," +
                        "M.LocalNo," +
                        "M.DateIncomming," +
                        "M.IdSupplier," +
                        "S.SupplierName," +
                        "S.TaxID," +
                        "M.ImportCarrier," +
                        "M.LocalCarrier," +
                        "M.AWBTrackingNo," +
                        "M.BillLadingNo," +
                        "M.RackLocation," +
                        "M.CreationDate," +
                        "M.ModifiedDate " +
                        "FROM MaterialsIncome M " +
                        "LEFT JOIN " +
                        "Suppliers S ON M.IdSupplier = S.Id " +
                        "ORDER BY M.Id DESC";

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

                        // Cria um DataView com base no DataTable
                        DataView dvMaterialsIncome = dt.DefaultView;

                        // Armazena o DataView na Session
                        Session["DVMaterialsIncome"] = dvMaterialsIncome;

                        // Atualiza a grid
                        GVMaterials.DataSource = dvMaterialsIncome;
                        // GVMaterials.PageIndex must be set before this bind for paging to show
                        // the requested page.
                        GVMaterials.DataBind();

                        // Atualiza a label de contagem
                        lblCount.Text = dt.Rows.Count.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// CommandArgument is the row index within the current page, and Cells[0] must be the Id
        /// column.
        /// </summary>
        protected void GVMaterials_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Verifica se a solicitaÁ„o veio do botao EditMaterial
            if (e.CommandName == "EditMaterial")
            {
                // ObtŽm os dados da coluna 1 (Id) na linha selecionada
                string SelectedID = GVMaterials.Rows[Convert.ToInt16(e.CommandArgument.ToString())].Cells[0].Text;

                // Session["MaterialID"] recebe o valor do Id da linha selecionada
                Session["MaterialID"] = SelectedID;
            }
        }

        /// <summary>
        /// Rebinding the view kept in session after setting PageIndex keeps any active search when
        /// paging.
        /// </summary>
        protected void GVMaterials_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Define o numero da nova pagina
            GVMaterials.PageIndex = e.NewPageIndex;

            // Exibe a grid
            GVMaterials.DataSource = (DataView)Session["DVMaterialsIncome"];
            GVMaterials.DataBind();
        }

        protected void btnNewMaterial_Click(object sender, EventArgs e)
        {
            Response.Redirect("/MaterialsIncomeNew.aspx");
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only search text resets the list instead of filtering.
            if (txtSearchMaterial.Text.Trim() != "")
            {
                // ObtŽm o DataView da sess„o
                DataView dvMaterialsIncome = (DataView)Session["DVMaterialsIncome"];

                // Aplica o filtro ao DataView
                dvMaterialsIncome.RowFilter = "PartNumber like '%" + EscapeLikeValue(txtSearchMaterial.Text) + "%'";

                // Atualiza o GridView
                GVMaterials.DataSource = dvMaterialsIncome;
                GVMaterials.DataBind();

                // Atualiza a label de contagem: every match, not only the rows on the visible page
                lblCount.Text = dvMaterialsIncome.Count.ToString();

                // Retorna o foco para a caixa de texto
                txtSearchMaterial.Focus();
            }
            else
            {
                // Atualiza a grid
                BindGrid_MaterialsIncome();

                // Retorna o foco para a caixa de texto
                txtSearchMaterial.Focus();
            }
        }

        // Escapa o texto para uso em um filtro LIKE do DataView
        internal static string EscapeLikeValue(string value)
        {
            // In DataView LIKE, [, ], * and % are wrapped in brackets so they match literally, and
            // ' is doubled. For example, "A*1'" becomes "A[*]1''".
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The reload below makes a new DataView, so no old RowFilter stays in effect.
        /// </summary>
        protected void btnClearSearch_Click(object sender, EventArgs e)
        {
            // Limpa a caixa de texto
            txtSearchMaterial.Text = "";

            // Atualiza a grid
            BindGrid_MaterialsIncome();

            // Retorna o foco para a caixa de texto
            txtSearchMaterial.Focus();
        }


    }
}
