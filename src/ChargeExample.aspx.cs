/*
 * Charges a card token through the SrPago charges service and reports the outcome to client script
 * as a short text string. MakePaymentAction blocks on the asynchronous MakePaymentWithToken and
 * turns its ChargesResponse into "Error: ..." or "Success AuthCode: ...". MakePaymentWithToken
 * checks the amount, copies credentials and live mode from appSettings into SrPago's static
 * settings, and builds the charge dictionary with the fixed metadata JSON from mapToMetadata. It
 * then calls ChargesService.Create. A failure comes back either as a response whose error holds a
 * message, or as null after a caught exception.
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


namespace GardeRix
{
  public class ChargeExample : Page
  {
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// As a static [WebMethod] on a Page, this can be called from client script as an ASP.NET page
    /// method, with arguments matched by parameter name.
    /// </summary>
    [WebMethod]
    public static string MakePaymentAction(string TokenCard, string amount, string description)
    {
      // Task.Run runs the async call on the thread pool, and GetAwaiter().GetResult() blocks the
      // request thread until the charge finishes, so this method can return a plain string.
      var result = Task.Run(async () => {
        var payResponse = await MakePaymentWithToken(TokenCard, amount, description);
        return payResponse;
      }).GetAwaiter().GetResult();
      // Null only comes from the catch path of MakePaymentWithToken; a set error comes from the
      // local amount check or from the service response. Example: amount "abc" returns "Error:
      // Amount string cannot be parsed".
      if (result == null)
        return "Error: Payment could not be processed";
      if (result.error != null)
        return "Error: " + result.error.message;
      else
        return "Success AuthCode: " + result.result.authorization_code;
    }

    public static async Task<ChargesResponse> MakePaymentWithToken(string token, string amount, string description)
    {
      decimal decAmount;
      // decimal.TryParse reads the amount with the current culture; null, empty or non-numeric
      // text fails here, before any SrPago setting is touched or any request is sent.
      if(!decimal.TryParse(amount, out decAmount)){
        // The parse failure is shaped like a service error, with success false, so the caller
        // prints its message.
        var error = new ChargesResponse {
          error = new SrPagoApi.Response.Error {
            message = "Amount string cannot be parsed"
          },
          success = false
        };
        return error;
      }

      try
      {
        // Key, secret and mode are read from appSettings on every call and assigned to SrPago's
        // static properties before the service is created.
        SrPago.ApiKey = ConfigurationManager.AppSettings.Get("ApiKey");
        SrPago.ApiSecret = ConfigurationManager.AppSettings.Get("ApiSecret");
        // Boolean.Parse accepts only true or false, in any letter case; a missing or different
        // value throws, and the general catch then turns the call into a null result.
        SrPago.LiveMode = Boolean.Parse(ConfigurationManager.AppSettings.Get("LiveMode"));

        var metaData = mapToMetadata();

        // Fields for ChargesService.Create: amount is the parsed decimal, source is the card
        // token, metadata is a JSON string, and reference is a fresh GUID in "N" format (32 hex
        // digits without hyphens) on every call.
        var chargeParams = new Dictionary<string, object> {
          {"amount", decAmount},
          {"description", description},
          // ReferenceId should be unique.
          {"reference", Guid.NewGuid().ToString("N")},
          {"source", token},
          {"metadata", metaData}
        };

        var charges = new ChargesService();
        // The service response is returned as is, whether or not it carries an error.
        var charge = await charges.Create(chargeParams);

        return charge;
      }
      catch (InvalidParamException e)
      {
        // Every handler only writes the message and stack trace to the console and falls through
        // to the null return, so no exception reaches MakePaymentAction.
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine(e.StackTrace);
      }
      catch (SrPagoException e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine(e.StackTrace);
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine(e.StackTrace);
      }

      return null;
    }

    /// <summary>
    /// Returns one constant JSON document of sample order data (billing, shipping, items, member,
    /// retail and other sections), the same for every charge whatever the token or amount. In the
    /// verbatim string each doubled quote is a single quote character, and the indentation and line
    /// breaks are part of the sent text.
    /// </summary>
    private static String mapToMetadata()
    {
      return @"{
					    ""salesTax"": ""160.00"",
					    ""browserCookie"": ""session=743663;"",
					    ""orderMessage"": ""No tocar el timbre, esperare afuera"",
					    ""billing"": {
					        ""billingEmailAddress"": ""buyer@shop.example"",
					        ""billingFirstName-D"": ""Juan"",
					        ""billingMiddleName-D"": ""Antonio"",
					        ""billingLastName-D"": ""Perez"",
					        ""billingAddress-D"": ""Calle Uno 1"",
					        ""billingAddress2-D"": ""Centro"",
					        ""billingCity-D"": ""CDMX"",
					        ""billingState-D"": ""DF"",
					        ""billingPostalCode-D"": ""01000"",
					        ""billingCountry-D"": ""MEX"",
					        ""billingPhoneNumber-D"": ""87654321"",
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
					        ""memberFullName"": ""Ana Lopez Ruiz"",
					        ""memberFirstName"": ""Ana"",
					        ""memberMiddleName"": ""Lopez"",
					        ""memberLastName"": ""Ruiz"",
					        ""memberEmailAddress"": ""member@shop.example"",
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
					        ""memberPhone"": ""312-555-5555""
					    },
					    ""shipping"": {
					        ""shippingCharges"": ""100.50"",
					        ""shippingFirstName"": ""Juan"",
					        ""shippingMiddleName"": ""Pablo"",
					        ""shippingLastName"": ""Perez"",
					        ""shippingEmailAddress"": ""shipping@shop.example"",
					        ""shippingAddress"": ""a"",
					        ""shippingAddress2"": ""b"",
					        ""shippingCity"": ""s"",
					        ""shippingState"": ""Chicago"",
					        ""shippingPostalCode"": ""12345"",
					        ""shippingCountry"": ""MEX"",
					        ""shippingPhoneNumber"": ""87654321"",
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
					        ""dispatcherLastName"": ""Ramos""
					    }]},
					    ""retail"": {
					        ""initialSalesRep"": ""Luis Diaz"",
					        ""initialSalesRepDeviceId"": ""43r2e02dkewf2"",
					        ""initialSalesRepId"": ""1314"",
					        ""finalSalesRep"": ""Luis Diaz"",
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
