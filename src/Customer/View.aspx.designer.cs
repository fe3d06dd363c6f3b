namespace GardeRix.Customer
{
    public partial class View
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lbName;

        protected global::System.Web.UI.WebControls.Label lbEmail;

        protected global::System.Web.UI.WebControls.Label lbActive;

        protected global::System.Web.UI.WebControls.GridView gvCards;
    }
}
