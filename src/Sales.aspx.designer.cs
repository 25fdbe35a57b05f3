namespace PELROLIN
{
    public partial class Sales
    {
        protected global::System.Web.UI.ScriptManagerProxy ScriptManagerProxySales;

        protected global::System.Web.UI.UpdateProgress UpdateProgressSales;

        protected global::System.Web.UI.UpdatePanel UpdatePanelSales;

        protected global::System.Web.UI.WebControls.Button btnNewSales;

        protected global::System.Web.UI.WebControls.DropDownList ddlCustomers;

        protected global::System.Web.UI.WebControls.TextBox dtFrom;

        protected global::System.Web.UI.WebControls.TextBox dtTo;

        protected global::System.Web.UI.WebControls.DropDownList ddlPaymentStatus;

        protected global::System.Web.UI.WebControls.GridView GVSales;

        protected global::System.Web.UI.WebControls.Label lblCount;

        protected global::System.Web.UI.WebControls.Label lblTotal;
    }
}
