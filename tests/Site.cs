using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace GardeRix.Tests;

// The running site (run.sh starts it at http://127.0.0.1:8080/), seen as one visitor with its cookies.
public class Site
{
    private readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/")
    };

    public async Task<string> Get(string path)
    {
        var response = await http.GetAsync(path);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    // Posts to a page method as the page's script does and answers its "d".
    public async Task<string> Call(string page, string method, object parameters)
    {
        var body = new StringContent(JsonSerializer.Serialize(parameters), Encoding.UTF8, "application/json");
        var response = await http.PostAsync(page + "/" + method, body);
        response.EnsureSuccessStatusCode();
        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        return json.RootElement.GetProperty("d").GetString()!;
    }

    public async Task<string> CreateCustomer(string name)
    {
        return await Call("Customer/Create.aspx", "CreateCustomerAction", new { name, email = name + "@example.test" });
    }

    // Registers a customer under a name of its own and answers the id that the customer list links to.
    public async Task<string> RegisterCustomer(string name)
    {
        Assert.StartsWith("Success", await CreateCustomer(name));
        var list = await Get("Customer/Principal.aspx");
        return Regex.Match(list, "<td>" + WebUtility.HtmlEncode(name) + "</td>.*?View\\.aspx\\?id=([^\"]+)", RegexOptions.Singleline).Groups[1].Value;
    }
}
