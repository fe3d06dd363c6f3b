/*
 * Checks that the home page, fetched at the site root, carries the master page's Home link and a
 * link to each of the six pages.
 */
namespace GardeRix.Tests;

public class StartTests
{
    [Fact]
    public async Task IndexOpensInsideTheMasterPageWithLinksToEveryPage()
    {
        var html = await new Site().Get("/");
        Assert.Contains("<a href=\"/\">Home</a>", html);
        foreach (var page in new[] { "Customer/Principal.aspx", "Customer/Create.aspx", "Customer/Edit.aspx",
                                     "ChargeExample.aspx", "ConnectExample.aspx", "Terminal/Create.aspx" })
            Assert.Contains("href=\"" + page + "\"", html);
    }
}
