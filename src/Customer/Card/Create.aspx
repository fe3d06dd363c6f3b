<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="GardeRix.Customer.Card.Create" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>Add a card to <asp:Label ID="lbCustomerName" runat="server" /></h1>
    <p>Card token <input id="token" /></p>
    <button type="button" onclick="callPage('PostCustomerCardAction', {TokenCard: 'token'}, 'answer')">Add card</button>
    <p id="answer"></p>
</asp:Content>
