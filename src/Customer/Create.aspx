<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="GardeRix.Customer.Create" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>Register a customer</h1>
    <p>Name <input id="name" /></p>
    <p>Email <input id="email" type="email" /></p>
    <button type="button" onclick="callPage('CreateCustomerAction', {name: 'name', email: 'email'}, 'answer')">Register</button>
    <p id="answer"></p>
</asp:Content>
