namespace GardeRix.Tests;

public class CustomerTests
{
    private readonly Site site = new();

    [Fact]
    public async Task CreateRegistersEachCustomer()
    {
        Assert.Equal("Success: Customer Ana was registered.", await site.CreateCustomer("Ana"));
        Assert.Equal("Success: Customer Luis was registered.", await site.CreateCustomer("Luis"));
    }

    [Fact]
    public async Task CreateWithoutNameIsAnError()
    {
        Assert.StartsWith("Error: ", await site.CreateCustomer(""));
    }
}
