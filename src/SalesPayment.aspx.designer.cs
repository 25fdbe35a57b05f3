namespace PELROLIN
{
    public partial class SalesPayment
    {
        protected global::System.Web.UI.WebControls.TextBox FormIdSalesHeader;
        protected global::System.Web.UI.WebControls.TextBox FormCustomerName;
        protected global::System.Web.UI.WebControls.TextBox FormDateOfDelivery;
        protected global::System.Web.UI.WebControls.TextBox FormTotalQuoted;
        protected global::System.Web.UI.WebControls.TextBox FormPaymentStatus;
        protected global::System.Web.UI.WebControls.TextBox FormPaymentDate;
        protected global::System.Web.UI.WebControls.TextBox FormInvoicePaymentReceptionFolioID;
        protected global::System.Web.UI.WebControls.TextBox FormMonthDeclarationPeriod;
    }
}
