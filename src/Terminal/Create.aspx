<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="GardeRix.Terminal.Create" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>Terminals</h1>
    <button type="button" onclick="callPage('GetTerminalsAction', {}, 'terminals')">List terminals</button>
    <pre id="terminals"></pre>
    <h2>Send a payment to a terminal</h2>
    <p>Amount <input id="amount" /></p>
    <p>Reference number <input id="referenceNumber" /></p>
    <p>Reference description <input id="referenceDescription" /></p>
    <button type="button" onclick="callPage('CreatePaymentAction', {amount: 'amount', referenceNumber: 'referenceNumber', referenceDescription: 'referenceDescription'}, 'payment')">Send payment</button>
    <pre id="payment"></pre>
</asp:Content>
