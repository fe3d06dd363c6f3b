namespace GardeRix.Customer.Card
{
    public partial class Create
    {
        protected global::System.Web.UI.WebControls.Label lbCustomerName;
    }
}
