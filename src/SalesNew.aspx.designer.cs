namespace PELROLIN
{
    public partial class SalesNew
    {
        protected global::System.Web.UI.ScriptManagerProxy ScriptManagerProxySalesNew;
        protected global::System.Web.UI.UpdatePanel UpdatePanelSalesNew;
        protected global::System.Web.UI.WebControls.Button btnSelectCustomer;
        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtenderSelectCustomers;
        protected global::System.Web.UI.WebControls.Panel PanelSelectCustomers;
        protected global::System.Web.UI.WebControls.Panel PanelSearchCustomer;
        protected global::System.Web.UI.WebControls.TextBox txtSearchCustomer;
        protected global::System.Web.UI.WebControls.Button btnSearchCustomer;
        protected global::System.Web.UI.WebControls.Button btnClearSearchCustomer;
        protected global::System.Web.UI.WebControls.GridView GVSelectCustomers;
        protected global::System.Web.UI.WebControls.Label lblCountCustomers;
        protected global::System.Web.UI.WebControls.Button btnCancelSelectCustomer;
        protected global::System.Web.UI.WebControls.TextBox FormIdCustomer;
        protected global::System.Web.UI.WebControls.TextBox FormCustomerName;
        protected global::System.Web.UI.WebControls.Button btnSelectMaterial;
        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtenderSelectMaterials;
        protected global::System.Web.UI.WebControls.Panel PanelSelectMaterials;
        protected global::System.Web.UI.WebControls.TextBox txtSearchMaterial;
        protected global::System.Web.UI.WebControls.Button btnSearchMaterial;
        protected global::System.Web.UI.WebControls.Button btnClearSearchMaterial;
        protected global::System.Web.UI.WebControls.GridView GVSelectMaterials;
        protected global::System.Web.UI.WebControls.Label lblCountMaterials;
        protected global::System.Web.UI.WebControls.Button btnCancelSelectMaterial;
        protected global::System.Web.UI.WebControls.TextBox FormIdMaterial;
        protected global::System.Web.UI.WebControls.TextBox FormPartNumber;
        protected global::System.Web.UI.WebControls.TextBox FormPartNumberCustomer;
        protected global::System.Web.UI.WebControls.TextBox FormDescription;
        protected global::System.Web.UI.WebControls.Button btnSelectMaterialIncome;
        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtenderSelectMaterialsIncomes;
        protected global::System.Web.UI.WebControls.Panel PanelSelectMaterialsIncomes;
        protected global::System.Web.UI.WebControls.GridView GVSelectMaterialsIncome;
        protected global::System.Web.UI.WebControls.Label lblCountMaterialIncomes;
        protected global::System.Web.UI.WebControls.Button btnCancelSelectMaterialIncome;
        protected global::System.Web.UI.WebControls.GridView GVMaterialsIncomeSelected;
        protected global::System.Web.UI.WebControls.TextBox FormQuantity;
        protected global::System.Web.UI.WebControls.TextBox FormPrice;
        protected global::System.Web.UI.WebControls.TextBox FormQuotationNo;
        protected global::System.Web.UI.WebControls.TextBox FormAdditionalComments;
        protected global::System.Web.UI.WebControls.TextBox FormAmountOfCommissionsToPay;
        protected global::System.Web.UI.WebControls.TextBox FormSalesmanSalesCommission;
        protected global::System.Web.UI.WebControls.Button btnAddMaterial;
        protected global::System.Web.UI.WebControls.ListView ListSaleItems;
        protected global::System.Web.UI.WebControls.Label lblCountSaleItems;
        protected global::System.Web.UI.WebControls.Label lblTotalSaleItems;
        protected global::System.Web.UI.WebControls.TextBox FormNetDaysCredit;
        protected global::System.Web.UI.WebControls.TextBox FormDateOfDelivery;
        protected global::System.Web.UI.WebControls.TextBox FormDateBilling;
        protected global::System.Web.UI.WebControls.TextBox FormTaxIdInvoiced;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
    }
}
