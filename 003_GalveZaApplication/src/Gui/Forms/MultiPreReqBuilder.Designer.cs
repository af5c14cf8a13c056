namespace GalveZa.Application.Gui.Forms
{
    partial class MultiPreReqBuilder
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiPreReqBuilder));
            this.grdConditions = new System.Windows.Forms.DataGridView();
            this.bsConditions = new System.Windows.Forms.BindingSource(this.components);
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.bnConditions = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.dependsOnAvailabilityCmbo = new System.Windows.Forms.ComboBox();
            this.prSentenceLbl1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panelSentence = new System.Windows.Forms.Panel();
            this.adjustedSentence = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.colFirstParanthesis = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colCondition = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colWhatsDone = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colScoredAbove = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLastParanthesis = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colOperator = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnConditions)).BeginInit();
            this.bnConditions.SuspendLayout();
            this.panelSentence.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdConditions
            // 
            this.grdConditions.AllowUserToAddRows = false;
            this.grdConditions.AllowUserToDeleteRows = false;
            this.grdConditions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdConditions.AutoGenerateColumns = false;
            this.grdConditions.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllHeaders;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdConditions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grdConditions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdConditions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFirstParanthesis,
            this.colType,
            this.colName,
            this.colCondition,
            this.colWhatsDone,
            this.colScoredAbove,
            this.colLastParanthesis,
            this.colOperator});
            this.grdConditions.DataSource = this.bsConditions;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdConditions.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdConditions.Location = new System.Drawing.Point(12, 100);
            this.grdConditions.Name = "grdConditions";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdConditions.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grdConditions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdConditions.ShowRowErrors = false;
            this.grdConditions.Size = new System.Drawing.Size(818, 188);
            this.grdConditions.TabIndex = 25;
            this.grdConditions.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.grdConditions_CellBeginEdit);
            this.grdConditions.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdConditions_RowEnter);
            this.grdConditions.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdConditions_CellFormatting);
            this.grdConditions.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdConditions_CellEndEdit);
            this.grdConditions.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grdConditions_DataError);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(690, 51);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(140, 24);
            this.cancelBtn.TabIndex = 27;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.Enabled = false;
            this.okBtn.Location = new System.Drawing.Point(563, 51);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(124, 24);
            this.okBtn.TabIndex = 26;
            this.okBtn.Text = "Save";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // bnConditions
            // 
            this.bnConditions.AddNewItem = this.bindingNavigatorAddNewItem;
            this.bnConditions.BindingSource = this.bsConditions;
            this.bnConditions.CountItem = this.bindingNavigatorCountItem;
            this.bnConditions.DeleteItem = this.bindingNavigatorDeleteItem;
            this.bnConditions.Dock = System.Windows.Forms.DockStyle.None;
            this.bnConditions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorAddNewItem,
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.bindingNavigatorDeleteItem});
            this.bnConditions.Location = new System.Drawing.Point(12, 72);
            this.bnConditions.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bnConditions.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bnConditions.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bnConditions.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bnConditions.Name = "bnConditions";
            this.bnConditions.PositionItem = this.bindingNavigatorPositionItem;
            this.bnConditions.Size = new System.Drawing.Size(255, 25);
            this.bnConditions.TabIndex = 28;
            this.bnConditions.Text = "bindingNavigator1";
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorAddNewItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorAddNewItem.Image")));
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorAddNewItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorAddNewItem.Text = "Add new";
            this.bindingNavigatorAddNewItem.Click += new System.EventHandler(this.bindingNavigatorAddNewItem_Click);
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(35, 22);
            this.bindingNavigatorCountItem.Text = "of {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorDeleteItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorDeleteItem.Image")));
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorDeleteItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorDeleteItem.Text = "Delete";
            this.bindingNavigatorDeleteItem.Click += new System.EventHandler(this.bindingNavigatorDeleteItem_Click);
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Position";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 23);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "Move last";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // dependsOnAvailabilityCmbo
            // 
            this.dependsOnAvailabilityCmbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dependsOnAvailabilityCmbo.Items.AddRange(new object[] {
            "available",
            "not available"});
            this.dependsOnAvailabilityCmbo.Location = new System.Drawing.Point(15, 48);
            this.dependsOnAvailabilityCmbo.Name = "dependsOnAvailabilityCmbo";
            this.dependsOnAvailabilityCmbo.Size = new System.Drawing.Size(88, 21);
            this.dependsOnAvailabilityCmbo.TabIndex = 30;
            // 
            // prSentenceLbl1
            // 
            this.prSentenceLbl1.AutoSize = true;
            this.prSentenceLbl1.Location = new System.Drawing.Point(12, 22);
            this.prSentenceLbl1.Name = "prSentenceLbl1";
            this.prSentenceLbl1.Size = new System.Drawing.Size(10, 13);
            this.prSentenceLbl1.TabIndex = 33;
            this.prSentenceLbl1.Text = " ";
            this.prSentenceLbl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-16, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 34;
            this.label1.Text = "If";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(109, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 13);
            this.label2.TabIndex = 37;
            this.label2.Text = "If";
            // 
            // panelSentence
            // 
            this.panelSentence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSentence.AutoScroll = true;
            this.panelSentence.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelSentence.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSentence.Controls.Add(this.adjustedSentence);
            this.panelSentence.Location = new System.Drawing.Point(12, 316);
            this.panelSentence.Name = "panelSentence";
            this.panelSentence.Size = new System.Drawing.Size(818, 79);
            this.panelSentence.TabIndex = 39;
            // 
            // adjustedSentence
            // 
            this.adjustedSentence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.adjustedSentence.AutoSize = true;
            this.adjustedSentence.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.adjustedSentence.Location = new System.Drawing.Point(16, 8);
            this.adjustedSentence.Name = "adjustedSentence";
            this.adjustedSentence.Size = new System.Drawing.Size(175, 13);
            this.adjustedSentence.TabIndex = 35;
            this.adjustedSentence.Text = ">>Adjusted sentence will go here<<";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 291);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 13);
            this.label3.TabIndex = 40;
            this.label3.Text = "The sentence now reads:";
            // 
            // colFirstParanthesis
            // 
            this.colFirstParanthesis.DataPropertyName = "FirstParanthesis";
            this.colFirstParanthesis.FillWeight = 103.3592F;
            this.colFirstParanthesis.HeaderText = "Parentheses";
            this.colFirstParanthesis.Items.AddRange(new object[] {
            "(",
            ")",
            "-"});
            this.colFirstParanthesis.Name = "colFirstParanthesis";
            // 
            // colType
            // 
            this.colType.DataPropertyName = "Type";
            this.colType.FillWeight = 102.8318F;
            this.colType.HeaderText = "Type";
            this.colType.Items.AddRange(new object[] {
            "the action",
            "the item",
            "the location map",
            "the location",
            "the report"});
            this.colType.Name = "colType";
            this.colType.Width = 99;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "ObjectName";
            this.colName.FillWeight = 102.3726F;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            // 
            // colCondition
            // 
            this.colCondition.DataPropertyName = "Condition";
            this.colCondition.FillWeight = 101.9727F;
            this.colCondition.HeaderText = "Condition";
            this.colCondition.Name = "colCondition";
            this.colCondition.Width = 98;
            // 
            // colWhatsDone
            // 
            this.colWhatsDone.DataPropertyName = "WhatsDone";
            this.colWhatsDone.FillWeight = 101.6245F;
            this.colWhatsDone.HeaderText = "Action";
            this.colWhatsDone.Name = "colWhatsDone";
            this.colWhatsDone.Width = 99;
            // 
            // colScoredAbove
            // 
            this.colScoredAbove.DataPropertyName = "Restrictor";
            this.colScoredAbove.FillWeight = 81.05696F;
            this.colScoredAbove.HeaderText = "Scored Above";
            this.colScoredAbove.MaxInputLength = 5;
            this.colScoredAbove.Name = "colScoredAbove";
            this.colScoredAbove.Width = 78;
            // 
            // colLastParanthesis
            // 
            this.colLastParanthesis.DataPropertyName = "LastParanthesis";
            this.colLastParanthesis.FillWeight = 103.6753F;
            this.colLastParanthesis.HeaderText = "Parentheses";
            this.colLastParanthesis.Items.AddRange(new object[] {
            "(",
            ")",
            "-"});
            this.colLastParanthesis.Name = "colLastParanthesis";
            // 
            // colOperator
            // 
            this.colOperator.DataPropertyName = "Operator";
            this.colOperator.FillWeight = 103.1071F;
            this.colOperator.HeaderText = "Operator";
            this.colOperator.Items.AddRange(new object[] {
            "-",
            "AND",
            "OR"});
            this.colOperator.Name = "colOperator";
            // 
            // MultiPreReqBuilder
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 407);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panelSentence);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.prSentenceLbl1);
            this.Controls.Add(this.dependsOnAvailabilityCmbo);
            this.Controls.Add(this.bnConditions);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.grdConditions);
            this.Name = "MultiPreReqBuilder";
            this.Text = "Prerequisite Builder";
            this.Load += new System.EventHandler(this.MultiPreReqBuilder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnConditions)).EndInit();
            this.bnConditions.ResumeLayout(false);
            this.bnConditions.PerformLayout();
            this.panelSentence.ResumeLayout(false);
            this.panelSentence.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView grdConditions;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.BindingNavigator bnConditions;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.BindingSource bsConditions;
        private System.Windows.Forms.ComboBox dependsOnAvailabilityCmbo;
        private System.Windows.Forms.Label prSentenceLbl1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelSentence;
        private System.Windows.Forms.Label adjustedSentence;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridViewComboBoxColumn colFirstParanthesis;
        private System.Windows.Forms.DataGridViewComboBoxColumn colType;
        private System.Windows.Forms.DataGridViewComboBoxColumn colName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colCondition;
        private System.Windows.Forms.DataGridViewComboBoxColumn colWhatsDone;
        private System.Windows.Forms.DataGridViewTextBoxColumn colScoredAbove;
        private System.Windows.Forms.DataGridViewComboBoxColumn colLastParanthesis;
        private System.Windows.Forms.DataGridViewComboBoxColumn colOperator;
    }
}
