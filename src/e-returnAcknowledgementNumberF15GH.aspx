<%@ Page Title="Acknowledgment Form 15G/15H" Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" CodeFile="e-returnAcknowledgementNumberF15GH.aspx.cs" Inherits="AcknowledgementNumberF15GH_eReturnAcknowledgementNumberF15GH" %>
<%@ MasterType VirtualPath="~/Site.master" %>

<asp:Content ID="cntMain" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="pnlAcknowledge" runat="server">
        <asp:RadioButton ID="rdbF15G" runat="server" GroupName="FormType" Text="Form 15G" Checked="true" AutoPostBack="true" OnCheckedChanged="rdbF15G_CheckedChanged" />
        <asp:RadioButton ID="rdbF15H" runat="server" GroupName="FormType" Text="Form 15H" AutoPostBack="true" OnCheckedChanged="rdbF15G_CheckedChanged" />
        <table>
            <tr>
                <th>Quarter</th>
                <th>Original RRR No.(PRN)/Token No.</th>
                <th>Filed Date (dd/MM/yyyy)</th>
                <th></th>
            </tr>
            <tr>
                <td>Quarter 1</td>
                <td><asp:TextBox ID="txtQ1AckNo" runat="server" /></td>
                <td><asp:TextBox ID="txtQ1AckFiledDate" runat="server" /></td>
                <td>
                    <asp:Button ID="btnCorrQ1" runat="server" Text="Correction" OnClick="btnCorrQ1_Click" />
                    <asp:HiddenField ID="hdnQuarter1" runat="server" />
                    <asp:HiddenField ID="hdnQ1RRRNo" runat="server" />
                    <asp:HiddenField ID="hdnQuarter1EreturnDate" runat="server" />
                </td>
            </tr>
            <tr>
                <td>Quarter 2</td>
                <td><asp:TextBox ID="txtQ2AckNo" runat="server" /></td>
                <td><asp:TextBox ID="txtQ2AckFiledDate" runat="server" /></td>
                <td>
                    <asp:Button ID="btnCorrQ2" runat="server" Text="Correction" OnClick="btnCorrQ2_Click" />
                    <asp:HiddenField ID="hdnQuarter2" runat="server" />
                    <asp:HiddenField ID="hdnQ2RRRNo" runat="server" />
                    <asp:HiddenField ID="hdnQuarter2EreturnDate" runat="server" />
                </td>
            </tr>
            <tr>
                <td>Quarter 3</td>
                <td><asp:TextBox ID="txtQ3AckNo" runat="server" /></td>
                <td><asp:TextBox ID="txtQ3AckFiledDate" runat="server" /></td>
                <td>
                    <asp:Button ID="btnCorrQ3" runat="server" Text="Correction" OnClick="btnCorrQ3_Click" />
                    <asp:HiddenField ID="hdnQuarter3" runat="server" />
                    <asp:HiddenField ID="hdnQ3RRRNo" runat="server" />
                    <asp:HiddenField ID="hdnQuarter3EreturnDate" runat="server" />
                </td>
            </tr>
            <tr>
                <td>Quarter 4</td>
                <td><asp:TextBox ID="txtQ4AckNo" runat="server" /></td>
                <td><asp:TextBox ID="txtQ4AckFiledDate" runat="server" /></td>
                <td>
                    <asp:Button ID="btnCorrQ4" runat="server" Text="Correction" OnClick="btnCorrQ4_Click" />
                    <asp:HiddenField ID="hdnQuarter4" runat="server" />
                    <asp:HiddenField ID="hdnQ4RRRNo" runat="server" />
                    <asp:HiddenField ID="hdnQuarter4EreturnDate" runat="server" />
                </td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:HiddenField ID="hdnFormType" runat="server" />
        <asp:HiddenField ID="hdnFinYear" runat="server" />
        <asp:HiddenField ID="hdnRevAckID" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pnlCorrAcknowledge" runat="server" Visible="false">
        <h3><asp:Label ID="lblCorrQuarter" runat="server" /></h3>
        <table>
            <tr>
                <td>Revised RRR No.</td>
                <td><asp:TextBox ID="txtCorrAck" runat="server" /></td>
            </tr>
            <tr>
                <td>Filed Date (dd/MM/yyyy)</td>
                <td><asp:TextBox ID="txtCorrAckDate" runat="server" /></td>
            </tr>
        </table>
        <asp:Button ID="btnCorrSave" runat="server" Text="Save" OnClick="btnCorrSave_Click" />
        <asp:Button ID="txtCorrClose" runat="server" Text="Close" OnClick="txtCorrClose_Click" />
        <asp:HiddenField ID="hdnAckNoRevID" runat="server" Value="0" />
        <table id="tblrptcorr" runat="server">
            <tr>
                <td>
                    <asp:Repeater ID="rptrCorrAcknowledge" runat="server" OnItemDataBound="rptrCorrAcknowledge_ItemDataBound" OnItemCommand="rptrCorrAcknowledge_ItemCommand">
                        <HeaderTemplate>
                            <table>
                                <tr>
                                    <th>Revised RRR No.</th>
                                    <th>Filed Date</th>
                                    <th></th>
                                </tr>
                        </HeaderTemplate>
                        <ItemTemplate>
                                <tr>
                                    <td><%# Server.HtmlEncode((string)Eval("RevNum")) %></td>
                                    <td><%# Eval("RevFiledDate") %></td>
                                    <td><asp:LinkButton ID="btnEdit" runat="server" Text="Edit" CommandName="LoadData" CommandArgument='<%# Eval("AcknorevID") + "-" + Eval("ReviseNumber") %>' /></td>
                                </tr>
                        </ItemTemplate>
                        <FooterTemplate>
                            </table>
                        </FooterTemplate>
                    </asp:Repeater>
                </td>
            </tr>
        </table>
    </asp:Panel>
</asp:Content>
