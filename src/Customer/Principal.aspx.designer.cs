namespace GardeRix.Customer
{
    public partial class Principal
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.GridView grCustomers;
    }
}
