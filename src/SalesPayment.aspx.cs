/*
 * Records the payment of one sale. On the first request it loads into the form the SalesHeader row
 * whose Id is in Session["IdSalesHeader"]. Save requires a payment date, writes the payment fields
 * back to the same row and returns to Sales.aspx; Back returns without writing. Both the load and
 * the update key on that session value, so it must still be set when Save is posted.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PELROLIN
{
    public partial class SalesPayment : System.Web.UI.Page
    {
        /// <summary>
        /// Sales.aspx sets Session["IdSalesHeader"] before it opens this page; the sale is loaded
        /// only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindForm_SalesHeader();
                FormPaymentDate.Focus();
            }
        }

        /// <summary>
        /// Takes the first row of the result; if no sale has that Id, Rows[0] throws.
        /// </summary>
        private void BindForm_SalesHeader()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * FROM SalesHeader WHERE Id=@Id";
                    cmd.Connection = conn;
                    cmd.Parameters.AddWithValue("@Id", Session["IdSalesHeader"]);

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);

                        // Each column is shown as text, and a null column becomes an empty string,
                        // so a sale with no payment date opens with that box empty.
                        FormIdSalesHeader.Text = dt.Rows[0]["Id"].ToString();
                        FormCustomerName.Text = dt.Rows[0]["CustomerName"].ToString();
                        FormDateOfDelivery.Text = dt.Rows[0]["DateOfDelivery"].ToString();
                        FormTotalQuoted.Text = dt.Rows[0]["TotalQuoted"].ToString();
                        FormPaymentStatus.Text = dt.Rows[0]["PaymentStatus"].ToString();
                        FormPaymentDate.Text = dt.Rows[0]["PaymentDate"].ToString();
                        FormInvoicePaymentReceptionFolioID.Text = dt.Rows[0]["InvoicePaymentReceptionFolioID"].ToString();
                        FormMonthDeclarationPeriod.Text = dt.Rows[0]["MonthDeclarationPeriod"].ToString();
                    }
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Only the payment date is required. A blank or whitespace value shows an alert and
            // keeps the user on the page with nothing written.
            if (FormPaymentDate.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Payment Date missing!')", true);
                FormPaymentDate.Focus();
                return;
            }

            UpdatePayment();

            // Reached only after the update ran without throwing.
            Response.Redirect("/Sales.aspx");
        }

        private void UpdatePayment()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();

            SqlCommand cmd;
            string sqlStatement = "UPDATE SalesHeader SET PaymentStatus=@PaymentStatus,PaymentDate=@PaymentDate," +
                                  "InvoicePaymentReceptionFolioID=@InvoicePaymentReceptionFolioID," +
                                  "MonthDeclarationPeriod=@MonthDeclarationPeriod,ModifiedDate=@ModifiedDate WHERE Id=@Id";
            // Every value goes in as a parameter, and the Id comes from the session rather than
            // from the form.
            cmd = new SqlCommand(sqlStatement, conn);
            // The status is always set to PAID here, whatever the status field shows.
            cmd.Parameters.AddWithValue("@PaymentStatus", "PAID");
            // The date is sent as the trimmed text that was typed, so the database converts it to
            // its column type.
            cmd.Parameters.AddWithValue("@PaymentDate", FormPaymentDate.Text.Trim());
            cmd.Parameters.AddWithValue("@InvoicePaymentReceptionFolioID", FormInvoicePaymentReceptionFolioID.Text.Trim());
            cmd.Parameters.AddWithValue("@MonthDeclarationPeriod", FormMonthDeclarationPeriod.Text.Trim());
            // Uses the web server's local clock.
            cmd.Parameters.AddWithValue("@ModifiedDate", DateTime.Now);
            cmd.Parameters.AddWithValue("@Id", Session["IdSalesHeader"]);

            cmd.ExecuteNonQuery();
            cmd.Dispose();
            conn.Close();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("/Sales.aspx");
        }
    }
}
