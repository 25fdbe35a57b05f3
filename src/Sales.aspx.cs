/*
 * Lists sales headers filtered by customer, payment status and a creation-date range, and shows a
 * row count and a summed quoted total. On first load, Page_Load fills both dropdowns and the two
 * date boxes before the first grid bind, because BindGrid_Sales reads those controls to build its
 * WHERE clause. Every later filter change or page change calls BindGrid_Sales again, which runs a
 * new query instead of reusing earlier rows. The bound view is also put in Session under
 * "DVSales". Row commands hand the selected sale's Id to another page through Session before
 * redirecting.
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
    public partial class Sales : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Running only on the first request keeps the Add calls in both list binders from
            // stacking duplicate items on each postback.
            if (!IsPostBack)
            {
                dtFrom.Text = DateTime.Now.ToString("yyyy-MM-dd");
                dtTo.Text = DateTime.Now.ToString("yyyy-MM-dd");

                // Both dropdowns must be filled first: each selects its "all" item, so the first
                // grid bind shows every customer and status for today.
                BindGrid_ddlCustomers();
                BindGrid_ddlPaymentStatus(); 

                BindGrid_Sales();
            }
        }
        private void BindGrid_Sales()
        {
            DateTime dateFrom, dateTo;
            // Both boxes are parsed with the current culture. If either fails, an alert is shown
            // and the grid keeps whatever it last displayed.
            if (!DateTime.TryParse(dtFrom.Text, out dateFrom) || !DateTime.TryParse(dtTo.Text, out dateTo))
            {
                // ScriptManager's registration is used so the alert also runs when the request is
                // a partial postback.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Invalid date!')", true);
                return;
            }

            string _connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(_connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // DaysPassed counts whole days from delivery to the server's current date, and
                    // RemainingDays subtracts that from the credit term. For example, a 30-day
                    // term delivered 12 days ago gives DaysPassed 12, RemainingDays 18, and a due
                    // date 30 days after delivery. A negative RemainingDays means the due date has
                    // passed.
                    string SQLCMD = "SELECT S.Id,S.PaymentStatus,S.IdCustomer,S.CustomerName,S.DateOfDelivery,S.NetDaysCredit,DATEDIFF(DAY, S.DateOfDelivery, GETDATE()) AS DaysPassed," +
                                            "CONVERT(INT,S.NetDaysCredit) - DATEDIFF(DAY, S.DateOfDelivery, GETDATE()) AS RemainingDays," +
                                            "FORMAT(DATEADD(DAY,CONVERT(INT,S.NetDaysCredit),S.DateOfDelivery),'yyyy-MM-dd') AS DatePaymentDue,S.DateBilling,S.TotalQuoted,S.Tax,S.TotalInvoiced,S.TaxIdInvoiced," +
                                            "S.InternalFolioNo,S.PaymentDate,S.MonthDeclarationPeriod,S.InvoicePaymentReceptionFolioID,S.CreationDate,S.ModifiedDate FROM SalesHeader S";

                    // The four branches cover the combinations of the two dropdowns. A value of
                    // "all" drops that condition, while the date range is always applied. Only
                    // parameter names are joined into the SQL; the selected values travel as
                    // parameters.
                    if (ddlCustomers.SelectedValue != "all")
                    {
                        if (ddlPaymentStatus.SelectedValue != "all")
                        {
                            SQLCMD += " WHERE IdCustomer = @IdCustomer AND PaymentStatus=@PaymentStatus AND (S.CreationDate >= @From AND S.CreationDate <= @To)";
                            cmd.Parameters.AddWithValue("@IdCustomer", ddlCustomers.SelectedValue);
                            cmd.Parameters.AddWithValue("@PaymentStatus", ddlPaymentStatus.SelectedValue);
                            // From is set to midnight and To to 23:59:59 so the whole of the To
                            // day is included. If both boxes hold the same day, the page shows
                            // that day's records. They go as dates, so the server's date format
                            // setting cannot swap day and month.
                            cmd.Parameters.AddWithValue("@From", dateFrom.Date);
                            cmd.Parameters.AddWithValue("@To", dateTo.Date.AddDays(1).AddSeconds(-1));
                        }
                        else
                        {
                            SQLCMD += " WHERE IdCustomer = @IdCustomer AND (S.CreationDate >= @From AND S.CreationDate <= @To)";
                            cmd.Parameters.AddWithValue("@IdCustomer", ddlCustomers.SelectedValue);
                            cmd.Parameters.AddWithValue("@From", dateFrom.Date);
                            cmd.Parameters.AddWithValue("@To", dateTo.Date.AddDays(1).AddSeconds(-1));
                        }
                    }
                    else
                    {
                        if (ddlPaymentStatus.SelectedValue != "all")
                        {
                            SQLCMD += " WHERE PaymentStatus=@PaymentStatus AND (S.CreationDate >= @From AND S.CreationDate <= @To)";
                            cmd.Parameters.AddWithValue("@PaymentStatus", ddlPaymentStatus.SelectedValue);
                            cmd.Parameters.AddWithValue("@From", dateFrom.Date);
                            cmd.Parameters.AddWithValue("@To", dateTo.Date.AddDays(1).AddSeconds(-1));
                        }
                        else
                        {
                            SQLCMD += " WHERE (S.CreationDate >= @From AND S.CreationDate <= @To)";
                            cmd.Parameters.AddWithValue("@From", dateFrom.Date);
                            cmd.Parameters.AddWithValue("@To", dateTo.Date.AddDays(1).AddSeconds(-1));
                        }
                    }

                    // Newest Id first, so the latest sales head the first grid page.
                    SQLCMD += " ORDER BY S.Id DESC";
                    cmd.CommandText = SQLCMD;
                    cmd.Connection = conn;

                    using (SqlDataAdapter dAdapter = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        dAdapter.Fill(dt);

                        DataView DV = dt.DefaultView;

                        // The stored view holds the rows fetched with the filters that are current
                        // at this bind.
                        Session["DVSales"] = DV;
                        GVSales.DataSource = DV;
                        GVSales.DataBind();

                        // The count and total cover every fetched row, not just the grid page on
                        // screen.
                        lblCount.Text = dt.Rows.Count.ToString();
                        SumTotal(dt);
                    }
                }
            }
        }
        /// <summary>
        /// Adds TotalQuoted across all rows as a double after a round trip through text. For
        /// example, 100.5 and 20 show as 120.50 with N2, using the current culture's separators.
        /// </summary>
        private void SumTotal(DataTable dt)
        {
            double iTotal = 0;

            for(int i = 0;i< dt.Rows.Count; i++)
            {
                iTotal += double.Parse(dt.Rows[i]["TotalQuoted"].ToString());
            }

            lblTotal.Text = iTotal.ToString("N2");
        }
        /// <summary>
        /// Fills the customer list with an "all" entry first, then each distinct pair of name and
        /// Id, ordered by name.
        /// </summary>
        private void BindGrid_ddlCustomers()
        {
            string _connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(_connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // DISTINCT applies to both columns, so a customer Id stored under two
                    // different names appears as two entries.
                    string SQLCMD = "SELECT DISTINCT(CustomerName) as CustomerName, IdCustomer FROM SalesHeader ORDER BY CustomerName";
                    cmd.CommandText = SQLCMD;
                    cmd.Connection = conn;

                    using (SqlDataAdapter dAdapter = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        dAdapter.Fill(dt);

                        //Agregando elemento A TODOS los Registros
                        ListItem allItem = new ListItem();
                        allItem.Text = "All";
                        allItem.Value = "all";
                        ddlCustomers.Items.Add(allItem);

                        //Agregando los registros
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            ListItem itemAdd = new ListItem();
                            itemAdd.Text = dt.Rows[i]["CustomerName"].ToString();
                            itemAdd.Value = dt.Rows[i]["IdCustomer"].ToString();
                            ddlCustomers.Items.Add(itemAdd);
                        }
                        // Index 0 is the "all" entry added above.
                        ddlCustomers.SelectedIndex = 0;
                    }
                }
            }
        }
        /// <summary>
        /// The status list's values come straight from the stored PaymentStatus column, so the
        /// filter compares exact stored text. No ORDER BY is given, so status order is whatever the
        /// server returns.
        /// </summary>
        private void BindGrid_ddlPaymentStatus()
        {
            string _connectionString = ConfigurationManager.ConnectionStrings["JALSAVIKConnectionString"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(_connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    string SQLCMD = "SELECT DISTINCT(PaymentStatus) as PaymentStatus FROM SalesHeader";
                    cmd.CommandText = SQLCMD;
                    cmd.Connection = conn;

                    using (SqlDataAdapter dAdapter = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        dAdapter.Fill(dt);

                        //Agregando elemento A TODOS los Registros
                        ListItem allItem = new ListItem();
                        allItem.Text = "All";
                        allItem.Value = "all";
                        ddlPaymentStatus.Items.Add(allItem);

                        //Agregando los registros
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            ListItem itemAdd = new ListItem();
                            itemAdd.Text = dt.Rows[i]["PaymentStatus"].ToString();
                            itemAdd.Value = dt.Rows[i]["PaymentStatus"].ToString();
                            ddlPaymentStatus.Items.Add(itemAdd);
                        }
                        ddlPaymentStatus.SelectedIndex = 0;
                    }
                }
            }
        }
        protected void btnNewSales_Click(object sender, EventArgs e)
        {
            // Leaves this page without running another query.
            Response.Redirect("/SalesNew.aspx");
        }
        protected void GVSales_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Setting the new page index and then rebinding runs the query again with the current
            // filters, since rows are not kept between requests.
            GVSales.PageIndex = e.NewPageIndex;
            BindGrid_Sales();
        }
        protected void GVSales_DataBound(object sender, EventArgs e)
        {
            // Only the rows of the current page are checked. The code expects the first control of
            // the second cell to be a LinkButton; any other control throws on the cast.
            for (int i = 0; i < GVSales.Rows.Count; i++)
            {
                LinkButton link = (LinkButton)GVSales.Rows[i].Cells[1].Controls[0];
                
                // The comparison is exact and case-sensitive. Any other status text keeps the
                // default color.
                if(link.Text == "RECEIVABLE")
                {
                    link.ForeColor = System.Drawing.Color.Red;
                }
                else if (link.Text == "PAID")
                {
                    link.ForeColor = System.Drawing.Color.Green;
                }
            }
        }
        /// <summary>
        /// Rebinding keeps the current PageIndex, so a smaller result can start on a page beyond
        /// its last one.
        /// </summary>
        protected void ddlCustomers_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid_Sales();
        }
        /// <summary>
        /// Serves both date boxes. A bad date stops at the alert in BindGrid_Sales.
        /// </summary>
        protected void Date_TextChanged(object sender, EventArgs e)
        {
            BindGrid_Sales();
        }
        protected void GVSales_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument is parsed before CommandName is checked, so any command reaching
            // this handler must carry a numeric row index.
            int rowIndex = int.Parse(e.CommandArgument.ToString());

            // The index selects a DataKeys entry for the current page, so the grid's data keys
            // must include Id.
            if (e.CommandName == "Payment")
            {
                //Saving in Session
                Session["IdSalesHeader"] = GVSales.DataKeys[rowIndex]["Id"].ToString();
                //Redirect
                Response.Redirect("/SalesPayment.aspx");
            }
        }
    }
}
