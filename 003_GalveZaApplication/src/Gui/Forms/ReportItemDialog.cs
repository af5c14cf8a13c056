/*
 * Lets the user create a new report item or edit an existing one, then adds it to or replaces it
 * in a parent Report. The caller sets ParentReport before showing the dialog, because the Shown
 * handler throws otherwise, and may call EditReportItem first to load an item. The response-type
 * radio buttons set reportItemType and ControlSet, and ControlSet swaps which groups of controls
 * are visible. Choice options are ReportItemMultiOptionPanel instances kept in
 * multiChoiceOptionPnls and stacked vertically in reportItemMultiSolutionPnl, with
 * currentSolutionY tracking where the next one goes. On Accept, or on a close where the user
 * chooses to save, ReportItemIsValid runs and ConstructedReportItem builds a fresh ReportItem from
 * the controls.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using GalveZa.Application.Gui.Forms.FormControls;

using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Utils;

namespace GalveZa.Application.Gui.Forms
{
    /// <summary>
    /// Description of ReportItemDialog.
    /// </summary>
    public class ReportItemDialog : Form
    {
        //======================================
        #region Private Fields
        //======================================

        //======================================
        private Label reportItemNameLbl;
        private TextBox reportItemNameTxtBx;
        private Button acceptBtn;
        private Button cancelBtn;
        private Label reportItemHeadingLbl;
        private TextBox reportItemSolutionTxtBox;
        private RadioButton reportTypeMultiQuestRadBtn;
        private RadioButton reportTypeCheckedChoiceRadBtn;
        private RadioButton reportTypeFillinBlankRadBtn;
        private Panel reportItemMultiSolutionPnl;
        private Label reportItemMultiPossSolLbl;
        private Label reportItemMultiSolRespSelLbl;
        private Label reportItemMultiSolRspNotSelLbl;
        /// <summary>
        /// Set true by the first change to the name box and never reset. Until then
        /// ConstructedReportItem returns null and most editing controls stay disabled.
        /// </summary>
        private bool firstDataEntered = false;
        private Panel reportItemMultiSolHeaderPnl;
        private GroupBox reportItemTypeGrpBx;
        private TextBox reportItemHeadingTxtBx;
        private RadioButton reportTypeSingleTextRadBtn;
        private RadioButton reportTypeMultiTxtRadBtn;
        private Label usrRespHeadingLbl;
        private TextBox usrRespHeading;
        private TextBox feedbackHeading;
        private Label feedbackHeadingLbl;
        private Panel shortAnsFdbckHdrPnl;
        private Panel choiceFdBkHdrPnl;
        private TextBox choicesHdr;
        private TextBox usrChoiceHdr;
        private Label userChoiceHdrLbl;
        private TextBox choiceFdBk;
        private GroupBox feedbackHdrGrp;
        private Label choicesHdrLbl;
        private Label choiceFdBkHdrLbl;
        private CheckBox scored;
        private CheckBox revealScores;
        private GroupBox multiRespAddtnlSttngsGrp;
        private GroupBox textRespAddtnlSttgsGrp;
        private Label reponseBoxWdthLbl;
        private TextBox responseBoxWdth;
        private TextBox responseBoxHght;
        private Label responseBoxHghtLbl;
        private GroupBox sampleSolGrp;
        /// <summary>
        /// Set by the Accept button so that FormClosing does not ask again whether to save.
        /// </summary>
        private bool addreport = false;
        private CheckBox accumulateChoices;
        private Panel FillinTheBlankPnl;
        private GroupBox FillInBlankGrBox;
        private TextBox FillInBlankTxt;
        private Label FillInTheBlankLbl;
        private CheckBox ScoredFillInTheBlankCHK;
        private CheckBox RevealScoreChk;
        private Label ScorFillInBlankLbl;
        private TextBox ScoreFillInBlankTxt;
        /// <summary>
        /// Holds a ReportItemTypes value as an int because ReportItem.Type is an int. It starts as
        /// SingleLineText to match the radio button that is checked at design time.
        /// </summary>
        private int reportItemType = (int)ReportItemTypes.SingleLineText;
        /// <summary>
        /// Panels in screen order. After the constructor or EditReportItem, the last entry is the
        /// blank panel from addBlankOption, which scored_CheckedChanged leaves alone.
        /// </summary>
        private ArrayList multiChoiceOptionPnls = new ArrayList();
        /// <summary>
        /// Indexed by the option container's control count modulo 2, so neighbouring panels
        /// alternate shades.
        /// </summary>
        private System.Drawing.Color[] alternatingSolutionColours
          = new System.Drawing.Color[] { System.Drawing.Color.LightGray,
                                    System.Drawing.Color.DarkGray };
        /// <summary>
        /// Height in pixels given to each option panel, and the amount currentSolutionY advances
        /// per panel.
        /// </summary>
        private const int MultiSolutionDepth = 80;
        /// <summary>
        /// Logical Y, ignoring scrolling, where the next option panel is placed. The constructor
        /// and clearOptionPanels reset it to just below the header panel.
        /// </summary>
        private int currentSolutionY = 0;
        /// <summary>
        /// Null for a new item. When set, saving replaces this item in ParentReport instead of
        /// adding it, and the duplicate-name check is skipped.
        /// </summary>
        private ReportItem editingReportItem = null;
        /// <summary>
        /// Starts at the text group, which matches the layout set up in InitializeComponent, so the
        /// ControlSet setter treats that group as already shown.
        /// </summary>
        private TypeOfControls _showControls =
          TypeOfControls.TextResponseReportItem;
        private System.ComponentModel.Container components = null;
        private Report _parentReport = null;
        /// <summary>
        /// Characters that reportItemNameTxtBx_KeyPress refuses when they are typed into the name
        /// box.
        /// </summary>
        private string badIdChars = "\"'&:;,><=\\/*@#~^%$!?|";

        #endregion
        //======================================

        //======================================
        #region Private and Protected Types
        //======================================
        private enum ReportItemTypes
        {
            /// <summary>
            /// Stored as ints in ReportItem.Type, so the order is part of the saved data:
            /// SingleLineText is 0, MultiChoice is 2 and FillInTheBlank is 4. Only the first five
            /// values have a case in ConstructedReportItem; the rest reach its default and throw.
            /// </summary>
            SingleLineText,
            MultiLineText,
            MultiChoice,
            CheckedChoice,
            FillInTheBlank,
            OrderingAnswer,
            Randomisation,
            Matching
        }

        private enum TypeOfControls
        {
            /// <summary>
            /// Several item types share one value here; both text types use TextResponseReportItem.
            /// The last three values have no case in the ControlSet setter, so assigning them
            /// changes the field but no control.
            /// </summary>
            TextResponseReportItem,
            MultiResponseReportItem,
            CheckedReponseReportItem,
            FillinTheBlankResponseReportItem,
            OrderingAnswersResponseReportItem,
            RandomisationResponseReportItem,
            MatchingResponseReportItem
        }

        #endregion
        //======================================

        //======================================
        #region Public Properties
        //======================================

        //======================================
        private TypeOfControls ControlSet
        //======================================
        {
            get
            {
                return _showControls;
            }
            set
            {
                // Nothing is touched when the value is unchanged. Switching between single-line
                // and multi-line text therefore leaves the layout alone, and only the height box's
                // Enabled state, set by the radio handler, differs.
                if (_showControls != value)
                {
                    _showControls = value;
                    switch (_showControls)
                    {
                        // Each case sets only the controls it names and leaves the rest as the
                        // previous case left them. This case restores the height box and label
                        // that the fill-in case hides, and it hides the fill-in checkboxes.
                        case TypeOfControls.TextResponseReportItem:
                            sampleSolGrp.Visible = true;
                            scored.Enabled = false;
                            shortAnsFdbckHdrPnl.Visible = true;
                            choiceFdBkHdrPnl.Visible = false;
                            reportItemSolutionTxtBox.Visible = true;
                            reportItemMultiSolutionPnl.Visible = false;
                            textRespAddtnlSttgsGrp.Visible = true;
                            multiRespAddtnlSttngsGrp.Visible = false;
                            FillinTheBlankPnl.Visible = false;
                            ScoredFillInTheBlankCHK.Visible = false;
                            RevealScoreChk.Visible = false;
                            responseBoxHghtLbl.Visible = true;
                            responseBoxHght.Visible = true;
                            break;
                        // Same layout as the multichoice case, except that the accumulate checkbox
                        // is shown.
                        case TypeOfControls.CheckedReponseReportItem:
                            sampleSolGrp.Visible = true;
                            accumulateChoices.Visible = true;
                            scored.Enabled = true;
                            shortAnsFdbckHdrPnl.Visible = false;
                            choiceFdBkHdrPnl.Visible = true;
                            reportItemSolutionTxtBox.Visible = false;
                            reportItemMultiSolutionPnl.Visible = true;
                            textRespAddtnlSttgsGrp.Visible = false;
                            multiRespAddtnlSttngsGrp.Visible = true;
                            FillinTheBlankPnl.Visible = false;

                            break;
                        case TypeOfControls.MultiResponseReportItem:
                            sampleSolGrp.Visible = true;
                            accumulateChoices.Visible = false;
                            scored.Enabled = true;
                            shortAnsFdbckHdrPnl.Visible = false;
                            choiceFdBkHdrPnl.Visible = true;
                            reportItemSolutionTxtBox.Visible = false;
                            reportItemMultiSolutionPnl.Visible = true;
                            textRespAddtnlSttgsGrp.Visible = false;
                            multiRespAddtnlSttngsGrp.Visible = true;
                            FillinTheBlankPnl.Visible = false;
                            break;

                        // FillinTheBlankPnl sits over the area of sampleSolGrp, so that group is
                        // hidden and the panel is shown in its place. The height controls are
                        // hidden because this type stores only a width.
                        case TypeOfControls.FillinTheBlankResponseReportItem:

                            scored.Enabled = false;
                            choiceFdBkHdrPnl.Visible = false;
                            multiRespAddtnlSttngsGrp.Visible = false;
                            sampleSolGrp.Visible = false;
                            shortAnsFdbckHdrPnl.Visible = true;
                            textRespAddtnlSttgsGrp.Visible = true;
                            reportItemMultiSolutionPnl.Visible = false;
                            FillinTheBlankPnl.Enabled = true;
                            FillinTheBlankPnl.Visible = true;
                            ScoredFillInTheBlankCHK.Visible = true;
                            responseBoxHght.Visible = false;
                            responseBoxHghtLbl.Visible = false;
                            ScoredFillInTheBlankCHK.Enabled = true;
                            RevealScoreChk.Visible = true;

                            break;
                    }
                }
            }
        }
        //======================================
        public Report ParentReport
        //======================================
        {
            get
            {
                return _parentReport;
            }
            set
            {
                _parentReport = value;
            }
        }

        //======================================
        private string CleanReportItemName
        //======================================
        {
            get
            {
                // Strips underscores, question marks and double quotes anywhere in the name, then
                // trims. So " _Q1? " becomes "Q1", and "__" becomes an empty string, which
                // ReportItemIsValid rejects. This cleaned form is used both for the saved name and
                // for the duplicate-name lookup.
                return reportItemNameTxtBx.Text.Replace("_", "").Replace("?", "")
                  .Replace("\"", "").Trim();
            }
        }

        //======================================
        public ReportItem ConstructedReportItem
        //======================================
        {
            get
            {

                // Each read builds a new ReportItem, so two reads give two separate objects with
                // equal content.
                string reportItemName = CleanReportItemName;
                string reportItemText = reportItemHeadingTxtBx.Text.Trim();
                // Read for all types but stored only for the two text types.
                string reportItemSolution = reportItemSolutionTxtBox.Text; //Solution string
                // Returns null until the name box has changed at least once.
                if (firstDataEntered)
                {
                    ReportItem newReportItem = new ReportItem();
                    newReportItem.Name = reportItemName;
                    newReportItem.Question = reportItemText;
                    newReportItem.Type = reportItemType;

                    // Only the fields belonging to the chosen type are copied. The other controls
                    // keep their values on screen but are not stored.
                    switch (reportItemType)

                    {
                        case (int)ReportItemTypes.SingleLineText:
                        case (int)ReportItemTypes.MultiLineText:
                            newReportItem.FeedbackHeading = feedbackHeading.Text;
                            newReportItem.SampleSolution = reportItemSolution;
                            newReportItem.UserResponseHeading = usrRespHeading.Text;
                            newReportItem.ResponseWidth = responseBoxWdth.Text;
                            newReportItem.ResponseHeight = responseBoxHght.Text;
                            break;
                        case (int)ReportItemTypes.MultiChoice:
                        case (int)ReportItemTypes.CheckedChoice:
                            //Report Type
                            newReportItem.AccumulateChoices = accumulateChoices.Checked;
                            //ReportSets
                            newReportItem.PossibleOptionsHeading = choicesHdr.Text;
                            newReportItem.FeedbackHeading = choiceFdBk.Text;
                            newReportItem.UserResponseHeading = usrChoiceHdr.Text;
                            newReportItem.ShowScores = revealScores.Checked;
                            newReportItem.Scored = scored.Checked;
                            // Choice items
                            foreach (ReportItemMultiOptionPanel optionPnl
                              in multiChoiceOptionPnls)
                            {
                                // Panels whose OptionDataEntered is false are left out, so the
                                // item gets one response per filled panel, in screen order.
                                if (optionPnl.OptionDataEntered)
                                {
                                    newReportItem.AddUserMultiResponse(
                                      optionPnl.ConstructedMultiOption);
                                }
                            }
                            break;
                        case (int)ReportItemTypes.FillInTheBlank:
                            newReportItem.FeedbackHeading = feedbackHeading.Text;
                            newReportItem.FillInTheBlankString = FillInBlankTxt.Text;
                            newReportItem.UserResponseHeading = usrRespHeading.Text;
                            newReportItem.ResponseWidth = responseBoxWdth.Text;
                            newReportItem.ShowScores = RevealScoreChk.Checked;
                            // The score box accepts only digits and control keys when typed and
                            // has MaxLength 4, so typed values run from 0 to 9999.
                            newReportItem.Score = StringUtils.ToInt(ScoreFillInBlankTxt.Text);
                            newReportItem.Scored = ScoredFillInTheBlankCHK.Checked;
                            break;

                        // Reached for OrderingAnswer, Randomisation and Matching, which no radio
                        // button in this dialog selects.
                        default:
                            throw new Exception("Report item type not recognised.");
                    }
                    return newReportItem;
                }
                else
                    return null;
            }
        }


        #endregion
        //======================================

        //======================================
        #region Constructors
        //======================================

        //======================================
        public ReportItemDialog()
        //======================================
        {
            InitializeComponent();

            // Set up the headings column
            this.usrChoiceHdr.Text = "Your choice";
            // Replaces the "Sample Response" text given to the feedback heading in
            // InitializeComponent.
            this.feedbackHeading.Text = "Feedback";
            this.choicesHdr.Text = "Possible options";

            // Set up the possible responses controls
            currentSolutionY = reportItemMultiSolHeaderPnl.Location.Y
              + reportItemMultiSolHeaderPnl.Height;
            // The header panel sits at Y 0 with height 24, so currentSolutionY starts at 24. The
            // first blank option is placed there even though the option container is still hidden.
            addBlankOption();
        }

        #endregion
        //======================================

        //======================================
        #region Private Methods
        //======================================

        //======================================
        // add a solution option panel below the last one on the screen.
        //======================================
        private void addOptionPanel(ReportItemMultiOptionPanel optionPnl)
        //======================================
        {
            // Anchoring to the right lets each panel stretch with the container's width.
            optionPnl.Anchor = (System.Windows.Forms.AnchorStyles.Top
                                | System.Windows.Forms.AnchorStyles.Left
                                | System.Windows.Forms.AnchorStyles.Right);
            // The header panel is counted, so the first option panel sees a count of 1 and gets
            // DarkGray, the second sees 2 and gets LightGray, and so on.
            optionPnl.BackColor = alternatingSolutionColours[
              reportItemMultiSolutionPnl.Controls.Count
              % alternatingSolutionColours.Length];
            optionPnl.Size = new System.Drawing.Size(
              reportItemMultiSolutionPnl.ClientSize.Width, MultiSolutionDepth);
            // AutoScrollPosition.Y is zero or negative, so adding it turns the logical Y into the
            // client position while the container is scrolled. For example, a logical Y of 24 with
            // a scroll of -30 places the panel at -6.
            optionPnl.Location = new System.Drawing.Point(
              0, currentSolutionY + reportItemMultiSolutionPnl.AutoScrollPosition.Y);
            // Increment the current y position
            currentSolutionY = currentSolutionY + optionPnl.Size.Height;
            // Finally, add the control
            reportItemMultiSolutionPnl.Controls.Add(optionPnl);
        }

        // add each of the given option panels to the screen.
        //======================================
        private void addOptionPanels(ReportItemMultiOptionPanel[]
          optionPnls)
        //======================================
        {
            // Layout is suspended so that adding many panels does one layout pass at ResumeLayout
            // rather than one pass per panel.
            reportItemMultiSolutionPnl.SuspendLayout();
            foreach (ReportItemMultiOptionPanel optPnl in optionPnls)
            {
                addOptionPanel(optPnl);
            }
            reportItemMultiSolutionPnl.ResumeLayout();
        }

        //======================================
        private void addBlankOption()
        //======================================
        {
            // The new panel gets both event handlers. Removing it restacks the list, and typing
            // into it appends another blank panel.
            ReportItemMultiOptionPanel optionPnl =
                new ReportItemMultiOptionPanel();
            optionPnl.RemoveConfirmed +=
                new System.EventHandler(multiChoiceOptionPnl_RemoveConfirmed);
            optionPnl.SolutionTextChanged +=
                new System.EventHandler(multiChoiceOptionPnl_TextChanged);
            // A fresh blank panel starts with scoring disabled whatever the Scored checkbox says.
            // It takes the checkbox's state once its text changes.
            optionPnl.ScoreEnabled = false;
            multiChoiceOptionPnls.Add(optionPnl);
            addOptionPanel(optionPnl);
        }

        //======================================
        private void clearOptionPanels()
        //======================================
        {
            // Controls.Clear also removes the header panel, so the header is added back and
            // currentSolutionY is reset to just below it before panels are restacked. This touches
            // only the screen; callers update multiChoiceOptionPnls themselves.
            reportItemMultiSolutionPnl.Controls.Clear();
            reportItemMultiSolutionPnl.Controls.Add(reportItemMultiSolHeaderPnl);
            currentSolutionY = reportItemMultiSolHeaderPnl.Location.Y
              + reportItemMultiSolHeaderPnl.Height;
        }

        //======================================
        public void EditReportItem(ReportItem repItm)
        //======================================
        {
            // editingReportItem is not set until EditReportItem is called
            // and allows saving to update existing items.

            editingReportItem = repItm;
            // Marks the dialog as editing, since editingReportItem is now set and saving will
            // replace rather than add.
            acceptBtn.Text = "Apply Changes";
            // Setting the name raises reportItemNameTxtBx_TextChanged when the text differs from
            // the current one. That enables the editing controls and sets firstDataEntered.
            reportItemNameTxtBx.Text = repItm.Name;
            // Modified is set true on each loaded box, as if the user had typed the text.
            reportItemNameTxtBx.Modified = true;
            // Any &deg; entity in the stored question is shown as a degree sign in the box.
            reportItemHeadingTxtBx.Text = repItm.Question.Replace("&deg;", "°");
            reportItemHeadingTxtBx.Modified = true;
            reportItemSolutionTxtBox.Text = repItm.SampleSolution;
            reportItemSolutionTxtBox.Modified = true;

            // Checking a radio button runs reportTypeRadBtn_CheckedChanged, which sets
            // reportItemType and ControlSet. A stored type with no case here leaves the type
            // controls as they were.
            switch (repItm.Type)
            {
                case (int)ReportItemTypes.SingleLineText:

                    reportTypeSingleTextRadBtn.Checked = true;
                    responseBoxWdth.Text = repItm.ResponseWidth;

                    feedbackHeading.Text = repItm.FeedbackHeading;
                    usrRespHeading.Text = repItm.UserResponseHeading;
                    break;
                case (int)ReportItemTypes.MultiLineText:
                    reportTypeMultiTxtRadBtn.Checked = true;
                    responseBoxHght.Text = repItm.ResponseHeight;
                    responseBoxWdth.Text = repItm.ResponseWidth;

                    feedbackHeading.Text = repItm.FeedbackHeading;
                    usrRespHeading.Text = repItm.UserResponseHeading;
                    break;
                case (int)ReportItemTypes.MultiChoice:
                    // Setting scored here raises scored_CheckedChanged over the old panel list.
                    // The panels rebuilt below take their ScoreEnabled from this value directly.
                    scored.Checked = repItm.Scored;
                    revealScores.Checked = repItm.ShowScores;
                    reportTypeMultiQuestRadBtn.Checked = true;

                    choiceFdBk.Text = repItm.FeedbackHeading;

                    // lists for the user choices.
                    choicesHdr.Text = repItm.PossibleOptionsHeading;
                    usrChoiceHdr.Text = repItm.UserResponseHeading;
                    break;
                case (int)ReportItemTypes.CheckedChoice:
                    accumulateChoices.Checked = repItm.AccumulateChoices;
                    scored.Checked = repItm.Scored;
                    revealScores.Checked = repItm.ShowScores;
                    reportTypeCheckedChoiceRadBtn.Checked = true;

                    choiceFdBk.Text = repItm.FeedbackHeading;

                    // lists for the user choices.
                    choicesHdr.Text = repItm.PossibleOptionsHeading;
                    usrChoiceHdr.Text = repItm.UserResponseHeading;
                    break;
                case (int)ReportItemTypes.FillInTheBlank:
                    reportTypeFillinBlankRadBtn.Checked = true;
                    responseBoxWdth.Text = repItm.ResponseWidth;
                    feedbackHeading.Text = repItm.FeedbackHeading;
                    usrRespHeading.Text = repItm.UserResponseHeading;
                    this.FillInBlankTxt.Text = repItm.FillInTheBlankString;
                    FillInBlankTxt.Modified = true;
                    RevealScoreChk.Checked = repItm.ShowScores;
                    ScoredFillInTheBlankCHK.Checked = repItm.Scored;
                    ScoreFillInBlankTxt.Text = repItm.Score.ToString();

                    break;
            }
            // Option panels are rebuilt from GetUserMultiResponses for every type. A blank panel
            // is then appended last, so the final list entry is the blank one.
            multiChoiceOptionPnls.Clear();
            clearOptionPanels();
            foreach (ReportItemMultiOption reportItmMultiOption
              in repItm.GetUserMultiResponses())
            {
                ReportItemMultiOptionPanel optPnl = new ReportItemMultiOptionPanel();
                optPnl.RemoveConfirmed +=
                    new System.EventHandler(multiChoiceOptionPnl_RemoveConfirmed);
                optPnl.SolutionTextChanged +=
                    new System.EventHandler(multiChoiceOptionPnl_TextChanged);
                optPnl.SetControls(reportItmMultiOption);
                optPnl.ScoreEnabled = scored.Checked;
                multiChoiceOptionPnls.Add(optPnl);
            }
            addOptionPanels((ReportItemMultiOptionPanel[])multiChoiceOptionPnls
              .ToArray(typeof(ReportItemMultiOptionPanel)));
            addBlankOption();
        }

        //======================================
        private void scored_CheckedChanged(object sender, System.EventArgs e)
        //======================================
        {
            // The last list entry is skipped; after addBlankOption that entry is the blank panel,
            // so it stays unscored. revealScores can be used only while scoring is on.
            foreach (ReportItemMultiOptionPanel optPnl
              in multiChoiceOptionPnls)
            {
                if (multiChoiceOptionPnls.IndexOf(optPnl) !=
                  (multiChoiceOptionPnls.Count - 1))
                    optPnl.ScoreEnabled = scored.Checked;
            }
            revealScores.Enabled = scored.Checked;
        }

        //======================================
        private void multiChoiceOptionPnl_RemoveConfirmed(object sender,
          EventArgs e)
        //======================================
        {
            // Call this handler before the panel removes its controls to
            // prevent a crash - I'm not sure why as normal deconstructor
            // arguments should still be intact.
            multiChoiceOptionPnls.Remove(sender);
            // Rebuilding from scratch closes the gap left by the removed panel and recomputes
            // every panel's position and colour. With panels A, B and C at Y 24, 104 and 184,
            // removing B moves C up to 104, and C takes B's shade.
            clearOptionPanels();
            addOptionPanels((ReportItemMultiOptionPanel[])
              multiChoiceOptionPnls.ToArray(typeof(ReportItemMultiOptionPanel)));
        }

        //======================================
        private void multiChoiceOptionPnl_TextChanged(object sender,
          EventArgs e)
        //======================================
        {
            // Each SolutionTextChanged event appends another blank panel. The panel that changed
            // then has scoring turned on or off to match the Scored checkbox.
            addBlankOption();
            ((ReportItemMultiOptionPanel)sender).ScoreEnabled =
              scored.Checked;
        }

        //======================================
        private void reportTypeRadBtn_CheckedChanged(
          object sender, System.EventArgs e)
        //======================================
        {
            // The handler checks only which button raised the event, not whether that button is
            // now checked. So it runs for the button losing its check as well as for the one
            // gaining it.
            if (sender == reportTypeSingleTextRadBtn)
            {
                reportItemType = (int)ReportItemTypes.SingleLineText;
                // Height applies only to multi-line boxes, so it is disabled for single-line
                // items.
                responseBoxHght.Enabled = false;
                ControlSet = TypeOfControls.TextResponseReportItem;
            }
            else if (sender == reportTypeMultiTxtRadBtn)
            {
                responseBoxHght.Enabled = true;
                reportItemType = (int)ReportItemTypes.MultiLineText;
                ControlSet = TypeOfControls.TextResponseReportItem;
            }
            else if (sender == reportTypeMultiQuestRadBtn)
            {
                reportItemType = (int)ReportItemTypes.MultiChoice;
                ControlSet = TypeOfControls.MultiResponseReportItem;
            }
            else if (sender == reportTypeCheckedChoiceRadBtn)
            {
                reportItemType = (int)ReportItemTypes.CheckedChoice;
                ControlSet = TypeOfControls.CheckedReponseReportItem;
            }
            else if (sender == reportTypeFillinBlankRadBtn)
            {
                responseBoxWdth.Enabled = true;
                reportItemType = (int)ReportItemTypes.FillInTheBlank;
                ControlSet = TypeOfControls.FillinTheBlankResponseReportItem;
            }
        }

        //======================================
        private void reportItemHeadingTxtBx_TextChanged(object sender,
          EventArgs e)
        //======================================
        {
            // The accept button starts disabled and is enabled by the first change to the heading,
            // not to the name.
            if (!this.acceptBtn.Enabled)
                this.acceptBtn.Enabled = true;
        }

        //======================================
        private void reportItemNameTxtBx_TextChanged(object sender,
          EventArgs e)
        //======================================
        {
            //enable the bottom controls once the text field's changed.
            //Just saves a bit of user propmting.
            textRespAddtnlSttgsGrp.Enabled =
                choiceFdBkHdrPnl.Enabled =
                shortAnsFdbckHdrPnl.Enabled =
                reportItemMultiSolutionPnl.Enabled =
                reportItemSolutionTxtBox.Enabled =
                reportItemTypeGrpBx.Enabled =
                reportItemHeadingTxtBx.Enabled = this.firstDataEntered = true;
        }

        #endregion
        //======================================

        //======================================
        #region Controls and Event Handlers
        //======================================

        //======================================
        protected override void Dispose(bool disposing)
        //======================================
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //======================================
        private void InitializeComponent()
        //======================================
        {
            this.reportItemNameLbl = new System.Windows.Forms.Label();
            this.reportItemNameTxtBx = new System.Windows.Forms.TextBox();
            this.reportTypeSingleTextRadBtn = new System.Windows.Forms.RadioButton();
            this.reportTypeMultiTxtRadBtn = new System.Windows.Forms.RadioButton();

            this.acceptBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();

            this.reportItemHeadingLbl = new System.Windows.Forms.Label();
            this.reportItemHeadingTxtBx = new System.Windows.Forms.TextBox();
            this.reportTypeMultiQuestRadBtn = new System.Windows.Forms.RadioButton();
            this.reportItemSolutionTxtBox = new System.Windows.Forms.TextBox();
            this.reportTypeCheckedChoiceRadBtn = new System.Windows.Forms.RadioButton();
            this.reportItemMultiSolutionPnl = new System.Windows.Forms.Panel();
            this.reportItemMultiSolHeaderPnl = new System.Windows.Forms.Panel();
            this.reportItemMultiPossSolLbl = new System.Windows.Forms.Label();
            this.reportItemMultiSolRespSelLbl = new System.Windows.Forms.Label();
            this.reportItemMultiSolRspNotSelLbl = new System.Windows.Forms.Label();
            this.reportItemTypeGrpBx = new System.Windows.Forms.GroupBox();
            this.reportTypeFillinBlankRadBtn = new System.Windows.Forms.RadioButton();
            this.usrRespHeadingLbl = new System.Windows.Forms.Label();
            this.usrRespHeading = new System.Windows.Forms.TextBox();
            this.feedbackHeading = new System.Windows.Forms.TextBox();
            this.feedbackHeadingLbl = new System.Windows.Forms.Label();
            this.shortAnsFdbckHdrPnl = new System.Windows.Forms.Panel();
            this.choiceFdBkHdrPnl = new System.Windows.Forms.Panel();
            this.choiceFdBk = new System.Windows.Forms.TextBox();
            this.choiceFdBkHdrLbl = new System.Windows.Forms.Label();
            this.choicesHdr = new System.Windows.Forms.TextBox();
            this.usrChoiceHdr = new System.Windows.Forms.TextBox();
            this.userChoiceHdrLbl = new System.Windows.Forms.Label();
            this.choicesHdrLbl = new System.Windows.Forms.Label();
            this.feedbackHdrGrp = new System.Windows.Forms.GroupBox();
            this.scored = new System.Windows.Forms.CheckBox();
            this.revealScores = new System.Windows.Forms.CheckBox();
            this.sampleSolGrp = new System.Windows.Forms.GroupBox();
            this.multiRespAddtnlSttngsGrp = new System.Windows.Forms.GroupBox();
            this.accumulateChoices = new System.Windows.Forms.CheckBox();
            this.textRespAddtnlSttgsGrp = new System.Windows.Forms.GroupBox();
            this.RevealScoreChk = new System.Windows.Forms.CheckBox();
            this.ScoredFillInTheBlankCHK = new System.Windows.Forms.CheckBox();
            this.responseBoxHght = new System.Windows.Forms.TextBox();
            this.responseBoxHghtLbl = new System.Windows.Forms.Label();
            this.responseBoxWdth = new System.Windows.Forms.TextBox();
            this.reponseBoxWdthLbl = new System.Windows.Forms.Label();
            this.FillinTheBlankPnl = new System.Windows.Forms.Panel();
            this.FillInBlankGrBox = new System.Windows.Forms.GroupBox();
            this.ScorFillInBlankLbl = new System.Windows.Forms.Label();
            this.ScoreFillInBlankTxt = new System.Windows.Forms.TextBox();
            this.FillInTheBlankLbl = new System.Windows.Forms.Label();
            this.FillInBlankTxt = new System.Windows.Forms.TextBox();
            this.reportItemMultiSolutionPnl.SuspendLayout();
            this.reportItemMultiSolHeaderPnl.SuspendLayout();
            this.reportItemTypeGrpBx.SuspendLayout();
            this.shortAnsFdbckHdrPnl.SuspendLayout();
            this.choiceFdBkHdrPnl.SuspendLayout();
            this.feedbackHdrGrp.SuspendLayout();
            this.sampleSolGrp.SuspendLayout();
            this.multiRespAddtnlSttngsGrp.SuspendLayout();
            this.textRespAddtnlSttgsGrp.SuspendLayout();
            this.FillinTheBlankPnl.SuspendLayout();
            this.FillInBlankGrBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // reportItemNameLbl
            // 
            this.reportItemNameLbl.Location = new System.Drawing.Point(8, 16);
            this.reportItemNameLbl.Name = "reportItemNameLbl";
            this.reportItemNameLbl.Size = new System.Drawing.Size(120, 16);
            this.reportItemNameLbl.TabIndex = 0;
            this.reportItemNameLbl.Text = "Identifying name";
            // 
            // reportItemNameTxtBx
            // 
            this.reportItemNameTxtBx.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.reportItemNameTxtBx.Location = new System.Drawing.Point(136, 16);
            this.reportItemNameTxtBx.Name = "reportItemNameTxtBx";
            this.reportItemNameTxtBx.Size = new System.Drawing.Size(456, 20);
            this.reportItemNameTxtBx.TabIndex = 0;
            this.reportItemNameTxtBx.Text = "This will name your report item in the user summary reports.";
            this.reportItemNameTxtBx.TextChanged += new System.EventHandler(this.reportItemNameTxtBx_TextChanged);
            this.reportItemNameTxtBx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.reportItemNameTxtBx_KeyPress);
            // 
            // reportTypeSingleTextRadBtn
            // 
            this.reportTypeSingleTextRadBtn.Checked = true;
            this.reportTypeSingleTextRadBtn.Location = new System.Drawing.Point(24, 16);
            this.reportTypeSingleTextRadBtn.Name = "reportTypeSingleTextRadBtn";
            this.reportTypeSingleTextRadBtn.Size = new System.Drawing.Size(120, 24);
            this.reportTypeSingleTextRadBtn.TabIndex = 2;
            this.reportTypeSingleTextRadBtn.TabStop = true;
            this.reportTypeSingleTextRadBtn.Text = "Singleline Text Box";
            this.reportTypeSingleTextRadBtn.CheckedChanged += new System.EventHandler(this.reportTypeRadBtn_CheckedChanged);
            // 
            // reportTypeMultiTxtRadBtn
            // 
            this.reportTypeMultiTxtRadBtn.Location = new System.Drawing.Point(24, 40);
            this.reportTypeMultiTxtRadBtn.Name = "reportTypeMultiTxtRadBtn";
            this.reportTypeMultiTxtRadBtn.Size = new System.Drawing.Size(120, 24);
            this.reportTypeMultiTxtRadBtn.TabIndex = 3;
            this.reportTypeMultiTxtRadBtn.Text = "Multiline Text Box";
            this.reportTypeMultiTxtRadBtn.CheckedChanged += new System.EventHandler(this.reportTypeRadBtn_CheckedChanged);
            // 
            // acceptBtn
            // 
            this.acceptBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.acceptBtn.Enabled = false;
            this.acceptBtn.Location = new System.Drawing.Point(390, 632);
            this.acceptBtn.Name = "acceptBtn";
            this.acceptBtn.Size = new System.Drawing.Size(120, 23);
            this.acceptBtn.TabIndex = 8;
            this.acceptBtn.Text = "Add This Report Item";
            this.acceptBtn.Click += new System.EventHandler(this.acceptBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(518, 632);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(80, 23);
            this.cancelBtn.TabIndex = 9;
            this.cancelBtn.Text = "Cancel";
            // 
            // reportItemHeadingLbl
            // 
            this.reportItemHeadingLbl.Location = new System.Drawing.Point(8, 48);
            this.reportItemHeadingLbl.Name = "reportItemHeadingLbl";
            this.reportItemHeadingLbl.Size = new System.Drawing.Size(120, 16);
            this.reportItemHeadingLbl.TabIndex = 7;
            this.reportItemHeadingLbl.Text = "Heading or Question";
            // 
            // reportItemHeadingTxtBx
            // 
            this.reportItemHeadingTxtBx.AcceptsReturn = true;
            this.reportItemHeadingTxtBx.AcceptsTab = true;
            this.reportItemHeadingTxtBx.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.reportItemHeadingTxtBx.Enabled = false;
            this.reportItemHeadingTxtBx.Location = new System.Drawing.Point(136, 48);
            this.reportItemHeadingTxtBx.Multiline = true;
            this.reportItemHeadingTxtBx.Name = "reportItemHeadingTxtBx";
            this.reportItemHeadingTxtBx.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.reportItemHeadingTxtBx.Size = new System.Drawing.Size(456, 58);
            this.reportItemHeadingTxtBx.TabIndex = 1;
            this.reportItemHeadingTxtBx.Text = "The text in this box will appear before your report item.";
            this.reportItemHeadingTxtBx.TextChanged += new System.EventHandler(this.reportItemHeadingTxtBx_TextChanged);
            // 
            // reportTypeMultiQuestRadBtn
            // 
            this.reportTypeMultiQuestRadBtn.Location = new System.Drawing.Point(223, 16);
            this.reportTypeMultiQuestRadBtn.Name = "reportTypeMultiQuestRadBtn";
            this.reportTypeMultiQuestRadBtn.Size = new System.Drawing.Size(153, 24);
            this.reportTypeMultiQuestRadBtn.TabIndex = 4;
            this.reportTypeMultiQuestRadBtn.Text = "Multichoice Question";
            this.reportTypeMultiQuestRadBtn.CheckedChanged += new System.EventHandler(this.reportTypeRadBtn_CheckedChanged);
            // 
            // reportItemSolutionTxtBox
            // 
            this.reportItemSolutionTxtBox.AcceptsReturn = true;
            this.reportItemSolutionTxtBox.AcceptsTab = true;
            this.reportItemSolutionTxtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportItemSolutionTxtBox.Enabled = false;
            this.reportItemSolutionTxtBox.Location = new System.Drawing.Point(3, 16);
            this.reportItemSolutionTxtBox.Multiline = true;
            this.reportItemSolutionTxtBox.Name = "reportItemSolutionTxtBox";
            this.reportItemSolutionTxtBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.reportItemSolutionTxtBox.Size = new System.Drawing.Size(578, 218);
            this.reportItemSolutionTxtBox.TabIndex = 6;
            this.reportItemSolutionTxtBox.Text = "The text in this box will appear as the model answer to a text field once report item has been submitted. If it is left blank no model answer will be provided.";
            // 
            // reportTypeCheckedChoiceRadBtn
            // 
            this.reportTypeCheckedChoiceRadBtn.Location = new System.Drawing.Point(223, 42);
            this.reportTypeCheckedChoiceRadBtn.Name = "reportTypeCheckedChoiceRadBtn";
            this.reportTypeCheckedChoiceRadBtn.Size = new System.Drawing.Size(173, 24);
            this.reportTypeCheckedChoiceRadBtn.TabIndex = 5;
            this.reportTypeCheckedChoiceRadBtn.Text = "Checked Choice Question";
            this.reportTypeCheckedChoiceRadBtn.CheckedChanged += new System.EventHandler(this.reportTypeRadBtn_CheckedChanged);
            // 
            // reportItemMultiSolutionPnl
            // 
            this.reportItemMultiSolutionPnl.AutoScroll = true;
            this.reportItemMultiSolutionPnl.Controls.Add(this.reportItemMultiSolHeaderPnl);
            this.reportItemMultiSolutionPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportItemMultiSolutionPnl.Enabled = false;
            this.reportItemMultiSolutionPnl.Location = new System.Drawing.Point(3, 16);
            this.reportItemMultiSolutionPnl.Name = "reportItemMultiSolutionPnl";
            this.reportItemMultiSolutionPnl.Size = new System.Drawing.Size(578, 218);
            this.reportItemMultiSolutionPnl.TabIndex = 7;
            this.reportItemMultiSolutionPnl.Visible = false;
            // 
            // reportItemMultiSolHeaderPnl
            // 
            this.reportItemMultiSolHeaderPnl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.reportItemMultiSolHeaderPnl.Controls.Add(this.reportItemMultiPossSolLbl);
            this.reportItemMultiSolHeaderPnl.Controls.Add(this.reportItemMultiSolRespSelLbl);
            this.reportItemMultiSolHeaderPnl.Controls.Add(this.reportItemMultiSolRspNotSelLbl);
            this.reportItemMultiSolHeaderPnl.Location = new System.Drawing.Point(0, 0);
            this.reportItemMultiSolHeaderPnl.Name = "reportItemMultiSolHeaderPnl";
            this.reportItemMultiSolHeaderPnl.Size = new System.Drawing.Size(539, 24);
            this.reportItemMultiSolHeaderPnl.TabIndex = 3;
            // 
            // reportItemMultiPossSolLbl
            // 
            this.reportItemMultiPossSolLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic
                        , System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportItemMultiPossSolLbl.Location = new System.Drawing.Point(8, 8);
            this.reportItemMultiPossSolLbl.Name = "reportItemMultiPossSolLbl";
            this.reportItemMultiPossSolLbl.Size = new System.Drawing.Size(120, 23);
            this.reportItemMultiPossSolLbl.TabIndex = 0;
            this.reportItemMultiPossSolLbl.Text = "Selection Items";
            // 
            // reportItemMultiSolRespSelLbl
            // 
            this.reportItemMultiSolRespSelLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic
                        , System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportItemMultiSolRespSelLbl.Location = new System.Drawing.Point(240, 8);
            this.reportItemMultiSolRespSelLbl.Name = "reportItemMultiSolRespSelLbl";
            this.reportItemMultiSolRespSelLbl.Size = new System.Drawing.Size(120, 23);
            this.reportItemMultiSolRespSelLbl.TabIndex = 1;
            this.reportItemMultiSolRespSelLbl.Text = "Response If Selected";
            // 
            // reportItemMultiSolRspNotSelLbl
            // 
            this.reportItemMultiSolRspNotSelLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic
                        , System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportItemMultiSolRspNotSelLbl.Location = new System.Drawing.Point(440, 8);
            this.reportItemMultiSolRspNotSelLbl.Name = "reportItemMultiSolRspNotSelLbl";
            this.reportItemMultiSolRspNotSelLbl.Size = new System.Drawing.Size(136, 23);
            this.reportItemMultiSolRspNotSelLbl.TabIndex = 2;
            this.reportItemMultiSolRspNotSelLbl.Text = "Response if not selected";
            // 
            // reportItemTypeGrpBx
            // 
            this.reportItemTypeGrpBx.Controls.Add(this.reportTypeFillinBlankRadBtn);
            this.reportItemTypeGrpBx.Controls.Add(this.reportTypeSingleTextRadBtn);
            this.reportItemTypeGrpBx.Controls.Add(this.reportTypeMultiTxtRadBtn);
            this.reportItemTypeGrpBx.Controls.Add(this.reportTypeMultiQuestRadBtn);
            this.reportItemTypeGrpBx.Controls.Add(this.reportTypeCheckedChoiceRadBtn);
            this.reportItemTypeGrpBx.Enabled = false;
            this.reportItemTypeGrpBx.Location = new System.Drawing.Point(8, 112);
            this.reportItemTypeGrpBx.Name = "reportItemTypeGrpBx";
            this.reportItemTypeGrpBx.Size = new System.Drawing.Size(584, 72);
            this.reportItemTypeGrpBx.TabIndex = 14;
            this.reportItemTypeGrpBx.TabStop = false;
            this.reportItemTypeGrpBx.Text = "Response type";
            // 
            // reportTypeFillinBlankRadBtn
            // 
            this.reportTypeFillinBlankRadBtn.Location = new System.Drawing.Point(432, 16);
            this.reportTypeFillinBlankRadBtn.Name = "reportTypeFillinBlankRadBtn";
            this.reportTypeFillinBlankRadBtn.Size = new System.Drawing.Size(146, 24);
            this.reportTypeFillinBlankRadBtn.TabIndex = 7;
            this.reportTypeFillinBlankRadBtn.Text = "Fill in the Blank(s)";
            this.reportTypeFillinBlankRadBtn.CheckedChanged += new System.EventHandler(this.reportTypeRadBtn_CheckedChanged);
            // 
            // usrRespHeadingLbl
            // 
            this.usrRespHeadingLbl.Location = new System.Drawing.Point(8, 0);
            this.usrRespHeadingLbl.Name = "usrRespHeadingLbl";
            this.usrRespHeadingLbl.Size = new System.Drawing.Size(128, 16);
            this.usrRespHeadingLbl.TabIndex = 15;
            this.usrRespHeadingLbl.Text = "User Response Heading";
            // 
            // usrRespHeading
            // 
            this.usrRespHeading.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.usrRespHeading.Location = new System.Drawing.Point(144, 0);
            this.usrRespHeading.Name = "usrRespHeading";
            this.usrRespHeading.Size = new System.Drawing.Size(411, 20);
            this.usrRespHeading.TabIndex = 16;
            this.usrRespHeading.Text = "Your Response";
            // 
            // feedbackHeading
            // 
            this.feedbackHeading.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.feedbackHeading.Location = new System.Drawing.Point(144, 24);
            this.feedbackHeading.Name = "feedbackHeading";
            this.feedbackHeading.Size = new System.Drawing.Size(411, 20);
            this.feedbackHeading.TabIndex = 18;
            this.feedbackHeading.Text = "Sample Response";
            // 
            // feedbackHeadingLbl
            // 
            this.feedbackHeadingLbl.Location = new System.Drawing.Point(8, 24);
            this.feedbackHeadingLbl.Name = "feedbackHeadingLbl";
            this.feedbackHeadingLbl.Size = new System.Drawing.Size(120, 16);
            this.feedbackHeadingLbl.TabIndex = 17;
            this.feedbackHeadingLbl.Text = "Feedback Heading:";
            // 
            // shortAnsFdbckHdrPnl
            // 
            this.shortAnsFdbckHdrPnl.Controls.Add(this.usrRespHeading);
            this.shortAnsFdbckHdrPnl.Controls.Add(this.feedbackHeading);
            this.shortAnsFdbckHdrPnl.Controls.Add(this.feedbackHeadingLbl);
            this.shortAnsFdbckHdrPnl.Controls.Add(this.usrRespHeadingLbl);
            this.shortAnsFdbckHdrPnl.Enabled = false;
            this.shortAnsFdbckHdrPnl.Location = new System.Drawing.Point(8, 16);
            this.shortAnsFdbckHdrPnl.Name = "shortAnsFdbckHdrPnl";
            this.shortAnsFdbckHdrPnl.Size = new System.Drawing.Size(565, 48);
            this.shortAnsFdbckHdrPnl.TabIndex = 19;
            // 
            // choiceFdBkHdrPnl
            // 
            this.choiceFdBkHdrPnl.Controls.Add(this.choiceFdBk);
            this.choiceFdBkHdrPnl.Controls.Add(this.choiceFdBkHdrLbl);
            this.choiceFdBkHdrPnl.Controls.Add(this.choicesHdr);
            this.choiceFdBkHdrPnl.Controls.Add(this.usrChoiceHdr);
            this.choiceFdBkHdrPnl.Controls.Add(this.userChoiceHdrLbl);
            this.choiceFdBkHdrPnl.Controls.Add(this.choicesHdrLbl);
            this.choiceFdBkHdrPnl.Enabled = false;
            this.choiceFdBkHdrPnl.Location = new System.Drawing.Point(8, 16);
            this.choiceFdBkHdrPnl.Name = "choiceFdBkHdrPnl";
            this.choiceFdBkHdrPnl.Size = new System.Drawing.Size(565, 72);
            this.choiceFdBkHdrPnl.TabIndex = 20;
            this.choiceFdBkHdrPnl.Visible = false;
            // 
            // choiceFdBk
            // 
            this.choiceFdBk.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.choiceFdBk.Location = new System.Drawing.Point(144, 48);
            this.choiceFdBk.Name = "choiceFdBk";
            this.choiceFdBk.Size = new System.Drawing.Size(411, 20);
            this.choiceFdBk.TabIndex = 20;
            this.choiceFdBk.Text = "Choice Feedback";
            // 
            // choiceFdBkHdrLbl
            // 
            this.choiceFdBkHdrLbl.Location = new System.Drawing.Point(8, 48);
            this.choiceFdBkHdrLbl.Name = "choiceFdBkHdrLbl";
            this.choiceFdBkHdrLbl.Size = new System.Drawing.Size(144, 16);
            this.choiceFdBkHdrLbl.TabIndex = 19;
            this.choiceFdBkHdrLbl.Text = "Choice Feedback Heading";
            // 
            // choicesHdr
            // 
            this.choicesHdr.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.choicesHdr.Location = new System.Drawing.Point(144, 0);
            this.choicesHdr.Name = "choicesHdr";
            this.choicesHdr.Size = new System.Drawing.Size(411, 20);
            this.choicesHdr.TabIndex = 16;
            this.choicesHdr.Text = "Possible options";
            // 
            // usrChoiceHdr
            // 
            this.usrChoiceHdr.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.usrChoiceHdr.Location = new System.Drawing.Point(144, 24);
            this.usrChoiceHdr.Name = "usrChoiceHdr";
            this.usrChoiceHdr.Size = new System.Drawing.Size(411, 20);
            this.usrChoiceHdr.TabIndex = 18;
            this.usrChoiceHdr.Text = "Your choice";
            // 
            // userChoiceHdrLbl
            // 
            this.userChoiceHdrLbl.Location = new System.Drawing.Point(8, 24);
            this.userChoiceHdrLbl.Name = "userChoiceHdrLbl";
            this.userChoiceHdrLbl.Size = new System.Drawing.Size(120, 16);
            this.userChoiceHdrLbl.TabIndex = 17;
            this.userChoiceHdrLbl.Text = "User Choice Heading:";
            // 
            // choicesHdrLbl
            // 
            this.choicesHdrLbl.Location = new System.Drawing.Point(8, 0);
            this.choicesHdrLbl.Name = "choicesHdrLbl";
            this.choicesHdrLbl.Size = new System.Drawing.Size(136, 16);
            this.choicesHdrLbl.TabIndex = 15;
            this.choicesHdrLbl.Text = "Possible Choices Heading";
            // 
            // feedbackHdrGrp
            // 
            this.feedbackHdrGrp.Controls.Add(this.shortAnsFdbckHdrPnl);
            this.feedbackHdrGrp.Controls.Add(this.choiceFdBkHdrPnl);
            this.feedbackHdrGrp.Location = new System.Drawing.Point(8, 192);
            this.feedbackHdrGrp.Name = "feedbackHdrGrp";
            this.feedbackHdrGrp.Size = new System.Drawing.Size(584, 96);
            this.feedbackHdrGrp.TabIndex = 21;
            this.feedbackHdrGrp.TabStop = false;
            this.feedbackHdrGrp.Text = "Headings of user feedback table";
            // 
            // scored
            // 
            this.scored.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.scored.Enabled = false;
            this.scored.Location = new System.Drawing.Point(16, 16);
            this.scored.Name = "scored";
            this.scored.Size = new System.Drawing.Size(64, 24);
            this.scored.TabIndex = 22;
            this.scored.Text = "Scored";
            this.scored.CheckedChanged += new System.EventHandler(this.scored_CheckedChanged);
            // 
            // revealScores
            // 
            this.revealScores.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.revealScores.Enabled = false;
            this.revealScores.Location = new System.Drawing.Point(96, 16);
            this.revealScores.Name = "revealScores";
            this.revealScores.Size = new System.Drawing.Size(144, 24);
            this.revealScores.TabIndex = 23;
            this.revealScores.Text = "Reveal scores to users";
            // 
            // sampleSolGrp
            // 
            this.sampleSolGrp.Controls.Add(this.reportItemMultiSolutionPnl);
            this.sampleSolGrp.Controls.Add(this.reportItemSolutionTxtBox);
            this.sampleSolGrp.Location = new System.Drawing.Point(8, 358);
            this.sampleSolGrp.Name = "sampleSolGrp";
            this.sampleSolGrp.Size = new System.Drawing.Size(584, 237);
            this.sampleSolGrp.TabIndex = 24;
            this.sampleSolGrp.TabStop = false;
            this.sampleSolGrp.Text = "Sample solution / Possible options";
            // 
            // multiRespAddtnlSttngsGrp
            // 
            this.multiRespAddtnlSttngsGrp.Controls.Add(this.accumulateChoices);
            this.multiRespAddtnlSttngsGrp.Controls.Add(this.scored);
            this.multiRespAddtnlSttngsGrp.Controls.Add(this.revealScores);
            this.multiRespAddtnlSttngsGrp.Location = new System.Drawing.Point(8, 288);
            this.multiRespAddtnlSttngsGrp.Name = "multiRespAddtnlSttngsGrp";
            this.multiRespAddtnlSttngsGrp.Size = new System.Drawing.Size(584, 48);
            this.multiRespAddtnlSttngsGrp.TabIndex = 25;
            this.multiRespAddtnlSttngsGrp.TabStop = false;
            this.multiRespAddtnlSttngsGrp.Text = "Additional settings";
            this.multiRespAddtnlSttngsGrp.Visible = false;
            // 
            // accumulateChoices
            // 
            this.accumulateChoices.AutoSize = true;
            this.accumulateChoices.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.accumulateChoices.Location = new System.Drawing.Point(253, 20);
            this.accumulateChoices.Name = "accumulateChoices";
            this.accumulateChoices.Size = new System.Drawing.Size(116, 17);
            this.accumulateChoices.TabIndex = 24;
            this.accumulateChoices.Text = "Accumulate scores";
            this.accumulateChoices.UseVisualStyleBackColor = true;
            // 
            // textRespAddtnlSttgsGrp
            // 
            this.textRespAddtnlSttgsGrp.Controls.Add(this.RevealScoreChk);
            this.textRespAddtnlSttgsGrp.Controls.Add(this.ScoredFillInTheBlankCHK);
            this.textRespAddtnlSttgsGrp.Controls.Add(this.responseBoxHght);
            this.textRespAddtnlSttgsGrp.Controls.Add(this.responseBoxHghtLbl);
            this.textRespAddtnlSttgsGrp.Controls.Add(this.responseBoxWdth);
            this.textRespAddtnlSttgsGrp.Controls.Add(this.reponseBoxWdthLbl);
            this.textRespAddtnlSttgsGrp.Enabled = false;
            this.textRespAddtnlSttgsGrp.Location = new System.Drawing.Point(8, 288);
            this.textRespAddtnlSttgsGrp.Name = "textRespAddtnlSttgsGrp";
            this.textRespAddtnlSttgsGrp.Size = new System.Drawing.Size(584, 48);
            this.textRespAddtnlSttgsGrp.TabIndex = 26;
            this.textRespAddtnlSttgsGrp.TabStop = false;
            this.textRespAddtnlSttgsGrp.Text = "Additional settings";
            // 
            // RevealScoreChk
            // 
            this.RevealScoreChk.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.RevealScoreChk.Enabled = false;
            this.RevealScoreChk.Location = new System.Drawing.Point(382, 11);
            this.RevealScoreChk.Name = "RevealScoreChk";
            this.RevealScoreChk.Size = new System.Drawing.Size(144, 24);
            this.RevealScoreChk.TabIndex = 24;
            this.RevealScoreChk.Text = "Reveal scores to users";
            this.RevealScoreChk.Visible = false;
            // 
            // ScoredFillInTheBlankCHK
            // 
            this.ScoredFillInTheBlankCHK.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ScoredFillInTheBlankCHK.Enabled = false;
            this.ScoredFillInTheBlankCHK.Location = new System.Drawing.Point(283, 10);
            this.ScoredFillInTheBlankCHK.Name = "ScoredFillInTheBlankCHK";
            this.ScoredFillInTheBlankCHK.Size = new System.Drawing.Size(64, 24);
            this.ScoredFillInTheBlankCHK.TabIndex = 23;
            this.ScoredFillInTheBlankCHK.Text = "Scored";
            this.ScoredFillInTheBlankCHK.Visible = false;
            this.ScoredFillInTheBlankCHK.CheckedChanged += new System.EventHandler(this.ScoredFillInTheBlankCHK_CheckedChanged);
            // 
            // responseBoxHght
            // 
            this.responseBoxHght.Enabled = false;
            this.responseBoxHght.Location = new System.Drawing.Point(408, 14);
            this.responseBoxHght.Name = "responseBoxHght";
            this.responseBoxHght.Size = new System.Drawing.Size(48, 20);
            this.responseBoxHght.TabIndex = 3;
            this.responseBoxHght.Text = "80px";
            // 
            // responseBoxHghtLbl
            // 
            this.responseBoxHghtLbl.AutoSize = true;
            this.responseBoxHghtLbl.Location = new System.Drawing.Point(280, 16);
            this.responseBoxHghtLbl.Name = "responseBoxHghtLbl";
            this.responseBoxHghtLbl.Size = new System.Drawing.Size(116, 13);
            this.responseBoxHghtLbl.TabIndex = 2;
            this.responseBoxHghtLbl.Text = "Height of response box";
            // 
            // responseBoxWdth
            // 
            this.responseBoxWdth.Location = new System.Drawing.Point(144, 14);
            this.responseBoxWdth.Name = "responseBoxWdth";
            this.responseBoxWdth.Size = new System.Drawing.Size(48, 20);
            this.responseBoxWdth.TabIndex = 1;
            this.responseBoxWdth.Text = "15%";
            // 
            // reponseBoxWdthLbl
            // 
            this.reponseBoxWdthLbl.AutoSize = true;
            this.reponseBoxWdthLbl.Location = new System.Drawing.Point(16, 16);
            this.reponseBoxWdthLbl.Name = "reponseBoxWdthLbl";
            this.reponseBoxWdthLbl.Size = new System.Drawing.Size(113, 13);
            this.reponseBoxWdthLbl.TabIndex = 0;
            this.reponseBoxWdthLbl.Text = "Width of response box";
            // 
            // FillinTheBlankPnl
            // 
            this.FillinTheBlankPnl.Controls.Add(this.FillInBlankGrBox);
            this.FillinTheBlankPnl.Location = new System.Drawing.Point(-1, 342);
            this.FillinTheBlankPnl.Name = "FillinTheBlankPnl";
            this.FillinTheBlankPnl.Size = new System.Drawing.Size(599, 236);
            this.FillinTheBlankPnl.TabIndex = 8;
            this.FillinTheBlankPnl.Visible = false;
            // 
            // FillInBlankGrBox
            // 
            this.FillInBlankGrBox.Controls.Add(this.ScorFillInBlankLbl);
            this.FillInBlankGrBox.Controls.Add(this.ScoreFillInBlankTxt);
            this.FillInBlankGrBox.Controls.Add(this.FillInTheBlankLbl);
            this.FillInBlankGrBox.Controls.Add(this.FillInBlankTxt);
            this.FillInBlankGrBox.Location = new System.Drawing.Point(9, 3);
            this.FillInBlankGrBox.Name = "FillInBlankGrBox";
            this.FillInBlankGrBox.Size = new System.Drawing.Size(584, 230);
            this.FillInBlankGrBox.TabIndex = 28;
            this.FillInBlankGrBox.TabStop = false;
            this.FillInBlankGrBox.Text = "Question / Answer";
            // 
            // ScorFillInBlankLbl
            // 
            this.ScorFillInBlankLbl.AutoSize = true;
            this.ScorFillInBlankLbl.Location = new System.Drawing.Point(5, 50);
            this.ScorFillInBlankLbl.Name = "ScorFillInBlankLbl";
            this.ScorFillInBlankLbl.Size = new System.Drawing.Size(35, 13);
            this.ScorFillInBlankLbl.TabIndex = 28;
            this.ScorFillInBlankLbl.Text = "Score";
            // 
            // ScoreFillInBlankTxt
            // 
            this.ScoreFillInBlankTxt.Enabled = false;
            this.ScoreFillInBlankTxt.Location = new System.Drawing.Point(46, 50);
            this.ScoreFillInBlankTxt.MaxLength = 4;
            this.ScoreFillInBlankTxt.Name = "ScoreFillInBlankTxt";
            this.ScoreFillInBlankTxt.Size = new System.Drawing.Size(30, 20);
            this.ScoreFillInBlankTxt.TabIndex = 13;
            this.ScoreFillInBlankTxt.Text = "0";
            this.ScoreFillInBlankTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreFillInBlankTxt_KeyPress);
            // 
            // FillInTheBlankLbl
            // 
            this.FillInTheBlankLbl.AutoSize = true;
            this.FillInTheBlankLbl.Location = new System.Drawing.Point(3, 29);
            this.FillInTheBlankLbl.Name = "FillInTheBlankLbl";
            this.FillInTheBlankLbl.Size = new System.Drawing.Size(148, 13);
            this.FillInTheBlankLbl.TabIndex = 12;
            this.FillInTheBlankLbl.Text = "Please put answer between ~";
            // 
            // FillInBlankTxt
            // 
            this.FillInBlankTxt.Location = new System.Drawing.Point(82, 50);
            this.FillInBlankTxt.Multiline = true;
            this.FillInBlankTxt.Name = "FillInBlankTxt";
            this.FillInBlankTxt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.FillInBlankTxt.Size = new System.Drawing.Size(491, 174);
            this.FillInBlankTxt.TabIndex = 6;
            // 
            // ReportItemDialog
            // 
            this.AcceptButton = this.acceptBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(602, 656);
            this.Controls.Add(this.FillinTheBlankPnl);
            this.Controls.Add(this.multiRespAddtnlSttngsGrp);
            this.Controls.Add(this.textRespAddtnlSttgsGrp);
            this.Controls.Add(this.sampleSolGrp);
            this.Controls.Add(this.reportItemTypeGrpBx);
            this.Controls.Add(this.reportItemHeadingTxtBx);
            this.Controls.Add(this.reportItemNameTxtBx);
            this.Controls.Add(this.reportItemHeadingLbl);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.acceptBtn);
            this.Controls.Add(this.reportItemNameLbl);
            this.Controls.Add(this.feedbackHdrGrp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportItemDialog";
            this.Text = "Adding Report Item";
            this.Shown += new System.EventHandler(this.ReportItemDialog_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReportItemDialog_FormClosing);
            this.reportItemMultiSolutionPnl.ResumeLayout(false);
            this.reportItemMultiSolHeaderPnl.ResumeLayout(false);
            this.reportItemTypeGrpBx.ResumeLayout(false);
            this.shortAnsFdbckHdrPnl.ResumeLayout(false);
            this.shortAnsFdbckHdrPnl.PerformLayout();
            this.choiceFdBkHdrPnl.ResumeLayout(false);
            this.choiceFdBkHdrPnl.PerformLayout();
            this.feedbackHdrGrp.ResumeLayout(false);
            this.sampleSolGrp.ResumeLayout(false);
            this.sampleSolGrp.PerformLayout();
            this.multiRespAddtnlSttngsGrp.ResumeLayout(false);
            this.multiRespAddtnlSttngsGrp.PerformLayout();
            this.textRespAddtnlSttgsGrp.ResumeLayout(false);
            this.textRespAddtnlSttgsGrp.PerformLayout();
            this.FillinTheBlankPnl.ResumeLayout(false);
            this.FillInBlankGrBox.ResumeLayout(false);
            this.FillInBlankGrBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //======================================
        private void ReportItemDialog_Shown(object sender, EventArgs e)
        //======================================
        {
            // Throws when the dialog is shown without ParentReport, because every save path calls
            // into it.
            if (null == ParentReport)
            {
                throw new ApplicationException(
                  "ParentReport object must be set before showing this dialog.");
            }
        }

        //======================================
        private void acceptBtn_Click(object sender, EventArgs e)
        //======================================
        {
            // Set before validation, so FormClosing will not prompt to save on this close or on
            // any later one.
            this.addreport = true;
            if (ReportItemIsValid())
            {
                if (null != editingReportItem)
                {
                    ParentReport.ReplaceReportItem(editingReportItem,
                      ConstructedReportItem);
                    // After the replace, editingReportItem refers to a newly built copy rather
                    // than the object passed to ReplaceReportItem, because each read of
                    // ConstructedReportItem creates a new item.
                    editingReportItem = ConstructedReportItem;
                }
                else
                {
                    // For a new item, the cleaned name must not already exist in ParentReport. On
                    // a match the dialog stays open so the user can rename it.
                    if (null != ParentReport.GetReportItemByName(
                      CleanReportItemName))
                    {
                        MessageBox.Show(
                          "This report item has the same name as another " +
                          "in this report.  Please choose a differant report item name.");
                        return;
                    }
                    ParentReport.AddReportItem(ConstructedReportItem);
                }
                // Setting DialogResult on a form shown with ShowDialog closes it. FormClosing then
                // skips its prompt because addreport is true.
                this.DialogResult = DialogResult.OK;
            }
            MessageBox.Show("Add a submitted button");
        }

        //======================================
        private bool ReportItemIsValid()
        //======================================
        {
            bool isValid = false;
            string responseMsg = string.Empty;
            // The name is checked before the heading, so only the first failing check is reported.
            // A name like "__" fails here because CleanReportItemName strips it to empty.
            if (CleanReportItemName == string.Empty)
            {
                responseMsg =
                  "The Identifying Name for the Report Item must contain at least one letter";
            }
            else
            {
                if (reportItemHeadingTxtBx.Text.Trim() == string.Empty)
                {
                    responseMsg = "Please enter a Heading or Question";
                }
                else
                {
                    isValid = true;
                }
            }
            if (!isValid)
            {
                MessageBox.Show(responseMsg, "Report Item",
                  MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            return isValid;
        }

        //======================================
        private void reportItemNameTxtBx_KeyPress(object sender,
          System.Windows.Forms.KeyPressEventArgs e)
        //======================================
        {
            // Setting Handled stops the character from reaching the box; this covers typed keys
            // only.
            if (badIdChars.IndexOf(e.KeyChar) != -1)
            {
                MessageBox.Show("A name cannot contain the following characters: "
                  + badIdChars, "Report Item", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                e.Handled = true;
            }
        }

        //======================================
        private void ScoredFillInTheBlankCHK_CheckedChanged(object sender,
          EventArgs e)
        //======================================
        {
            // The score box and the reveal checkbox are usable only while the fill-in item is
            // scored.
            this.RevealScoreChk.Enabled =
                ScoreFillInBlankTxt.Enabled = ScoredFillInTheBlankCHK.Checked;
        }

        //======================================
        private void ScoreFillInBlankTxt_KeyPress(object sender,
          KeyPressEventArgs e)
        //======================================
        {
            // Control characters are let through so that backspace still works. char.IsDigit also
            // accepts decimal digits from other scripts.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        //======================================
        private void ReportItemDialog_FormClosing(object sender,
          FormClosingEventArgs e)
        //======================================
        {
            // This only runs for closes that did not come through Accept. e.Cancel is set only
            // when a chosen save fails, so the form stays open then, and DialogResult is OK only
            // after a save.
            if (!this.addreport)
            {
                // Reached for Cancel, the close box or any other close. Answering No closes
                // without saving.
                if (MessageBox.Show("Do you want to save changes ?", " ",
                  MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (ReportItemIsValid())
                    {
                        if (null != editingReportItem)
                        {
                            ParentReport.ReplaceReportItem(editingReportItem,
                              ConstructedReportItem);

                        }
                        else
                        {
                            if (null != ParentReport.GetReportItemByName(
                              CleanReportItemName))
                            {
                                MessageBox.Show(
                                  "This report item has the same name as another in this report.  Please choose a differant report item name.");
                                // Cancelling the close keeps the dialog open so the user can
                                // change the duplicate name.
                                e.Cancel = true;
                                return;
                            }
                            ParentReport.AddReportItem(ConstructedReportItem);
                        }
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Validation has already shown its message, and the dialog stays open.
                        e.Cancel = true;
                    }
                }
            }
        }

        #endregion
        //======================================
    }
}
