/*
 * Lets a user record, for each quarter, the original acknowledgement (RRR/PRN) number and filing
 * date of Form 15G or 15H returns for the selected branch, and keep a list of revised numbers for
 * each quarter. Page_Load checks license features, the financial year, the session branch and the
 * deductor count, then GetAcknowledgement fills the four quarter rows from Form15GFacade. Hidden
 * fields carry state between postbacks: hdnQuarterN holds a quarter's acknowledgement ID, and
 * hdnAckNoRevID holds the revision being edited, with 0 meaning a new one. The last character of
 * lblCorrQuarter is the quarter shown in the correction panel. Every call that takes a form ID
 * passes 1 when rdbF15G is checked and 2 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using Jalsano;
using System.Data;


public partial class AcknowledgementNumberF15GH_eReturnAcknowledgementNumberF15GH : BasePage
    {   

        #region Handle events and values across page directly

        /// <summary>
        /// Assign header css class
        /// </summary>
        /// <param name="sender">reference to the Object</param>
        /// <param name="e">Event Arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The theme stylesheet is added on every request, postbacks included, because controls
            // added to the header in code are not kept between requests.
            Literal l = new Literal
            {
                Text = @"<link href=""" + this.Page.ResolveUrl("~/App_Themes/Standard/" + Session["SelectTheme"].ToString()) + @"""  
            type=""text/css"" rel=""stylesheet"" />"
            };
            this.Page.Header.Controls.Add(l);
            // && binds tighter than ||, so this redirects when all six features are off for the
            // financial year, or when FinYear is before 2015 whatever the features. For example,
            // one feature on with FinYear "2016" stays on the page, while FinYear "2014" always
            // leaves.
            if (!ApplicationHelper.Current.License.Features[SessionHelper.Current.FinancialYear].AccessControls[WebLicense.Access.O14FORM15GHANDACK] &&
                !ApplicationHelper.Current.License.Features[SessionHelper.Current.FinancialYear].AccessControls[WebLicense.Access.O14PRNMODULE] &&
                !ApplicationHelper.Current.License.Features[SessionHelper.Current.FinancialYear].AccessControls[WebLicense.Access.AXPENPRN] &&
                !ApplicationHelper.Current.License.Features[SessionHelper.Current.FinancialYear].AccessControls[WebLicense.Access.OTCS15GH18] &&
                !ApplicationHelper.Current.License.Features[SessionHelper.Current.FinancialYear].AccessControls[WebLicense.Access.OTCS15GH17] &&
                !ApplicationHelper.Current.License.Features[SessionHelper.Current.FinancialYear].AccessControls[WebLicense.Access.OTAY1516]
                || Common.ConvertToInt(SessionHelper.Current.FinYear) < 2015)
            {
                // Response.Redirect with one argument ends the request, so nothing below runs for
                // a rejected user.
                Response.Redirect("~/Shared/Home.aspx");
            }
            // Setup runs only on the first load. Postbacks rely on control state and the hidden
            // quarter fields set here.
            if (!Page.IsPostBack)
            {
                if (!ApplicationHelper.Current.License.Features[SessionHelper.Current.FinancialYear].AccessControls[WebLicense.Access.AAUTHENTICATION])     //Check authorization of this pages
                {
                    Response.Redirect("~/Shared/Home.aspx");                 //if not authorized redirect to home
                }
                // Both a financial year and a selected branch are needed to load the data. Without
                // them the user is sent to login.
                if (!string.IsNullOrEmpty(SessionHelper.Current.FinYear) && SessionHelper.Current.SelectedBranchID != 0)
                {
                    hdnFormType.Value =Convert.ToString(FormType.Form15GH);
                    hdnFinYear.Value = SessionHelper.Current.FinYear;
                    // May redirect to the deductor page before the header and data are set.
                    IsDeductorAvailable();
                    Master.PanelHeader = FormType.Form15GH + " -> Acknowledgment Form 15G/15H";
                    GetAcknowledgement();
                }
                else
                {
                    Response.Redirect("~/Authentication/Login.aspx");
                }
            }
        }
        #endregion Handle events and values across page directly
        #region Button Events
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Form15GFacade form = new Form15GFacade();
            Acknowledgement ackItem = new Acknowledgement();
            bool IsDuplicate = false;

            // Quarter numbers are compared as raw, untrimmed, case-sensitive text. An empty box
            // takes no part, so a match between empty boxes is no duplicate and hides no later pair.
            if (txtQ1AckNo.Text != "" && (txtQ1AckNo.Text.Equals(txtQ2AckNo.Text) || txtQ1AckNo.Text.Equals(txtQ3AckNo.Text) || txtQ1AckNo.Text.Equals(txtQ4AckNo.Text)))
            {
                if (txtQ1AckNo.Text != "")
                {
                    IsDuplicate = true;
                }
                else
                {
                    IsDuplicate = false;
                }
            }
            else if (txtQ2AckNo.Text != "" && (txtQ2AckNo.Text.Equals(txtQ3AckNo.Text) || txtQ2AckNo.Text.Equals(txtQ4AckNo.Text)))
            {
                if (txtQ2AckNo.Text != "")
                {
                    IsDuplicate = true;
                }
                else
                {
                    IsDuplicate = false;
                }
            }
            else if (txtQ3AckNo.Text != "" && txtQ3AckNo.Text.Equals(txtQ4AckNo.Text))
            {
                if (txtQ3AckNo.Text != "")
                {
                    IsDuplicate = true;
                }
                else
                {
                    IsDuplicate = false;
                }
            }
            else
            {
                IsDuplicate = false;
            }

            // Saving goes through three stages, and each can stop with an alert: numbers already
            // stored as reported by CheckAckNo15GH, blank numbers on uploaded quarters, and then
            // the per-quarter saves.
            if (!IsDuplicate)
            {
                bool result = false;

                // Boxes are checked in quarter order, and the first stored match ends the save
                // before anything is written. The number is trimmed for this check, but the
                // untrimmed text is what gets saved later.
                if (txtQ1AckNo.Text != "")
                {
                    result = CheckAckNo15GH(txtQ1AckNo.Text.Trim(), SessionHelper.Current.SelectedBranchID, rdbF15G.Checked ? 1 : 2);
                    if (result)
                    {
                        return;
                    }
                }
                if (txtQ2AckNo.Text != "")
                {
                    result = CheckAckNo15GH(txtQ2AckNo.Text.Trim(), SessionHelper.Current.SelectedBranchID, rdbF15G.Checked ? 1 : 2);
                    if (result)
                    {
                        return;
                    }
                }
                if (txtQ3AckNo.Text != "")
                {
                    result = CheckAckNo15GH(txtQ3AckNo.Text.Trim(), SessionHelper.Current.SelectedBranchID, rdbF15G.Checked ? 1 : 2);
                    if (result)
                    {
                        return;
                    }
                }
                if (txtQ4AckNo.Text != "")
                {
                    result = CheckAckNo15GH(txtQ4AckNo.Text.Trim(), SessionHelper.Current.SelectedBranchID, rdbF15G.Checked ? 1 : 2);
                    if (result)
                    {
                        return;
                    }
                }

                // Fresh records for this branch and form; both the blank check and the save guard
                // use them.
                List<Acknowledgement> lstAcknowledgment = form.GetAcknowlegmentDetailF15GH(SessionHelper.Current.SelectedBranchID, rdbF15G.Checked ? 1 : 2);

                // A quarter that has a record (hdnQuarterN set) may be left blank only if that
                // record is not uploaded. For example, Q2 with an ID, an empty box and IsUploaded
                // true stops the save and puts focus on Q2.
                for (int index = 1; index <= 4; index++)
                {
                    switch (index)
                    {
                        case 1:
                            if (hdnQuarter1.Value != string.Empty)
                            {
                                if (txtQ1AckNo.Text.Length.Equals(0))
                                {
                                    // First runs at once, so the lambda sees the current loop
                                    // index. It takes the quarter's first record without looking
                                    // at IsValid.
                                    Acknowledgement acknowledgement = lstAcknowledgment.Where(item => item.QuarterID.Equals(index)).First();
                                    if (acknowledgement.IsUploaded == true)
                                    {
                                        BasePage.ShowAlertMessage("Original RRR No.(PRN) cannot be empty.");
                                        txtQ1AckNo.Focus();
                                        return;
                                    }
                                }
                            }
                            break;
                        case 2:
                            if (hdnQuarter2.Value != string.Empty)
                            {
                                if (txtQ2AckNo.Text.Length.Equals(0))
                                {
                                    Acknowledgement acknowledgement = lstAcknowledgment.Where(item => item.QuarterID.Equals(index)).First();
                                    if (acknowledgement.IsUploaded == true)
                                    {
                                        BasePage.ShowAlertMessage("Original RRR No.(PRN) cannot be empty.");
                                        txtQ2AckNo.Focus();
                                        return;
                                    }
                                }
                            }
                            break;
                        case 3:
                            if (hdnQuarter3.Value != string.Empty)
                            {
                                if (txtQ3AckNo.Text.Length.Equals(0))
                                {
                                    Acknowledgement acknowledgement = lstAcknowledgment.Where(item => item.QuarterID.Equals(index)).First();
                                    if (acknowledgement.IsUploaded == true)
                                    {
                                        BasePage.ShowAlertMessage("Original RRR No.(PRN) cannot be empty.");
                                        txtQ3AckNo.Focus();
                                        return;
                                    }
                                }
                            }
                            break;
                        case 4:
                            if (hdnQuarter4.Value != string.Empty)
                            {
                                if (txtQ4AckNo.Text.Length.Equals(0))
                                {
                                    Acknowledgement acknowledgement = lstAcknowledgment.Where(item => item.QuarterID.Equals(index)).First();
                                    if (acknowledgement.IsUploaded == true)
                                    {
                                        BasePage.ShowAlertMessage("Original RRR No.(PRN) cannot be empty.");
                                        txtQ4AckNo.Focus();
                                        return;
                                    }
                                }
                            }
                            break;
                    }
                }

                // One Acknowledgement object is reused for all quarters. Each save overwrites
                // QuarterID, RRNO, RRDate and AckID, while BranchID and FormID stay as set here.
                ackItem.BranchID = SessionHelper.Current.SelectedBranchID;
                ackItem.FormID = rdbF15G.Checked ? 1 : 2;

                for (int quarter = 1; quarter <= 4; quarter++)
                {
                    ackItem.QuarterID = quarter;
                    switch (quarter)
                    {
                        case 1:
                            // A quarter is saved only when its hidden ID matches a record fetched
                            // above. An empty box that passed the blank check is saved as an empty
                            // number.
                            if (hdnQuarter1.Value != string.Empty && IsBranchAcknowledgement(lstAcknowledgment, quarter, hdnQuarter1.Value))
                            {
                                ackItem.RRNO = txtQ1AckNo.Text;
                                ackItem.RRDate = Common.ConvertToDateTime(txtQ1AckFiledDate.Text);
                                ackItem.AckID = Common.ConvertToInt(hdnQuarter1.Value);
                                form.SaveForm15GHAcknowledgement(ackItem);
                            }
                            break;
                        case 2:
                            if (hdnQuarter2.Value != string.Empty && IsBranchAcknowledgement(lstAcknowledgment, quarter, hdnQuarter2.Value))
                            {
                                ackItem.RRNO = txtQ2AckNo.Text;
                                ackItem.RRDate = Common.ConvertToDateTime(txtQ2AckFiledDate.Text);
                                ackItem.AckID = Common.ConvertToInt(hdnQuarter2.Value);
                                form.SaveForm15GHAcknowledgement(ackItem);
                            }
                            break;
                        case 3:
                            if (hdnQuarter3.Value != string.Empty && IsBranchAcknowledgement(lstAcknowledgment, quarter, hdnQuarter3.Value))
                            {
                                ackItem.RRNO = txtQ3AckNo.Text;
                                ackItem.RRDate = Common.ConvertToDateTime(txtQ3AckFiledDate.Text);
                                ackItem.AckID = Common.ConvertToInt(hdnQuarter3.Value);
                                form.SaveForm15GHAcknowledgement(ackItem);
                            }
                            break;
                        case 4:
                            if (hdnQuarter4.Value != string.Empty && IsBranchAcknowledgement(lstAcknowledgment, quarter, hdnQuarter4.Value))
                            {
                                ackItem.RRNO = txtQ4AckNo.Text;
                                ackItem.RRDate = Common.ConvertToDateTime(txtQ4AckFiledDate.Text);
                                ackItem.AckID = Common.ConvertToInt(hdnQuarter4.Value);
                                form.SaveForm15GHAcknowledgement(ackItem);
                            }
                            break;
                    }
                }

                // Reloads the rows so that the boxes and the correction buttons show the saved
                // values.
                GetAcknowledgement();
            }
            else
            {
                BasePage.ShowAlertMessage("Duplicate of RRR NO. Cannot Save");
            }
        }

        /// <summary>
        /// Clears every quarter before reloading, because GetAcknowledgement leaves a quarter's
        /// fields as they are when the other form type has no valid record for it.
        /// </summary>
        protected void rdbF15G_CheckedChanged(object sender, EventArgs e)
        {
            AllClear();
            GetAcknowledgement();
        }

        /// <summary>
        /// Opens the correction panel for quarter 1. The label must end in the quarter digit,
        /// because btnCorrSave_Click and the repeater command read the quarter from its last
        /// character.
        /// </summary>
        protected void btnCorrQ1_Click(object sender, EventArgs e)
        {
            pnlCorrAcknowledge.Visible = true;
            lblCorrQuarter.Text = "Quarter 1";
            pnlAcknowledge.Visible = false;
            GetCorrAcknowledgement(1);
            LoadCorrAcknowledgement(1);
        }

        /// <summary>
        /// Same as btnCorrQ1_Click, for quarter 2.
        /// </summary>
        protected void btnCorrQ2_Click(object sender, EventArgs e)
        {
            pnlCorrAcknowledge.Visible = true;
            lblCorrQuarter.Text = "Quarter 2";
            pnlAcknowledge.Visible = false;
            GetCorrAcknowledgement(2);
            LoadCorrAcknowledgement(2);
        }

        /// <summary>
        /// Same as btnCorrQ1_Click, for quarter 3.
        /// </summary>
        protected void btnCorrQ3_Click(object sender, EventArgs e)
        {
            pnlCorrAcknowledge.Visible = true;
            lblCorrQuarter.Text = "Quarter 3";
            pnlAcknowledge.Visible = false;
            GetCorrAcknowledgement(3);
            LoadCorrAcknowledgement(3);
        }

        /// <summary>
        /// Same as btnCorrQ1_Click, for quarter 4.
        /// </summary>
        protected void btnCorrQ4_Click(object sender, EventArgs e)
        {
            pnlCorrAcknowledge.Visible = true;
            lblCorrQuarter.Text = "Quarter 4";
            pnlAcknowledge.Visible = false;
            GetCorrAcknowledgement(4);
            LoadCorrAcknowledgement(4);
        }

        /// <summary>
        /// Resetting hdnAckNoRevID to 0 makes the next correction save a new revision instead of
        /// updating the one last picked.
        /// </summary>
        protected void txtCorrClose_Click(object sender, EventArgs e)
        {
            txtCorrAck.Text = "";
            txtCorrAckDate.Text = "";
            pnlCorrAcknowledge.Visible = false;
            pnlAcknowledge.Visible = true;
            hdnAckNoRevID.Value = "0";
        }

        protected void btnCorrSave_Click(object sender, EventArgs e)
        {
            CorrectionFacadeF15G obj = new CorrectionFacadeF15G();

            // 0 means a new revision. A nonzero ID was picked from the repeater and must still be
            // found for this branch, quarter and form, or the save stops without a message.
            int ackNoRevID = Convert.ToInt32(hdnAckNoRevID.Value);
            // The quarter comes from the label's last character: "Quarter 3" has length 9, so
            // Substring(8, 1) gives "3".
            if (ackNoRevID != 0 && obj.GetAcknowlegmentDetail(ackNoRevID, SessionHelper.Current.SelectedBranchID,
                Convert.ToInt32(lblCorrQuarter.Text.Substring(lblCorrQuarter.Text.Length - 1, 1)), rdbF15G.Checked ? 1 : 2).Count == 0)
            {
                return;
            }

            // A date box that is empty, as it is once the inputs are locked after a save, or holds
            // no date saves nothing.
            DateTime revFiledDate = Common.ConvertToDateTime(txtCorrAckDate.Text);
            if (revFiledDate.Equals(Common.DefaultDate))
            {
                return;
            }

            // A result of 1 means inserted, any other positive value means updated, and zero or
            // less means the number is already used.
            int result = obj.SaveAcknowlegmentDetail(Convert.ToInt32(hdnAckNoRevID.Value), SessionHelper.Current.SelectedBranchID,
            Convert.ToInt32(lblCorrQuarter.Text.Substring(lblCorrQuarter.Text.Length - 1, 1)), rdbF15G.Checked ? 1 : 2, txtCorrAck.Text, revFiledDate);

            if (result > 0)
            {
                if (result.Equals(1))
                {
                    BasePage.ShowAlertMessage("Revise RRR NO. Saved Successfully");
                }
                else
                {
                    BasePage.ShowAlertMessage("Revise RRR NO. Updated Successfully");
                }
                // After success the list is reloaded and the inputs are emptied and locked.
                // Picking a row enables them again.
                LoadCorrAcknowledgement(Convert.ToInt32(lblCorrQuarter.Text.Substring(lblCorrQuarter.Text.Length - 1, 1)));
                txtCorrAck.Text = "";
                txtCorrAckDate.Text = "";
                txtCorrAck.Enabled = false;
                txtCorrAckDate.Enabled = false;
                hdnAckNoRevID.Value = "0";
            }
            else
            {
                BasePage.ShowAlertMessage("Revise RRR NO. already used in Revise Acknowlegment Detail");
            }
        }

        protected void rptrCorrAcknowledge_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header and footer rows have no btnEdit, so only data rows are handled.
            if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem))
            {
                LinkButton btnEdit = (LinkButton)e.Item.FindControl("btnEdit");
                // The part after the first hyphen decides editing: "12-0" enables the button and
                // "12-1" disables it. The first part is the revision ID that the ItemCommand
                // handler reads.
                string[] strArgument = btnEdit.CommandArgument.Split('-');
                if(strArgument[1].Equals("0"))
                {
                    btnEdit.Enabled = true;
                }
                else
                {
                    btnEdit.Enabled = false;
                }
            }
        }

        protected void rptrCorrAcknowledge_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName.Equals("LoadData"))
            {
                int quarter = Convert.ToInt32(lblCorrQuarter.Text.Substring(lblCorrQuarter.Text.Length - 1, 1));
                string[] Argument = e.CommandArgument.ToString().Split('-');
                // Refetches by revision ID, so the boxes hold the stored values rather than the
                // text shown in the repeater.
                List<CorrectionSummaryF15GH> Acklst = new CorrectionFacadeF15G().GetAcknowlegmentDetail(Convert.ToInt32(Argument[0]), SessionHelper.Current.SelectedBranchID, quarter, rdbF15G.Checked ? 1 : 2);
                if (Acklst.Count > 0)
                {
                    txtCorrAck.Enabled = true;
                    txtCorrAckDate.Enabled = true;
                    // Storing the ID turns the next correction save into an update of this
                    // revision.
                    hdnAckNoRevID.Value = Argument[0];
                    txtCorrAck.Text = Acklst.ElementAt(0).RevNum;
                    // Shown day first, then month, then a four-digit year; btnCorrSave_Click reads
                    // it back through Common.ConvertToDateTime.
                    txtCorrAckDate.Text = Acklst.ElementAt(0).RevFiledDate.ToString("dd/MM/yyyy");
                }
            }

        }

        #endregion

        #region Private Method
        /// <summary>
        /// Guards the save: a posted hidden ID counts only if a record of that quarter with the
        /// same AckID is in the fetched list. For example, hdnQuarter2 "15" passes only if some
        /// quarter-2 record has AckID 15.
        /// </summary>
        private bool IsBranchAcknowledgement(List<Acknowledgement> lstAcknowledgment, int quarter, string ackIdValue)
        {
            int ackId = Common.ConvertToInt(ackIdValue);
            return lstAcknowledgment.Any(item => item.QuarterID.Equals(quarter) && item.AckID == ackId);
        }

        /// <summary>
        /// Puts all four quarters in the no-record state. An empty hdnQuarterN makes btnSave_Click
        /// skip that quarter, and the RRR hidden fields are set to "-1" rather than left empty.
        /// </summary>
        private void AllClear()
        {
            txtQ1AckNo.Text = string.Empty;
            hdnQ1RRRNo.Value = "-1";
            hdnQuarter1.Value = string.Empty;
            txtQ1AckFiledDate.Text = string.Empty;
            hdnQuarter1EreturnDate.Value = string.Empty;
            txtQ2AckNo.Text = string.Empty;
            hdnQ2RRRNo.Value = "-1";
            hdnQuarter2.Value = string.Empty;
            txtQ2AckFiledDate.Text = string.Empty;
            hdnQuarter2EreturnDate.Value = string.Empty;
            txtQ3AckNo.Text = string.Empty;
            hdnQ3RRRNo.Value = "-1";
            hdnQuarter3.Value = string.Empty;
            txtQ3AckFiledDate.Text = string.Empty;
            hdnQuarter3EreturnDate.Value = string.Empty;
            txtQ4AckNo.Text = string.Empty;
            hdnQ4RRRNo.Value = "-1";
            hdnQuarter4.Value = string.Empty;
            txtQ4AckFiledDate.Text = string.Empty;
            hdnQuarter4EreturnDate.Value = string.Empty;


        }

        /// <summary>
        /// Check whether Deductor is Available or not
        /// </summary>
        private void IsDeductorAvailable()
        {
            bool isMultipleDdctr = ApplicationHelper.Current.License.Features[SessionHelper.Current.FinancialYear].AccessControls[WebLicense.Access.ATDSDDCTR];
            int result = new DeductorFacade().GetDeductorCount(SessionHelper.Current.SelectedBranchID, isMultipleDdctr);
            // Zero deductors for the branch sends the user to the deductor page before any
            // acknowledgement data loads.
            if (result.Equals(0))
            {
                Response.Redirect("~/Deductor/Deductor.aspx");
            }
        }

        /// <summary>
        /// Gets Acknowledgment data 
        /// </summary>
        /// <returns>No Return Type</returns>
        private void GetAcknowledgement()
        {
            // One call fetches all quarters. Each row then uses the first record of its quarter
            // that has IsValid set.
            List<Acknowledgement> lstAcknowledge = new Form15GFacade().GetAcknowlegmentDetailF15GH(SessionHelper.Current.SelectedBranchID,rdbF15G.Checked ? 1 : 2);

            if (lstAcknowledge.Count >= 0)
            {
                int index = 0;
                for (int quarter = 1; quarter <= 4; quarter++)
                {
                    switch (quarter)
                    {
                        case 1:
                            // -1 means the quarter has no valid record. The row is disabled, but
                            // its text and hidden ID keep whatever they held before.
                            index = lstAcknowledge.FindIndex(item => item.QuarterID.Equals(quarter)  && item.IsValid);
                            if (index != -1)
                            {
                                txtQ1AckNo.Enabled = true;
                                txtQ1AckFiledDate.Enabled = true;
                                hdnQuarter1.Value = Convert.ToString(lstAcknowledge[index].AckID);
                                txtQ1AckNo.Text = lstAcknowledge[index].RRNO;
                                hdnQ1RRRNo.Value = lstAcknowledge[index].RRNO;
                                // Common.DefaultDate stands for no filing date and is shown as an
                                // empty box.
                                txtQ1AckFiledDate.Text = lstAcknowledge[index].RRDate != Common.DefaultDate ? lstAcknowledge[index].RRDate.ToString("dd/MM/yyyy") : "";
                                hdnQuarter1EreturnDate.Value = lstAcknowledge[index].EReturnGeneratedDate.ToString("dd/MM/yyyy");
                                // Correction opens only once an original number has been saved for
                                // the quarter.
                                if (lstAcknowledge[index].RRNO != "")
                                {
                                    btnCorrQ1.Enabled = true;
                                }
                                else
                                {
                                    btnCorrQ1.Enabled = false;
                                }
                            }
                            else
                            {
                                btnCorrQ1.Enabled = false;
                                txtQ1AckNo.Enabled = false;
                                txtQ1AckFiledDate.Enabled = false;
                            }
                            break;

                        case 2:
                            index = lstAcknowledge.FindIndex(item => item.QuarterID.Equals(quarter) && item.IsValid);
                            if (index != -1)
                            {
                                txtQ2AckNo.Enabled = true;
                                txtQ2AckFiledDate.Enabled = true;
                                hdnQuarter2.Value = Convert.ToString(lstAcknowledge[index].AckID);
                                txtQ2AckNo.Text = lstAcknowledge[index].RRNO;
                                hdnQ2RRRNo.Value = lstAcknowledge[index].RRNO;
                                txtQ2AckFiledDate.Text = lstAcknowledge[index].RRDate != Common.DefaultDate ? lstAcknowledge[index].RRDate.ToString("dd/MM/yyyy") : "";
                                hdnQuarter2EreturnDate.Value = lstAcknowledge[index].EReturnGeneratedDate.ToString("dd/MM/yyyy");
                                if (lstAcknowledge[index].RRNO != "")
                                {
                                    btnCorrQ2.Enabled = true;
                                }
                                else
                                {
                                    btnCorrQ2.Enabled = false;
                                }
                            }
                            else
                            {
                                btnCorrQ2.Enabled = false;
                                txtQ2AckNo.Enabled = false;
                                txtQ2AckFiledDate.Enabled = false;
                            }
                            break;

                        case 3:
                            index = lstAcknowledge.FindIndex(item => item.QuarterID.Equals(quarter) && item.IsValid);
                            if (index != -1)
                            {
                                txtQ3AckNo.Enabled = true;
                                txtQ3AckFiledDate.Enabled = true;
                                hdnQuarter3.Value = Convert.ToString(lstAcknowledge[index].AckID);
                                txtQ3AckNo.Text = lstAcknowledge[index].RRNO;
                                hdnQ3RRRNo.Value = lstAcknowledge[index].RRNO;
                                txtQ3AckFiledDate.Text = lstAcknowledge[index].RRDate != Common.DefaultDate ? lstAcknowledge[index].RRDate.ToString("dd/MM/yyyy") : "";
                                hdnQuarter3EreturnDate.Value = lstAcknowledge[index].EReturnGeneratedDate.ToString("dd/MM/yyyy");
                                if (lstAcknowledge[index].RRNO != "")
                                {
                                    btnCorrQ3.Enabled = true;
                                }
                                else
                                {
                                    btnCorrQ3.Enabled = false;
                                }
                            }
                            else
                            {
                                btnCorrQ3.Enabled = false;
                                txtQ3AckNo.Enabled = false;
                                txtQ3AckFiledDate.Enabled = false;
                            }
                            break;

                        case 4:
                            index = lstAcknowledge.FindIndex(item => item.QuarterID.Equals(quarter) && item.IsValid);
                            if (index != -1)
                            {
                                txtQ4AckNo.Enabled = true;
                                txtQ4AckFiledDate.Enabled = true;
                                hdnQuarter4.Value = Convert.ToString(lstAcknowledge[index].AckID);
                                txtQ4AckNo.Text = lstAcknowledge[index].RRNO;
                                hdnQ4RRRNo.Value = lstAcknowledge[index].RRNO;
                                txtQ4AckFiledDate.Text = lstAcknowledge[index].RRDate != Common.DefaultDate ? lstAcknowledge[index].RRDate.ToString("dd/MM/yyyy") : "";
                                hdnQuarter4EreturnDate.Value = lstAcknowledge[index].EReturnGeneratedDate.ToString("dd/MM/yyyy");
                                if (lstAcknowledge[index].RRNO != "")
                                {
                                    btnCorrQ4.Enabled = true;
                                }
                                else
                                {
                                    btnCorrQ4.Enabled = false;
                                }
                            }
                            else
                            {
                                btnCorrQ4.Enabled = false;
                                txtQ4AckNo.Enabled = false;
                                txtQ4AckFiledDate.Enabled = false;
                            }
                            break;
                    }
                }
            }
            else
            {
                hdnRevAckID.Value = "-1";
            }
        }

        /// <summary>
        /// Retrieve original acknowledge entry for Correction
        /// </summary>
        /// <param name="Quarter">Selected Quarter</param>
        private void GetCorrAcknowledgement(int Quarter)
        {
            CorrectionFacadeF15G obj = new CorrectionFacadeF15G();
            // The correction inputs are enabled only when the facade returns a positive count for
            // this branch, quarter and form. Otherwise they stay locked.
            int result = obj.CheckAcknowlegmentDetail( SessionHelper.Current.SelectedBranchID, Quarter, rdbF15G.Checked ? 1 : 2);
            if (result > 0)
            {
                txtCorrAck.Enabled = true;
                txtCorrAckDate.Enabled = true;
            }
            else
            {
                txtCorrAck.Enabled = false;
                txtCorrAckDate.Enabled = false;
            }
        }

        //Gets Correction form data
        private void LoadCorrAcknowledgement(int Quarter)
        {
            CorrectionFacadeF15G obj = new CorrectionFacadeF15G();
            // Here the revision ID is 0, whereas the ItemCommand handler passes a single row's ID.
            List<CorrectionSummaryF15GH> Acklst = obj.GetAcknowlegmentDetail(0, SessionHelper.Current.SelectedBranchID, Quarter, rdbF15G.Checked ? 1 : 2);
            if (Acklst.Count > 0)
            {
                tblrptcorr.Visible = true;
                // The list shows dates with ToShortDateString, which follows the server culture,
                // unlike the dd/MM/yyyy used in the edit box.
                var result = from Details in Acklst
                    select new
                    {
                        AcknorevID = Details.AcknorevID,
                        RevNum = Details.RevNum,
                        RevFiledDate = Details.RevFiledDate.ToShortDateString(),
                        ReviseNumber = Details.ReviseNumber
                    };
                rptrCorrAcknowledge.DataSource = result;
                rptrCorrAcknowledge.DataBind();
            }
            else
            {
                tblrptcorr.Visible = false;
            }
        }

        /// <summary>
        /// Check Duplication of ACK NO 
        /// </summary>
        /// <param name="ackNO"></param>
        /// <param name="currBranch"></param>
        /// <param name="formID"></param>
        private bool CheckAckNo15GH(string ackNO, int currBranch, int formID)
        {
            // Returns true, after an alert naming the branch code, form type and quarter from the
            // first row, when that row's COUNTORGNUM is above 0. An empty table or a zero count
            // returns false and lets the save go on.
            DataTable dt = new Form15GFacade().GetCountofAckno15GH(ackNO, currBranch, formID);

            if (dt.Rows.Count > 0)
            {
                if (Common.ConvertToInt(dt.Rows[0]["COUNTORGNUM"]) > 0)
                {
                    BasePage.ShowAlertMessage("Original RRR No.(PRN)/Token No. " + ackNO + " already present in " +
                                              "\\nBranchCode - " + dt.Rows[0]["BRANCHCODE"] +
                                              " ,FORM TYPE -" + dt.Rows[0]["FORMID"] +
                                              " & Quarter -" + dt.Rows[0]["QUARTER"] + "");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

    }
