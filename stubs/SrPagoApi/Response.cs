// Stand-in for the SrPagoApi library's responses (see SrPago.cs): the fields the site reads.
using System.Collections.Generic;

namespace SrPagoApi.Response
{
    public class Error
    {
        public string code { get; set; }
        public string message { get; set; }
    }

    public class ApiResponse
    {
        public bool success { get; set; }
        public Error error { get; set; }
    }

    public class ApiResponse<T> : ApiResponse
    {
        public T result { get; set; }
    }

    public class CustomerResponse : ApiResponse<Customer> { }
    public class CustomerCardResponse : ApiResponse<Card> { }
    public class CustomerListResponse : ApiResponse<CustomerList> { }
    public class ChargesResponse : ApiResponse<Charge> { }
    public class TerminalResponse : ApiResponse<List<Terminal>> { }
    public class PaymentResponse : ApiResponse<Payment> { }

    public class Customer
    {
        public string id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public bool active { get; set; }
        public List<Card> cards { get; set; }
    }

    public class Card
    {
        public string token { get; set; }
    }

    public class CustomerList
    {
        public List<Customer> customers { get; set; }
    }

    public class Charge
    {
        public string id { get; set; }
        public decimal amount { get; set; }
        public string authorization_code { get; set; }
    }

    public class Terminal
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    public class Payment
    {
        public string id { get; set; }
        public decimal amount { get; set; }
        public string reference { get; set; }
        public string description { get; set; }
        public string status { get; set; }
    }
}
