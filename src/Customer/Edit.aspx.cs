/*
 * A page whose load handler is empty, so loading it runs no code.
 */
using System;

namespace GardeRix.Customer
{
    public partial class Edit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

    }
}
