/*
 * Shows one customer's details and cards, read-only. Page_Load takes the id query value, blocks on
 * GetCustomer through Task.Run, and fills three labels and a card grid from the response.
 * GetCustomer loads credentials from appSettings and returns null after writing any exception to
 * the console.
 */
using System;
using System.Configuration;
using System.Web.Services;
using System.Threading.Tasks;
using SrPagoApi;
using System.Web.UI.WebControls;
using SrPagoApi.Response;

namespace GardeRix.Customer
{
    public partial class View : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no id query value nothing is fetched, and the controls keep their initial
            // content.
            if (!String.IsNullOrEmpty(Request.QueryString["id"]))
            {
                String id = Request.QueryString["id"];
                CustomerResponse customer = Task.Run(async () =>
                {
                    var result = await GetCustomer(id);
                    return result;
                }).GetAwaiter().GetResult();
                // A null response means an exception was caught; the error text goes into the name
                // label, and the other controls stay unfilled.
                if (customer == null || customer.result == null)
                {
                    lbName.Text = "Error: Customer could not be retrieved";
                    return;
                }
                lbName.Text = Server.HtmlEncode(customer.result.name);
                lbEmail.Text = Server.HtmlEncode(customer.result.email);
                // The boolean flag renders as SI or NO; it needs no encoding, unlike the name and
                // email strings above.
                lbActive.Text = customer.result.active ? "SI" : "NO";
                gvCards.DataSource = customer.result.cards;
                gvCards.DataBind();
            }
        }

        public static async Task<CustomerResponse> GetCustomer(String id)
        {
            try { 
                SrPago.ApiKey = ConfigurationManager.AppSettings.Get("ApiKey");
                SrPago.ApiSecret = ConfigurationManager.AppSettings.Get("ApiSecret");
                SrPago.LiveMode = Boolean.Parse(ConfigurationManager.AppSettings.Get("LiveMode"));

                CustomerService customerService = new CustomerService();
                var customer = await customerService.Retreive(id);
                return customer;

            }
            catch (InvalidParamException ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
            catch (SrPagoException ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
            return null;

        }
    }
}
