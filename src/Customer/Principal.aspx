<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="Principal.aspx.cs" Inherits="GardeRix.Customer.Principal" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>Customers</h1>
    <form id="form1" runat="server">
        <asp:GridView ID="grCustomers" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="name" HeaderText="Name" />
                <asp:BoundField DataField="email" HeaderText="Email" />
                <asp:HyperLinkField Text="View" DataNavigateUrlFields="id" DataNavigateUrlFormatString="View.aspx?id={0}" />
                <asp:HyperLinkField Text="Add a card" DataNavigateUrlFields="id" DataNavigateUrlFormatString="Card/Create.aspx?id={0}" />
                <asp:HyperLinkField Text="Charge" DataNavigateUrlFields="id" DataNavigateUrlFormatString="Charge.aspx?id={0}" />
            </Columns>
        </asp:GridView>
    </form>
</asp:Content>
