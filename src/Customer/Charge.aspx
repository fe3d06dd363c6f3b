<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="Charge.aspx.cs" Inherits="GardeRix.Customer.Charge" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>Charge <asp:Label ID="lbCustomerName" runat="server" /></h1>
    <form id="form1" runat="server">
        <p>Card <asp:DropDownList ID="ddCards" runat="server" ClientIDMode="Static" DataTextField="token" DataValueField="token" /></p>
        <p>Amount <input id="amount" /></p>
        <p>Description <input id="description" /></p>
        <button type="button" onclick="callPage('ChargeCustomerAction', {token: 'ddCards', amount: 'amount', description: 'description'}, 'answer')">Charge</button>
        <p id="answer"></p>
    </form>
</asp:Content>
