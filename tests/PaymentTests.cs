/*
 * Calls the two example payment pages and the terminal page through their page methods.
 * ChargeToken and ChargeWithFee fill in fixed order fields, so only the token, amount or fee
 * varies. Terminal parses the returned "d" string as JSON, because that page answers with a
 * serialized response holding result or error, where the other pages answer plain text.
 */
using System.Text.Json;

namespace GardeRix.Tests;

public class PaymentTests
{
    private readonly Site site = new();

    private Task<string> ChargeToken(string token, string amount) =>
        site.Call("ChargeExample.aspx", "MakePaymentAction", new { TokenCard = token, amount, description = "Order" });

    private Task<string> ChargeWithFee(string feeAmount) =>
        site.Call("ConnectExample.aspx", "MakePaymentAction", new
        {
            TokenCard = "tok_connect", amount = "200", description = "Order", connectFeeAmount = feeAmount, connectUser = "shop",
            connectFeeUser = "market", connectType = "fixed", connectFeeReference = "FEE1", connectFeeDescription = "Market fee"
        });

    private async Task<JsonElement> Terminal(string method, object parameters) =>
        JsonDocument.Parse(await site.Call("Terminal/Create.aspx", method, parameters)).RootElement;

    [Fact]
    public async Task ChargeExampleAnswersANewAuthCodeForEachToken()
    {
        var first = await ChargeToken("tok_one", "120.00");
        var second = await ChargeToken("tok_two", "80");
        Assert.Matches("^Success AuthCode: \\w+$", first);
        Assert.Matches("^Success AuthCode: \\w+$", second);
        // Each charge takes the next id from one shared counter in the payment service, so two
        // charges cannot share an auth code.
        Assert.NotEqual(first, second);
    }

    [Fact]
    public async Task ChargeExampleRefusesAnAmountThatIsNotANumber()
    {
        Assert.Equal("Error: Amount string cannot be parsed", await ChargeToken("tok_one", "ten"));
    }

    [Fact]
    public async Task ConnectExampleChargesWithAFeeAndRefusesAFeeThatIsNotANumber()
    {
        Assert.Matches("^Success AuthCode: \\w+$", await ChargeWithFee("15.5"));
        // The fee amount is parsed separately from the charge amount and has its own message.
        Assert.Equal("Error: Connect fee amount string cannot be parsed", await ChargeWithFee("fee"));
    }

    [Fact]
    public async Task TerminalsAreListedAsJson()
    {
        var terminals = (await Terminal("GetTerminalsAction", new { })).GetProperty("result");
        Assert.NotEmpty(terminals.EnumerateArray().Select(t => t.GetProperty("id").GetString()));
    }

    [Fact]
    public async Task PaymentToATerminalAnswersTheNewPaymentOrTheError()
    {
        var payment = (await Terminal("CreatePaymentAction", new { amount = "99.90", referenceNumber = "R-17", referenceDescription = "Table 4" }))
            .GetProperty("result");
        // 99.90 is read with the invariant culture, so the decimal point works whatever culture
        // the server runs under.
        Assert.Equal(99.90m, payment.GetProperty("amount").GetDecimal());
        Assert.Equal("R-17", payment.GetProperty("reference").GetString());

        var refused = await Terminal("CreatePaymentAction", new { amount = "-5", referenceNumber = "R-18", referenceDescription = "Table 5" });
        // -5 is refused with a message that names the amount. The case-insensitive check accepts
        // "Amount" with a capital letter.
        Assert.Contains("amount", refused.GetProperty("error").GetProperty("message").GetString(), StringComparison.OrdinalIgnoreCase);
    }
}
