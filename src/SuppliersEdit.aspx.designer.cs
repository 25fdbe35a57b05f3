namespace PELROLIN
{
    public partial class SuppliersEdit
    {
        protected global::System.Web.UI.WebControls.TextBox FormSupplierID;
        protected global::System.Web.UI.WebControls.TextBox FormSupplierName;
        protected global::System.Web.UI.WebControls.TextBox FormSupplierAbbrevation;
        protected global::System.Web.UI.WebControls.TextBox FormTaxID;
        protected global::System.Web.UI.WebControls.TextBox FormStreet;
        protected global::System.Web.UI.WebControls.TextBox FormSuburb;
        protected global::System.Web.UI.WebControls.TextBox FormMunicipality;
        protected global::System.Web.UI.WebControls.TextBox FormZipCode;
        protected global::System.Web.UI.WebControls.TextBox FormState;
        protected global::System.Web.UI.WebControls.TextBox FormCountry;
        protected global::System.Web.UI.WebControls.TextBox FormTermsPayment;
        protected global::System.Web.UI.WebControls.TextBox FormCurrency;
        protected global::System.Web.UI.WebControls.TextBox FormCreationDate;
        protected global::System.Web.UI.WebControls.TextBox FormModifiedDate;
        protected global::System.Web.UI.WebControls.GridView GVSuppliersSellers;
        protected global::System.Web.UI.WebControls.TextBox FormSellerName;
        protected global::System.Web.UI.WebControls.TextBox FormSellerEmail;
        protected global::System.Web.UI.WebControls.TextBox FormSellerPhone;
    }
}
