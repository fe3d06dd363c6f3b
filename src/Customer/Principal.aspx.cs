/*
 * Lists all customers in a grid. Page_Load blocks on GetCustomers, which loads credentials from
 * appSettings, calls CustomerService.List and returns null after writing any exception to the
 * console.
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
    public partial class Principal : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            var customers = Task.Run(async () =>
            {
                var result = await GetCustomers();
                return result;
            }).GetAwaiter().GetResult();
            // A null response sets the grid's empty-data message, which then shows because the
            // binding below receives an empty array.
            if (customers == null)
                grCustomers.EmptyDataText = "Error: Customers could not be listed";
            // The cast to object lets ?? fall back to an empty array when customers is null, so
            // DataBind still runs and renders the empty-data text.
            grCustomers.DataSource = (object)customers?.result.customers ?? new object[0];
            grCustomers.DataBind();


        }
        public static async Task<CustomerListResponse> GetCustomers()
        {
            try
            {
                SrPago.ApiKey = ConfigurationManager.AppSettings.Get("ApiKey");
                SrPago.ApiSecret = ConfigurationManager.AppSettings.Get("ApiSecret");
                SrPago.LiveMode = Boolean.Parse(ConfigurationManager.AppSettings.Get("LiveMode"));

                CustomerService customerService = new CustomerService();
                var customers = await customerService.List();
                return customers;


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
            // Reached only through one of the catch blocks; the try returns when the list call
            // completes.
            return null;

        }
    }
}
