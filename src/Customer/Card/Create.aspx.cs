/*
 * Shows a customer's name and saves a card to that customer through SrPago's CustomerService.
 * Page_Load reads the id query value, fetches the customer and keeps its id in session state. The
 * page method PostCustomerCardAction later reads that stored id and sends it with a card token.
 * Both calls block on async service methods through Task.Run. Each service wrapper loads API
 * credentials from appSettings and turns any exception into a null result, which the callers
 * report as an error string.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Services;
using System.Threading.Tasks;
using System.Web.UI.WebControls;
using SrPagoApi;
using SrPagoApi.Response;

namespace GardeRix.Customer.Card
{
    public partial class Create : System.Web.UI.Page
    {
        /// <summary>
        /// Static only in form: the value lives in the current user's session under one key, so
        /// each session keeps its own customer id between the page load and the card post.
        /// </summary>
        private static String customerId
        {
            get { return HttpContext.Current.Session["Create.customerId"] as String; }
            set { HttpContext.Current.Session["Create.customerId"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["id"]))
            {
                String id = Request.QueryString["id"];
                CustomerResponse customer = Task.Run(async () =>
                {
                    var result = await GetCustomer(id);
                    return result;
                }).GetAwaiter().GetResult();
                if (customer == null || customer.result == null)
                {
                    lbCustomerName.Text = "Error: Customer could not be retrieved";
                    // Cleared on failure so a later card post sends null rather than an id left by
                    // an earlier page load in this session.
                    customerId = null;
                    return;
                }
                lbCustomerName.Text = Server.HtmlEncode(customer.result.name);
                customerId = customer.result.id;
            }
        }

        /// <summary>
        /// EnableSession is needed because the customer id comes from session state; if the page
        /// was loaded without an id query value, the session holds whatever an earlier load left
        /// there.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string PostCustomerCardAction(string TokenCard)
        {
            // Read here on the request thread, because HttpContext.Current is not set on the pool
            // thread that Task.Run uses.
            String id = customerId;
            CustomerCardResponse customerCard = Task.Run(async () =>
            {
                var result = await PostCustomerCard(TokenCard, id);
                return result;
            }).GetAwaiter().GetResult();

            // Null means PostCustomerCard caught an exception and wrote it to the console.
            if (customerCard == null)
            {
                return "Error: Card could not be saved";
            }
            if (customerCard.error != null)
            {
                return "Error: " + customerCard.error.message;
            }
            else
            {

                return "Success";
            }
        }


        public static async Task<CustomerResponse> GetCustomer(String id)
        {
            try { 
                // These settings are reassigned on every call; Boolean.Parse throws for a LiveMode
                // value other than true or false, and the catch blocks below turn that into a null
                // return.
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



        public static async Task<CustomerCardResponse> PostCustomerCard(String token, String id)
        {
            try
            {

                SrPago.ApiKey = ConfigurationManager.AppSettings.Get("ApiKey");
                SrPago.ApiSecret = ConfigurationManager.AppSettings.Get("ApiSecret");
                SrPago.LiveMode = Boolean.Parse(ConfigurationManager.AppSettings.Get("LiveMode"));

                CustomerService customerService = new CustomerService();
                var customerCard = await customerService.PostCustomerCard( token,  id);
                return customerCard;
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
