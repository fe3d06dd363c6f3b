<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="GardeRix.Customer.Edit" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>Edit a customer</h1>
</asp:Content>
