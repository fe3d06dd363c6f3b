<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="View.aspx.cs" Inherits="GardeRix.Customer.View" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>Customer</h1>
    <form id="form1" runat="server">
        <p>Name: <asp:Label ID="lbName" runat="server" /></p>
        <p>Email: <asp:Label ID="lbEmail" runat="server" /></p>
        <p>Active: <asp:Label ID="lbActive" runat="server" /></p>
        <h2>Cards</h2>
        <asp:GridView ID="gvCards" runat="server" />
    </form>
</asp:Content>
