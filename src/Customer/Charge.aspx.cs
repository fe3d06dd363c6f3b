/*
 * Lists a customer's saved cards and charges a card token through SrPago's ChargesService.
 * Page_Load fetches the customer named by the id query value and binds its cards to a drop-down.
 * The page method ChargeCustomerAction receives a token, amount and description from the client
 * and forwards them to MakePaymentWithToken. That method parses the amount, builds the charge
 * parameters with a fresh reference and a fixed metadata JSON text, and creates the charge. Each
 * service wrapper loads credentials from appSettings before calling out and returns null after
 * writing any exception to the console, so callers turn null into an error string.
 */
using System;
using System.Configuration;
using System.Web.Services;
using System.Threading.Tasks;
using SrPagoApi;
using System.Collections.Generic;
using SrPagoApi.Response;

namespace GardeRix.Customer
{
    public partial class Charge : System.Web.UI.Page
    {

        /// <summary>
        /// Does nothing when the id query value is missing or empty, leaving the label and
        /// drop-down unchanged.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["id"]))
            {
                String id = Request.QueryString["id"];
                // Task.Run moves the await onto a pool thread, so blocking with GetResult does not
                // wait on the ASP.NET synchronization context that the continuation would
                // otherwise need; the request thread stays blocked until the customer call ends.
                CustomerResponse customer = Task.Run(async () =>
                {
                    var result = await GetCustomer(id);
                    return result;
                }).GetAwaiter().GetResult();
                // Covers both a caught exception, which gives a null response, and a response with
                // no result body; either way the method stops before any cards are bound.
                if (customer == null || customer.result == null)
                {
                    lbCustomerName.Text = "Error: Customer could not be retrieved";
                    return;
                }
                // HtmlEncode escapes markup in the name, since a Label writes its Text into the
                // page without encoding.
                lbCustomerName.Text = Server.HtmlEncode(customer.result.name);
                // Binds the card collection straight from the response; an empty collection leaves
                // the drop-down with no items.
                ddCards.DataSource = customer.result.cards;
                ddCards.DataBind();
            }



        }

        /// <summary>
        /// No EnableSession here: the charge uses only its three arguments, all sent by the caller,
        /// and reads no session state.
        /// </summary>
        [WebMethod]
        public static string ChargeCustomerAction(String token, String amount, String description)
        {
            // MakePaymentWithToken catches every exception inside it, so GetResult yields a
            // response or null rather than throwing.
            ChargesResponse charge = Task.Run(async () =>
            {
                var result = await MakePaymentWithToken(token, amount, description);
                return result;
            }).GetAwaiter().GetResult();

            if (charge == null)
            {
                return "Error: Payment could not be processed";
            }
            // An unparsable amount also lands here, with the message built in
            // MakePaymentWithToken: an amount of "abc" returns "Error: Amount string cannot be
            // parsed".
            if (charge.error != null)
            {
                return "Error: " + charge.error.message;
            }
            else
            {

                // Reached when the response carries no error; the reply text appends the
                // authorization code from the charge result.
                return "Success AuthCode: " + charge.result.authorization_code;
            }
        }

        public static async Task<CustomerResponse> GetCustomer(String id)
        {

            try
            {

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

        /// <summary>
        /// Returns a ChargesResponse built locally for an unparsable amount, the service response
        /// when the call completes, or null when an exception was caught.
        /// </summary>
        public static async Task<ChargesResponse> MakePaymentWithToken(String token, String amount, String description)
        {
            decimal decAmount;
            // TryParse uses the current culture's number format: "150.50" parses to 150.50 where
            // the decimal separator is a period, while "abc", an empty string or null fails.
            bool parsed = decimal.TryParse(amount, out decAmount);
            if (!parsed)
            {
                // Returned without contacting the service, in the same shape as a service error,
                // so ChargeCustomerAction reports it the same way.
                var error = new ChargesResponse
                {
                    error = new Error { message = "Amount string cannot be parsed" },
                    success = false
                };
                return error;
            }
            try
            {

                // Boolean.Parse accepts only true or false, ignoring case and surrounding white
                // space; a missing or different value throws and ends in the general catch, which
                // returns null.
                SrPago.ApiKey = ConfigurationManager.AppSettings.Get("ApiKey");
                SrPago.ApiSecret = ConfigurationManager.AppSettings.Get("ApiSecret");
                SrPago.LiveMode = Boolean.Parse(ConfigurationManager.AppSettings.Get("LiveMode"));
                // Keys are the charge fields passed to ChargesService.Create: amount goes as the
                // parsed decimal, source carries the caller's token unchanged, and reference is a
                // new Guid in the N format of 32 hex digits without hyphens, so two charges with
                // identical inputs still carry different references.
                var chargeParams = new Dictionary<string, object>
                {
                  {"amount", decAmount},
                  {"description", description},
                  {"reference", Guid.NewGuid().ToString("N")},
                  {"source", token},
                  {"metadata", mapToMetadata() }
                };

                ChargesService charges = new ChargesService();
                // Awaited on the pool thread started by ChargeCustomerAction; an
                // InvalidParamException or SrPagoException is caught by its matching clause below,
                // and anything else by the last one.
                var charge = await charges.Create(chargeParams);
                return charge;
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
            // Reached only after a catch block, since the try returns on every path that
            // completes.
            return null;
        }

        /// <summary>
        /// Supplies the metadata entry as one verbatim JSON string; inside the @ literal each
        /// doubled quote stands for a single double-quote character.
        /// </summary>
        private static string mapToMetadata()
        {

            // The text is constant, so every charge sends identical metadata whatever the
            // customer, token, amount or description; it is passed as a string, not as a parsed
            // object.
            return @"{
                        ""salesTax"": ""160.00"",
                        ""browserCookie"": ""session=743663;"",
                        ""orderMessage"": ""No tocar el timbre, esperare afuera"",
                        ""billing"": {
                            ""billingEmailAddress"": ""cliente@correo.example"",
                            ""billingFirstName-D"": ""Carlos"",
                            ""billingMiddleName-D"": ""Luis"",
                            ""billingLastName-D"": ""Ramos"",
                            ""billingAddress-D"": ""Calle Ejemplo 10"",
                            ""billingAddress2-D"": ""Centro"",
                            ""billingCity-D"": ""CDMX"",
                            ""billingState-D"": ""DF"",
                            ""billingPostalCode-D"": ""01000"",
                            ""billingCountry-D"": ""MEX"",
                            ""billingPhoneNumber-D"": ""55501234"",
                            ""creditCardAuthorizedAmount-D"": ""2000.00""
                        },
                        ""giftCards"": {""giftCard"": [
                            {
                                ""giftCardNumber"": ""ABC1234567890"",
                                ""giftCardAmount"": ""10.95""
                            },
                            {
                                ""giftCardNumber"": ""JKL09876543231"",
                                ""giftCardAmount"": ""15.30""
                            }
                        ]},
                        ""coupons"": {""coupon"": [
                            {
                                ""couponCode"": ""011293674310"",
                                ""couponAmount"": ""50.00""
                            },
                            {
                                ""couponCode"": ""704757305096"",
                                ""couponAmount"": ""70.00""
                            }
                        ]},
                        ""promotions"": {""promotion"": [
                            {
                                ""promotionCode"": ""P0001"",
                                ""promotionAmount"": ""100.00""
                            },
                            {
                                ""promotionCode"": ""P0002"",
                                ""promotionAmount"": ""50.00""
                            }
                        ]},
                        ""certificates"": {""certificate"": [{
                            ""certificateUsedValue"": ""76"",
                            ""certificatePromoCode"": ""07689"",
                            ""certificatePinCode"": ""65588"",
                            ""certificateLoyaltyMemberId"": ""88766445"",
                            ""certificateLoyaltyProgramCode"": ""867e548"",
                            ""certificateIssueReasonCode"": ""asdfg"",
                            ""certificateIssueLocation"": ""web"",
                            ""certificateIssueDate"": ""2015-07-03"",
                            ""certificateInitialValue"": ""100"",
                            ""certificateExpirationDate"": ""2016-01-01"",
                            ""certificateId"": ""66769"",
                            ""certificateCurrentValue"": ""24""
                        }]},
                        ""member"": {
                            ""memberLoggedIn"": ""Si/No"",
                            ""memberId"": ""TBI23457"",
                            ""membershipDate"": ""2010-02-12"",
                            ""memberFullName"": ""Laura Ortiz Vega"",
                            ""memberFirstName"": ""Laura"",
                            ""memberMiddleName"": ""Ortiz"",
                            ""memberLastName"": ""Vega"",
                            ""memberEmailAddress"": ""laura.ortiz@correo.example"",
                            ""memberAddressLine1"": ""123 Main St"",
                            ""memberAddressLine2"": ""main"",
                            ""memberCity"": ""Chicago"",
                            ""memberState"": ""IL"",
                            ""memberCountry"": ""US"",
                            ""memberPostalCode"": ""60601"",
                            ""membershipLevel"": ""3"",
                            ""membershipStatus"": ""activo"",
                            ""latitude"": ""19"",
                            ""longitude"": ""19"",
                            ""memberPhone"": ""312-555-0100""
                        },
                        ""shipping"": {
                            ""shippingCharges"": ""100.50"",
                            ""shippingFirstName"": ""Carlos"",
                            ""shippingMiddleName"": ""Andres"",
                            ""shippingLastName"": ""Ramos"",
                            ""shippingEmailAddress"": ""envio@correo.example"",
                            ""shippingAddress"": ""a"",
                            ""shippingAddress2"": ""b"",
                            ""shippingCity"": ""s"",
                            ""shippingState"": ""Chicago"",
                            ""shippingPostalCode"": ""12345"",
                            ""shippingCountry"": ""MEX"",
                            ""shippingPhoneNumber"": ""55501234"",
                            ""shippingMethod"": ""mail"",
                            ""shippingDeadline"": ""2015-08-01""
                        },
                        ""items"": {""item"": [
                            {
                                ""itemNumber"": ""193487654"",
                                ""itemDescription"": ""iPhone 6 32gb"",
                                ""itemPrice"": ""599.00"",
                                ""itemQuantity"": ""1"",
                                ""itemMeasurementUnit"": ""Pza"",
                                ""itemBrandName"": ""Apple"",
                                ""itemCategory"": ""Electronics"",
                                ""itemTax"": ""12.95""
                            },
                            {
                                ""itemNumber"": ""193487654"",
                                ""itemDescription"": ""iPhone 6 64gb"",
                                ""itemPrice"": ""599.00"",
                                ""itemQuantity"": ""2"",
                                ""itemMeasurementUnit"": ""Pza"",
                                ""itemBrandName"": ""Samsung"",
                                ""itemCategory"": ""Electronics"",
                                ""itemTax"": ""12.95""
                            }
                        ]},
                        ""dispatchers"": {""dispatcher"": [{
                            ""dispatcherId"": ""193487654"",
                            ""dispatcherName"": ""Pedro"",
                            ""dispatcherLastName"": ""Soto""
                        }]},
                        ""retail"": {
                            ""initialSalesRep"": ""Miguel Soto"",
                            ""initialSalesRepDeviceId"": ""43r2e02dkewf2"",
                            ""initialSalesRepId"": ""1314"",
                            ""finalSalesRep"": ""Miguel Soto"",
                            ""finalSalesRepDeviceId"": ""43r2e02dkewf2"",
                            ""finalSalesRepId"": ""1314"",
                            ""salesChannel"": ""Abarrotes, Vinos, Licores, "",
                            ""referralCode"": ""CFB2010""
                        },
                        ""inauth"": {""inauthTransactionId"": ""<ESTA INFORMACIÓN TENDRÁ AL INTEGRAR SERVICIO ADICIONAL>""}
                    }
                    ";
        }
    }
}
