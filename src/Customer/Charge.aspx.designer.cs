namespace GardeRix.Customer
{
    public partial class Charge
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lbCustomerName;

        protected global::System.Web.UI.WebControls.DropDownList ddCards;
    }
}
