// Stand-in for the SrPagoApi library's services and the gateway behind them (see SrPago.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using SrPagoApi.Response;

namespace SrPagoApi
{
    public class CustomerService
    {
        private static readonly List<Customer> customers = new List<Customer>();

        public Task<CustomerResponse> Create(Dictionary<string, object> parameters)
        {
            SrPago.Authenticate();
            var customer = new Customer
            {
                name = SrPago.Required(parameters, "name").ToString(),
                email = SrPago.Required(parameters, "email").ToString(),
                id = "cus_" + SrPago.NextId(),
                active = true,
                cards = new List<Card>()
            };
            lock (customers) customers.Add(customer);
            return SrPago.Answer<CustomerResponse, Customer>(customer);
        }

        public Task<CustomerResponse> Retreive(string id)
        {
            SrPago.Authenticate();
            var customer = Find(id);
            if (customer == null)
                return SrPago.Refuse<CustomerResponse>("NotFound", "Customer " + id + " not found");
            return SrPago.Answer<CustomerResponse, Customer>(customer);
        }

        public Task<CustomerListResponse> List()
        {
            SrPago.Authenticate();
            lock (customers)
                return SrPago.Answer<CustomerListResponse, CustomerList>(new CustomerList { customers = new List<Customer>(customers) });
        }

        public Task<CustomerCardResponse> PostCustomerCard(string token, string customerId)
        {
            SrPago.Authenticate();
            if (String.IsNullOrEmpty(token))
                throw new InvalidParamException("Parameter token is required");
            var customer = Find(customerId);
            if (customer == null)
                return SrPago.Refuse<CustomerCardResponse>("NotFound", "Customer " + customerId + " not found");
            var card = new Card { token = token };
            lock (customers) customer.cards.Add(card);
            return SrPago.Answer<CustomerCardResponse, Card>(card);
        }

        private static Customer Find(string id)
        {
            lock (customers) return customers.Find(c => c.id == id);
        }
    }

    public class ChargesService
    {
        private static readonly List<Charge> charges = new List<Charge>();

        public Task<ChargesResponse> Create(Dictionary<string, object> parameters)
        {
            SrPago.Authenticate();
            var amount = Convert.ToDecimal(SrPago.Required(parameters, "amount"));
            SrPago.Required(parameters, "source");
            if (amount <= 0)
                return SrPago.Refuse<ChargesResponse>("InvalidAmount", "Amount must be greater than zero");
            var id = SrPago.NextId();
            var charge = new Charge { id = "ch_" + id, amount = amount, authorization_code = id.ToString("D6") };
            lock (charges) charges.Add(charge);
            return SrPago.Answer<ChargesResponse, Charge>(charge);
        }
    }

    public class TerminalService
    {
        public Task<TerminalResponse> Get()
        {
            SrPago.Authenticate();
            var terminals = new List<Terminal> { new Terminal { id = "term_1", name = "Stand-in terminal" } };
            return SrPago.Answer<TerminalResponse, List<Terminal>>(terminals);
        }
    }

    public class PaymentService
    {
        private static readonly List<Payment> payments = new List<Payment>();

        public Task<PaymentResponse> Create(Dictionary<string, object> parameters)
        {
            SrPago.Authenticate();
            decimal amount;
            if (!decimal.TryParse(SrPago.Required(parameters, "amount").ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0)
                return SrPago.Refuse<PaymentResponse>("InvalidAmount", "Amount must be a number greater than zero");
            var payment = new Payment
            {
                id = "pay_" + SrPago.NextId(),
                amount = amount,
                reference = SrPago.Required(parameters, "reference").ToString(),
                description = parameters.ContainsKey("description") ? parameters["description"] as string : null,
                status = "pending"
            };
            lock (payments) payments.Add(payment);
            return SrPago.Answer<PaymentResponse, Payment>(payment);
        }
    }
}
