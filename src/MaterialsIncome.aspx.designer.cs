namespace PELROLIN
{
    public partial class MaterialsIncome
    {
        protected global::System.Web.UI.WebControls.TextBox txtSearchMaterial;
        protected global::System.Web.UI.WebControls.GridView GVMaterials;
        protected global::System.Web.UI.WebControls.Label lblCount;
    }
}
