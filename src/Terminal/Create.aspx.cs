/*
 * Offers two page methods that return SrPago responses to client script as JSON: one creates a
 * terminal payment with an amount and reference, the other lists terminals. Each blocks on its
 * async helper, which loads credentials and live mode from appSettings into SrPago's static
 * settings before calling the service. Unlike the charge pages, failures never yield null: both
 * helpers return a response whose error code is "Exception".
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using SrPagoApi;
using SrPagoApi.Response;

namespace GardeRix.Terminal
{
    public class Create : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        [WebMethod]
        public static string CreatePaymentAction(string amount, string referenceNumber, string referenceDescription)
        {
            var result = Task.Run(async () => {
                var payResponse = await CreatePayment(amount, referenceNumber, referenceDescription);
                return payResponse;
            }).GetAwaiter().GetResult();
            // JavaScriptSerializer turns the whole PaymentResponse, error field included, into a
            // JSON string for the client to inspect.
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(result);
        }

        [WebMethod]
        public static string GetTerminalsAction()
        {
            var result = Task.Run(async () => {
                var terminalResponse = await getTerminals();
                return terminalResponse;
            }).GetAwaiter().GetResult();
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(result);
        }


        public static async Task<TerminalResponse> getTerminals()
        {

            // Created up front so a failed call still returns an object; if Get throws, this empty
            // response receives the error.
            var terminal = new TerminalResponse();
            try
            {
                // Set environment if it is live or not
                SrPago.ApiKey = ConfigurationManager.AppSettings.Get("ApiKey");
                SrPago.ApiSecret = ConfigurationManager.AppSettings.Get("ApiSecret");
                SrPago.LiveMode = Boolean.Parse(ConfigurationManager.AppSettings.Get("LiveMode"));

                var terminalService = new TerminalService();

                // GET all terminals
                terminal = await terminalService.Get();



            }
            catch (Exception e)
            {
                // Only the code is set, with no message, and the exception detail goes to the
                // console alone.
                terminal.error = new SrPagoApi.Response.Error();
                terminal.error.code = "Exception";
                System.Console.WriteLine(e.Message);
                System.Console.WriteLine(e.StackTrace);
            }
            return terminal;
        }




        public static async Task<PaymentResponse> CreatePayment(string amount, string referenceNumber, string referenceDescription) {
            try
            {
                // Set environment if it is live or not
                SrPago.ApiKey = ConfigurationManager.AppSettings.Get("ApiKey");
                SrPago.ApiSecret = ConfigurationManager.AppSettings.Get("ApiSecret");
                SrPago.LiveMode = Boolean.Parse(ConfigurationManager.AppSettings.Get("LiveMode"));

                // amount is sent as the raw string without local parsing, unlike the charge pages.
                var paymentParams = new Dictionary<string, object> {
					{"amount", amount},
					{"reference", referenceNumber},
            {"description", referenceDescription},
				};

                var paymentService = new PaymentService();
                var payment = await paymentService.Create(paymentParams);

                return payment;
            }
            catch (Exception e) {
                System.Console.WriteLine(e.Message);
                System.Console.WriteLine(e.StackTrace);
            }
            // Reached only after a caught exception; the client sees error code "Exception" with
            // no message.
            return new PaymentResponse { error = new SrPagoApi.Response.Error { code = "Exception" } };
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
        }
    }
}
