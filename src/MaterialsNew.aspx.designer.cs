namespace PELROLIN
{
    public partial class MaterialsNew
    {
        protected global::System.Web.UI.ScriptManagerProxy ScriptManagerProxyMaterialsNew;

        protected global::System.Web.UI.UpdatePanel UpdatePanelMaterialsNew;

        protected global::System.Web.UI.WebControls.TextBox FormPartNumber;

        protected global::System.Web.UI.WebControls.TextBox FormDescription;

        protected global::System.Web.UI.WebControls.TextBox FormQuantity;

        protected global::System.Web.UI.WebControls.TextBox FormPrice;

        protected global::System.Web.UI.WebControls.Button btnSelectPNCustomer;

        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtenderPNCustomers;

        protected global::System.Web.UI.WebControls.Panel PanelPNCustomers;

        protected global::System.Web.UI.WebControls.Panel PanelSearchPNCustomers;

        protected global::System.Web.UI.WebControls.TextBox txtSearchPNCustomer;

        protected global::System.Web.UI.WebControls.Button btnSearchPNCustomer;

        protected global::System.Web.UI.WebControls.Button btnClearSearchPNCustomer;

        protected global::System.Web.UI.WebControls.GridView GVPNCustomers;

        protected global::System.Web.UI.WebControls.Label lblPNCustomersCount;

        protected global::System.Web.UI.WebControls.Button btnCancelPNCustomerSelectCustomer;

        protected global::System.Web.UI.WebControls.Panel PanelAddPNCustomer;

        protected global::System.Web.UI.WebControls.TextBox FormPNCustomerIdCustomer;

        protected global::System.Web.UI.WebControls.TextBox FormPNCustomerCustomerName;

        protected global::System.Web.UI.WebControls.TextBox FormPNCustomerPartNumber;

        protected global::System.Web.UI.WebControls.Button btnAddPNCustomer;

        protected global::System.Web.UI.WebControls.GridView GVCustomersPartNumbers;

        protected global::System.Web.UI.WebControls.Button btnSelectCustomer;

        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtenderMaterialsNew;

        protected global::System.Web.UI.WebControls.Panel PanelSelectCustomers;

        protected global::System.Web.UI.WebControls.Panel PanelSearchCustomer;

        protected global::System.Web.UI.WebControls.TextBox txtSearchCustomer;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnClearSearch;

        protected global::System.Web.UI.WebControls.GridView GVCustomers;

        protected global::System.Web.UI.WebControls.Label lblCount;

        protected global::System.Web.UI.WebControls.Button btnCancelSelectCustomer;

        protected global::System.Web.UI.WebControls.Panel PanelAddCustomerPrice;

        protected global::System.Web.UI.WebControls.TextBox FormIdCustomer;

        protected global::System.Web.UI.WebControls.TextBox FormCustomerName;

        protected global::System.Web.UI.WebControls.TextBox FormCustomerPrice;

        protected global::System.Web.UI.WebControls.Button btnAddCustomerPrice;

        protected global::System.Web.UI.WebControls.GridView GVCustomersPrices;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnBack;
    }
}
