/*
 * Registers a customer with the SrPago customer service from a page method and reports the result
 * as text. CreateCustomerAction blocks on CreateCustomer, which loads credentials from
 * appSettings, sends name and email, and returns the service response or null after a caught
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using SrPagoApi;
using SrPagoApi.Response;

namespace GardeRix.Customer
{
	public class Create : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
		}

    [WebMethod]
    public static string CreateCustomerAction(string name, string email)
    {
      var result = Task.Run(async () => {
        var customerResponse = await CreateCustomer(name,email);
        return customerResponse;
      }).GetAwaiter().GetResult();
      // Null means an exception was caught in CreateCustomer; otherwise a set error carries the
      // service's message.
      if (result == null)
        return "Error: Customer could not be registered";
      if (result.error != null)
        return "Error: " + result.error.message;
      else{
        // On success the name shown comes from the service result rather than from the argument.
        String customerName = result.result.name;
        String returnMessage = "Customer " + customerName + " was registered.";
        return "Success: " + returnMessage;
      }
    }

    public static async Task<CustomerResponse> CreateCustomer(string name, string email){
      try {
        SrPago.ApiKey = ConfigurationManager.AppSettings.Get("ApiKey");
        SrPago.ApiSecret = ConfigurationManager.AppSettings.Get("ApiSecret");
        SrPago.LiveMode = Boolean.Parse(ConfigurationManager.AppSettings.Get("LiveMode"));

        // Only name and email are sent; neither is checked locally, so empty values go to the
        // service as they are.
        var customerParams = new Dictionary<string, object> {
            {"name", name},
            {"email", email},
        };

        var customerService = new CustomerService();
        var customer = await customerService.Create(customerParams);

        return customer;
      }
      catch(InvalidParamException e) {
        Console.WriteLine(e.Message);
        Console.WriteLine(e.StackTrace);
      }
      catch(SrPagoException e) {
        Console.WriteLine(e.Message);
        Console.WriteLine(e.StackTrace);
      }
      catch(Exception e) {
        Console.WriteLine(e.Message);
        Console.WriteLine(e.StackTrace);
      }
      return null;
    }

		private void btnBack_Click(object sender, EventArgs e)
		{
		}
	}
}
