<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="ChargeExample.aspx.cs" Inherits="GardeRix.ChargeExample" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>Charge a card token</h1>
    <p>Card token <input id="token" /></p>
    <p>Amount <input id="amount" /></p>
    <p>Description <input id="description" /></p>
    <button type="button" onclick="callPage('MakePaymentAction', {TokenCard: 'token', amount: 'amount', description: 'description'}, 'answer')">Charge</button>
    <p id="answer"></p>
</asp:Content>
