/*
 * Declares an empty code-behind page class with no server-side logic.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GardeRix
{
	public class Index : Page
	{

	}
}
