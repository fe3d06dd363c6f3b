<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="GardeRix.Index" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>GardeRix</h1>
    <ul>
        <li><a href="Customer/Principal.aspx">Customers</a></li>
        <li><a href="Customer/Create.aspx">Register a customer</a></li>
        <li><a href="Customer/Edit.aspx">Edit a customer</a></li>
        <li><a href="ChargeExample.aspx">Charge a card token</a></li>
        <li><a href="ConnectExample.aspx">Charge a card token with a connect fee</a></li>
        <li><a href="Terminal/Create.aspx">Terminals: list them and send a payment</a></li>
    </ul>
</asp:Content>
