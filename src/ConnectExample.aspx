<%@ Page Language="C#" MasterPageFile="~/Master.master" AutoEventWireup="true" CodeBehind="ConnectExample.aspx.cs" Inherits="GardeRix.ConnectExample" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h1>Charge a card token with a connect fee</h1>
    <p>Card token <input id="token" /></p>
    <p>Amount <input id="amount" /></p>
    <p>Description <input id="description" /></p>
    <p>Connect user <input id="connectUser" /></p>
    <p>Connect type <input id="connectType" /></p>
    <p>Fee amount <input id="connectFeeAmount" /></p>
    <p>Fee user <input id="connectFeeUser" /></p>
    <p>Fee reference <input id="connectFeeReference" /></p>
    <p>Fee description <input id="connectFeeDescription" /></p>
    <button type="button" onclick="callPage('MakePaymentAction', {TokenCard: 'token', amount: 'amount', description: 'description',
        connectFeeAmount: 'connectFeeAmount', connectUser: 'connectUser', connectFeeUser: 'connectFeeUser', connectType: 'connectType',
        connectFeeReference: 'connectFeeReference', connectFeeDescription: 'connectFeeDescription'}, 'answer')">Charge</button>
    <p id="answer"></p>
</asp:Content>
