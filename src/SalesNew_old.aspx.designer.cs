namespace PELROLIN
{
    public partial class SalesNew_old
    {
        protected global::System.Web.UI.ScriptManagerProxy ScriptManagerProxyMaterialsNew;
        protected global::System.Web.UI.UpdatePanel UpdatePanelMaterialsNew;
        protected global::System.Web.UI.WebControls.Button btnSelectCustomer;
        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtenderCustomersSalesNew;
        protected global::System.Web.UI.WebControls.Panel PanelSelectCustomers;
        protected global::System.Web.UI.WebControls.Panel PanelSearchCustomer;
        protected global::System.Web.UI.WebControls.TextBox txtSearchCustomer;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnClearSearch;
        protected global::System.Web.UI.WebControls.GridView GVCustomers;
        protected global::System.Web.UI.WebControls.Label lblCount;
        protected global::System.Web.UI.WebControls.Button btnCancelSelectCustomer;
        protected global::System.Web.UI.WebControls.TextBox FormIdCustomer;
        protected global::System.Web.UI.WebControls.TextBox FormCustomerName;
        protected global::System.Web.UI.WebControls.Button btnSelectMaterial;
        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtenderMaterials;
        protected global::System.Web.UI.WebControls.Panel PanelMaterials;
        protected global::System.Web.UI.WebControls.TextBox txtSearchMaterial;
        protected global::System.Web.UI.WebControls.Button btnSearchMaterial;
        protected global::System.Web.UI.WebControls.Button btnClearSearchMaterial;
        protected global::System.Web.UI.WebControls.GridView GVMaterials;
        protected global::System.Web.UI.WebControls.Label lblCountMaterials;
        protected global::System.Web.UI.WebControls.Button btnCancelSelectMaterial;
        protected global::System.Web.UI.WebControls.TextBox FormIdMaterial;
        protected global::System.Web.UI.WebControls.TextBox FormPartNumber;
        protected global::System.Web.UI.WebControls.TextBox FormPartNumberCustomer;
        protected global::System.Web.UI.WebControls.TextBox FormDescription;
        protected global::System.Web.UI.WebControls.Button btnSelectMaterialIncome;
        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtenderMaterialsIncome;
        protected global::System.Web.UI.WebControls.Panel PanelMaterialsIncome;
        protected global::System.Web.UI.WebControls.TextBox txtSearchMaterialIncome;
        protected global::System.Web.UI.WebControls.Button btnSearchMaterialIncome;
        protected global::System.Web.UI.WebControls.Button btnClearSearchMaterialIncome;
        protected global::System.Web.UI.WebControls.GridView GVMaterialsIncome;
        protected global::System.Web.UI.WebControls.Label lblCountMaterialsIncome;
        protected global::System.Web.UI.WebControls.Button btnCancelSelectMaterialIncome;
        protected global::System.Web.UI.WebControls.GridView GVMaterialsIncomeSelected;
        protected global::System.Web.UI.WebControls.TextBox FormQuantity;
        protected global::System.Web.UI.WebControls.TextBox FormPrice;
        protected global::System.Web.UI.WebControls.TextBox FormQuotationNo;
        protected global::System.Web.UI.WebControls.TextBox FormAdditionalComments;
        protected global::System.Web.UI.WebControls.TextBox FormAmountOfCommissionsToPay;
        protected global::System.Web.UI.WebControls.TextBox FormSalesmanSalesCommission;
        protected global::System.Web.UI.WebControls.Button btnAddMaterial;
        protected global::System.Web.UI.WebControls.GridView GVMaterialsAdded;
        protected global::System.Web.UI.WebControls.GridView GVQP;
        protected global::System.Web.UI.WebControls.Label lblCountItems;
        protected global::System.Web.UI.WebControls.Label lblTotal;
        protected global::System.Web.UI.WebControls.TextBox FormNetDaysCredit;
        protected global::System.Web.UI.WebControls.TextBox FormDateOfDelivery;
        protected global::System.Web.UI.WebControls.TextBox FormDateBilling;
        protected global::System.Web.UI.WebControls.TextBox FormTaxIdInvoiced;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
    }
}
