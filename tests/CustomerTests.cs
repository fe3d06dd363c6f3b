/*
 * Drives the customer pages of the running site as one visitor. xUnit builds a new class instance
 * for each test, so each test gets its own Site, with fresh cookies and a fresh suffix. Customers
 * stay on the site between tests, so tests that must find one again add the suffix to its name and
 * read its id from the customer list.
 */
namespace GardeRix.Tests;

public class CustomerTests
{
    private readonly Site site = new();
    /// <summary>
    /// Eight hex characters of a new GUID, such as 3f9a1c07. Names that carry it match only this
    /// test's row when RegisterCustomer scans a list that still holds other tests' customers.
    /// </summary>
    private readonly string unique = Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public async Task CreateRegistersEachCustomer()
    {
        // No suffix is needed here, because repeating a name still registers a new customer.
        Assert.Equal("Success: Customer Ana was registered.", await site.CreateCustomer("Ana"));
        Assert.Equal("Success: Customer Luis was registered.", await site.CreateCustomer("Luis"));
    }

    [Fact]
    public async Task CreateWithoutNameIsAnError()
    {
        Assert.StartsWith("Error: ", await site.CreateCustomer(""));
    }

    [Fact]
    public async Task ListShowsEveryCustomerWithItsLinks()
    {
        var first = await site.RegisterCustomer("Eva" + unique);
        var second = await site.RegisterCustomer("Raul" + unique);
        // Guards the scraping. When the pattern finds no row, Groups[1].Value is empty for both
        // ids, and they would compare equal.
        Assert.NotEqual(first, second);
        var list = await site.Get("Customer/Principal.aspx");
        foreach (var id in new[] { first, second })
            foreach (var page in new[] { "View.aspx", "Card/Create.aspx", "Charge.aspx" })
                Assert.Contains("href=\"" + page + "?id=" + id + "\"", list);
    }

    [Fact]
    public async Task ViewShowsTheCustomer()
    {
        // The leading <b> checks that the name is shown HTML-encoded. Assert.Matches takes a
        // regex, so any text the label id carries before lbName still matches.
        var id = await site.RegisterCustomer("<b>Sara" + unique);
        var view = await site.Get("Customer/View.aspx?id=" + id);
        Assert.Matches("lbName\">&lt;b&gt;Sara" + unique + "<", view);
        Assert.Matches("lbEmail\">&lt;b&gt;Sara" + unique + "@example.test<", view);
        Assert.Matches("lbActive\">SI<", view);
    }

    [Fact]
    public async Task PagesOfAnUnknownCustomerShowTheError()
    {
        foreach (var page in new[] { "View.aspx", "Card/Create.aspx", "Charge.aspx" })
            Assert.Contains("Error: Customer could not be retrieved", await site.Get("Customer/" + page + "?id=unknown"));
    }

    [Fact]
    public async Task CardsAddedByTokenShowOnViewAndCharge()
    {
        var id = await site.RegisterCustomer("<b>Tomas" + unique);
        Assert.Contains("&lt;b&gt;Tomas" + unique, await site.Get("Customer/Card/Create.aspx?id=" + id));
        // These posts carry no customer id. They share only the Site's cookies with the GET above,
        // which opened this customer's page. An empty token must fail while a real one succeeds.
        Assert.Equal("Error: Card could not be saved", await site.Call("Customer/Card/Create.aspx", "PostCustomerCardAction", new { TokenCard = "" }));
        foreach (var token in new[] { "tok_a" + unique, "tok_b" + unique })
            Assert.Equal("Success", await site.Call("Customer/Card/Create.aspx", "PostCustomerCardAction", new { TokenCard = token }));

        var view = await site.Get("Customer/View.aspx?id=" + id);
        var charge = await site.Get("Customer/Charge.aspx?id=" + id);
        foreach (var token in new[] { "tok_a" + unique, "tok_b" + unique })
        {
            Assert.Contains("<td>" + token + "</td>", view);
            Assert.Contains("<option value=\"" + token + "\">", charge);
        }
        Assert.Contains("&lt;b&gt;Tomas" + unique, charge);
    }

    [Fact]
    public async Task ChargeOfASavedCardAnswersItsAuthCodeOrTheError()
    {
        var id = await site.RegisterCustomer("Marta" + unique);
        await site.Get("Customer/Card/Create.aspx?id=" + id);
        await site.Call("Customer/Card/Create.aspx", "PostCustomerCardAction", new { TokenCard = "tok_" + unique });

        Task<string> Charge(string amount) =>
            site.Call("Customer/Charge.aspx", "ChargeCustomerAction", new { token = "tok_" + unique, amount, description = "Order" });
        // The payment service formats the auth code as the six-digit charge id, such as 000042,
        // which \w+ matches.
        Assert.Matches("^Success AuthCode: \\w+$", await Charge("150.50"));
        Assert.Equal("Error: Amount string cannot be parsed", await Charge("abc"));
        // Zero is a number, so it gets past the parse message and is refused further on. Only the
        // Error prefix is checked for it.
        Assert.StartsWith("Error: ", await Charge("0"));
        Assert.Equal("Error: Payment could not be processed",
            await site.Call("Customer/Charge.aspx", "ChargeCustomerAction", new { token = "", amount = "10", description = "Order" }));
    }

    [Fact]
    public async Task EditOpens()
    {
        Assert.Contains("<h1>Edit a customer</h1>", await site.Get("Customer/Edit.aspx"));
    }
}
