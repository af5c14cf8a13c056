namespace GalveZa.Application.Gui.Forms
{
    partial class PrereqBuilder
    {
       
        private const int DependsOnActionIdx = 0;
        private const int DependsOnItemIdx = 1;
        private const int DependsOnLocationMapIdx = 2;
        private const int DependsOnLocationIdx = 3;
        private const int DependsOnReportIdx = 4;

        private const int DependsOnavailabilityAIdx = 5;
        private const int DependsOnOperatorIdx = 6;
        private string scenObjName;
        private string scenObjType;
        private bool editingPrereq = false;

        private ZenneNexPCommon.Application.Context.ApplicationManager appManager;
        private ZenneNexPCommon.Application.Core.Prereq currentPrereq;
        private PrereqsPanel prereqPanel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Label nowReadsLbl;
        private System.Windows.Forms.Label adjustedSentence;
        private System.Windows.Forms.Panel sentencePnl;
        private System.Windows.Forms.Label prSentenceLbl1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.plsAdjSentenceLbl = new System.Windows.Forms.Label();
            this.nowReadsLbl = new System.Windows.Forms.Label();
            this.adjustedSentence = new System.Windows.Forms.Label();
            this.sentencePnl = new System.Windows.Forms.Panel();
            this.conditionLbl = new System.Windows.Forms.Label();
            this.dependsOnAvailabilityCmbo2 = new System.Windows.Forms.ComboBox();
            this.scoreTB = new System.Windows.Forms.TextBox();
            this.prSentenceLbl1 = new System.Windows.Forms.Label();
            this.PrereqGridView = new System.Windows.Forms.DataGridView();
            this.dependsOnTypeCmbo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dependsOnNameCmbo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.conditionCmbo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.whatsDoneCmbo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.DependsOnOperatorCmbo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.scoredAbove = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sentencePnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PrereqGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.Enabled = false;
            this.okBtn.Location = new System.Drawing.Point(627, 207);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(120, 24);
            this.okBtn.TabIndex = 6;
            this.okBtn.Text = "Add this prerequisite";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(747, 207);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(136, 24);
            this.cancelBtn.TabIndex = 7;
            this.cancelBtn.Text = "Cancel this prerequisite";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // plsAdjSentenceLbl
            // 
            this.plsAdjSentenceLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.plsAdjSentenceLbl.Location = new System.Drawing.Point(8, 16);
            this.plsAdjSentenceLbl.Name = "plsAdjSentenceLbl";
            this.plsAdjSentenceLbl.Size = new System.Drawing.Size(168, 16);
            this.plsAdjSentenceLbl.TabIndex = 12;
            this.plsAdjSentenceLbl.Text = "Please adjust this sentence:";
            // 
            // nowReadsLbl
            // 
            this.nowReadsLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nowReadsLbl.Location = new System.Drawing.Point(16, 151);
            this.nowReadsLbl.Name = "nowReadsLbl";
            this.nowReadsLbl.Size = new System.Drawing.Size(168, 16);
            this.nowReadsLbl.TabIndex = 19;
            this.nowReadsLbl.Text = "The sentence now reads:";
            // 
            // adjustedSentence
            // 
            this.adjustedSentence.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.adjustedSentence.Location = new System.Drawing.Point(24, 167);
            this.adjustedSentence.Name = "adjustedSentence";
            this.adjustedSentence.Size = new System.Drawing.Size(820, 33);
            this.adjustedSentence.TabIndex = 20;
            this.adjustedSentence.Text = ">>Adjusted sentence will go here<<";
            // 
            // sentencePnl
            // 
            this.sentencePnl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sentencePnl.Controls.Add(this.conditionLbl);
            this.sentencePnl.Controls.Add(this.dependsOnAvailabilityCmbo2);
            this.sentencePnl.Controls.Add(this.scoreTB);
            this.sentencePnl.Location = new System.Drawing.Point(155, 32);
            this.sentencePnl.Name = "sentencePnl";
            this.sentencePnl.Size = new System.Drawing.Size(736, 24);
            this.sentencePnl.TabIndex = 23;
            // 
            // conditionLbl
            // 
            this.conditionLbl.AutoSize = true;
            this.conditionLbl.Location = new System.Drawing.Point(147, 3);
            this.conditionLbl.Name = "conditionLbl";
            this.conditionLbl.Size = new System.Drawing.Size(12, 13);
            this.conditionLbl.TabIndex = 6;
            this.conditionLbl.Text = "if";
            // 
            // dependsOnAvailabilityCmbo2
            // 
            this.dependsOnAvailabilityCmbo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dependsOnAvailabilityCmbo2.Items.AddRange(new object[] {
            "available",
            "not available"});
            this.dependsOnAvailabilityCmbo2.Location = new System.Drawing.Point(0, 0);
            this.dependsOnAvailabilityCmbo2.Name = "dependsOnAvailabilityCmbo2";
            this.dependsOnAvailabilityCmbo2.Size = new System.Drawing.Size(88, 21);
            this.dependsOnAvailabilityCmbo2.TabIndex = 0;
            this.dependsOnAvailabilityCmbo2.SelectedIndexChanged += new System.EventHandler(this.dependsOnAvailabilityCmbo_SelectedIndexChanged);
            // 
            // scoreTB
            // 
            this.scoreTB.Location = new System.Drawing.Point(629, 0);
            this.scoreTB.Name = "scoreTB";
            this.scoreTB.Size = new System.Drawing.Size(24, 20);
            this.scoreTB.TabIndex = 5;
            this.scoreTB.Text = "0";
            this.scoreTB.Visible = false;
            this.scoreTB.TextChanged += new System.EventHandler(this.score_TextChanged);
            // 
            // prSentenceLbl1
            // 
            this.prSentenceLbl1.AutoSize = true;
            this.prSentenceLbl1.Location = new System.Drawing.Point(16, 32);
            this.prSentenceLbl1.Name = "prSentenceLbl1";
            this.prSentenceLbl1.Size = new System.Drawing.Size(105, 13);
            this.prSentenceLbl1.TabIndex = 20;
            this.prSentenceLbl1.Text = "I want this {0}: \"{1}\" ";
            this.prSentenceLbl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PrereqGridView
            // 
            this.PrereqGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PrereqGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dependsOnTypeCmbo,
            this.dependsOnNameCmbo,
            this.conditionCmbo,
            this.whatsDoneCmbo,
            this.DependsOnOperatorCmbo,
            this.scoredAbove});
            this.PrereqGridView.Location = new System.Drawing.Point(155, 59);
            this.PrereqGridView.Name = "PrereqGridView";
            this.PrereqGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.PrereqGridView.ShowRowErrors = false;
            this.PrereqGridView.Size = new System.Drawing.Size(543, 90);
            this.PrereqGridView.TabIndex = 24;
            this.PrereqGridView.VirtualMode = true;
            this.PrereqGridView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.PrereqGridView_CellBeginEdit);
            this.PrereqGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.PrereqGridView_RowEnter);
            this.PrereqGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.PrereqGridView_EditingControlShowing);
            this.PrereqGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PrereqGridView_CellContentClick);
            // 
            // dependsOnTypeCmbo
            // 
            this.dependsOnTypeCmbo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dependsOnTypeCmbo.DataPropertyName = "dependsOnTypeCmbo";
            this.dependsOnTypeCmbo.HeaderText = "Type";
            this.dependsOnTypeCmbo.Items.AddRange(new object[] {
            "the action:",
            "the item:",
            "the location map:",
            "the location:",
            "the report:"});
            this.dependsOnTypeCmbo.Name = "dependsOnTypeCmbo";
            // 
            // dependsOnNameCmbo
            // 
            this.dependsOnNameCmbo.DataPropertyName = "dependsOnNameCmbo";
            this.dependsOnNameCmbo.HeaderText = "Name";
            this.dependsOnNameCmbo.Name = "dependsOnNameCmbo";
            // 
            // conditionCmbo
            // 
            this.conditionCmbo.DataPropertyName = "conditionCmbo";
            this.conditionCmbo.HeaderText = "Condition";
            this.conditionCmbo.Name = "conditionCmbo";
            // 
            // whatsDoneCmbo
            // 
            this.whatsDoneCmbo.DataPropertyName = "whatsDoneCmbo";
            this.whatsDoneCmbo.HeaderText = "whatsDone";
            this.whatsDoneCmbo.Name = "whatsDoneCmbo";
            // 
            // DependsOnOperatorCmbo
            // 
            this.DependsOnOperatorCmbo.DataPropertyName = "DependsOnOperatorCmbo";
            this.DependsOnOperatorCmbo.HeaderText = "AND/OR";
            this.DependsOnOperatorCmbo.Items.AddRange(new object[] {
            "AND",
            "OR"});
            this.DependsOnOperatorCmbo.Name = "DependsOnOperatorCmbo";
            this.DependsOnOperatorCmbo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DependsOnOperatorCmbo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // scoredAbove
            // 
            this.scoredAbove.DataPropertyName = "scoredAbove";
            this.scoredAbove.HeaderText = "Scored Above";
            this.scoredAbove.Name = "scoredAbove";
            // 
            // PrereqBuilder
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(891, 238);
            this.ControlBox = false;
            this.Controls.Add(this.PrereqGridView);
            this.Controls.Add(this.sentencePnl);
            this.Controls.Add(this.adjustedSentence);
            this.Controls.Add(this.prSentenceLbl1);
            this.Controls.Add(this.nowReadsLbl);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.plsAdjSentenceLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrereqBuilder";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Prerequisite Builder";
            this.TopMost = true;
            this.sentencePnl.ResumeLayout(false);
            this.sentencePnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PrereqGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.ComboBox dependsOnAvailabilityCmbo2;
        private System.Windows.Forms.Label conditionLbl;
        
        private System.Windows.Forms.Label plsAdjSentenceLbl;
        private System.Windows.Forms.TextBox scoreTB;

        #endregion
        private System.Windows.Forms.DataGridView PrereqGridView;
        private int rowindex;

        private int RowIndex
        {
            get { return rowindex; }
            set { rowindex = value; }
        }
        private System.Windows.Forms.DataGridViewComboBoxColumn dependsOnTypeCmbo;
        private System.Windows.Forms.DataGridViewComboBoxColumn dependsOnNameCmbo;
        private System.Windows.Forms.DataGridViewComboBoxColumn conditionCmbo;
        private System.Windows.Forms.DataGridViewComboBoxColumn whatsDoneCmbo;
        private System.Windows.Forms.DataGridViewComboBoxColumn DependsOnOperatorCmbo;
        private System.Windows.Forms.DataGridViewTextBoxColumn scoredAbove;

        private int columnindex;

        private int ColumnIndex
        {
            get { return columnindex; }
            set { columnindex = value; }
        }
        }
    }
