namespace outlook2jira
{
    partial class CreateIssueDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelSelectProject;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonCreateIssue;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.ComboBox comboBoxSelectProject;
        private System.Windows.Forms.Label labelSelectIssueType;
        private System.Windows.Forms.ComboBox comboBoxSelectIssueType;
        private System.Windows.Forms.CheckBox checkBoxAddHeaderInformation;
        private System.Windows.Forms.Label labelAdditionalSettings;
        private System.Windows.Forms.CheckBox checkBoxAssign;
        private System.Windows.Forms.CheckedListBox checkedListBoxAttachments;
        private System.Windows.Forms.Label labelAttachments;
        private System.Windows.Forms.CheckBox checkBoxEmbeddedBrowser;
        private System.Windows.Forms.CheckBox checkBoxAddMailAsAttachment;
        private System.Windows.Forms.RichTextBox textBoxDescription;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkBoxSelectAllAttachments;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(outlook2jira.CreateIssueDialog));
            this.labelSelectProject = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonCreateIssue = new System.Windows.Forms.Button();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.comboBoxSelectProject = new System.Windows.Forms.ComboBox();
            this.labelSelectIssueType = new System.Windows.Forms.Label();
            this.comboBoxSelectIssueType = new System.Windows.Forms.ComboBox();
            this.checkBoxAddHeaderInformation = new System.Windows.Forms.CheckBox();
            this.labelAdditionalSettings = new System.Windows.Forms.Label();
            this.checkBoxAssign = new System.Windows.Forms.CheckBox();
            this.checkedListBoxAttachments = new System.Windows.Forms.CheckedListBox();
            this.labelAttachments = new System.Windows.Forms.Label();
            this.checkBoxEmbeddedBrowser = new System.Windows.Forms.CheckBox();
            this.checkBoxAddMailAsAttachment = new System.Windows.Forms.CheckBox();
            this.textBoxDescription = new System.Windows.Forms.RichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxSelectAllAttachments = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelSelectProject
            // 
            resources.ApplyResources(this.labelSelectProject, "labelSelectProject");
            this.labelSelectProject.Name = "labelSelectProject";
            this.toolTip1.SetToolTip(this.labelSelectProject, resources.GetString("labelSelectProject.ToolTip"));
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip1.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonCreateIssue
            // 
            resources.ApplyResources(this.buttonCreateIssue, "buttonCreateIssue");
            this.buttonCreateIssue.Name = "buttonCreateIssue";
            this.toolTip1.SetToolTip(this.buttonCreateIssue, resources.GetString("buttonCreateIssue.ToolTip"));
            this.buttonCreateIssue.UseVisualStyleBackColor = true;
            this.buttonCreateIssue.Click += new System.EventHandler(this.buttonCreateIssue_Click);
            // 
            // textBoxSubject
            // 
            resources.ApplyResources(this.textBoxSubject, "textBoxSubject");
            this.textBoxSubject.Name = "textBoxSubject";
            this.toolTip1.SetToolTip(this.textBoxSubject, resources.GetString("textBoxSubject.ToolTip"));
            // 
            // labelSubject
            // 
            resources.ApplyResources(this.labelSubject, "labelSubject");
            this.labelSubject.Name = "labelSubject";
            this.toolTip1.SetToolTip(this.labelSubject, resources.GetString("labelSubject.ToolTip"));
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.toolTip1.SetToolTip(this.labelDescription, resources.GetString("labelDescription.ToolTip"));
            // 
            // comboBoxSelectProject
            // 
            resources.ApplyResources(this.comboBoxSelectProject, "comboBoxSelectProject");
            this.comboBoxSelectProject.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxSelectProject.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxSelectProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectProject.FormattingEnabled = true;
            this.comboBoxSelectProject.Name = "comboBoxSelectProject";
            this.toolTip1.SetToolTip(this.comboBoxSelectProject, resources.GetString("comboBoxSelectProject.ToolTip"));
            this.comboBoxSelectProject.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectProject_SelectedIndexChanged);
            // 
            // labelSelectIssueType
            // 
            resources.ApplyResources(this.labelSelectIssueType, "labelSelectIssueType");
            this.labelSelectIssueType.Name = "labelSelectIssueType";
            this.toolTip1.SetToolTip(this.labelSelectIssueType, resources.GetString("labelSelectIssueType.ToolTip"));
            // 
            // comboBoxSelectIssueType
            // 
            resources.ApplyResources(this.comboBoxSelectIssueType, "comboBoxSelectIssueType");
            this.comboBoxSelectIssueType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxSelectIssueType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxSelectIssueType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectIssueType.FormattingEnabled = true;
            this.comboBoxSelectIssueType.Name = "comboBoxSelectIssueType";
            this.toolTip1.SetToolTip(this.comboBoxSelectIssueType, resources.GetString("comboBoxSelectIssueType.ToolTip"));
            // 
            // checkBoxAddHeaderInformation
            // 
            resources.ApplyResources(this.checkBoxAddHeaderInformation, "checkBoxAddHeaderInformation");
            this.checkBoxAddHeaderInformation.Name = "checkBoxAddHeaderInformation";
            this.toolTip1.SetToolTip(this.checkBoxAddHeaderInformation, resources.GetString("checkBoxAddHeaderInformation.ToolTip"));
            this.checkBoxAddHeaderInformation.UseVisualStyleBackColor = true;
            this.checkBoxAddHeaderInformation.CheckedChanged += new System.EventHandler(this.checkBoxAddHeaderInformation_CheckedChanged);
            // 
            // labelAdditionalSettings
            // 
            resources.ApplyResources(this.labelAdditionalSettings, "labelAdditionalSettings");
            this.labelAdditionalSettings.Name = "labelAdditionalSettings";
            this.toolTip1.SetToolTip(this.labelAdditionalSettings, resources.GetString("labelAdditionalSettings.ToolTip"));
            // 
            // checkBoxAssign
            // 
            resources.ApplyResources(this.checkBoxAssign, "checkBoxAssign");
            this.checkBoxAssign.Name = "checkBoxAssign";
            this.toolTip1.SetToolTip(this.checkBoxAssign, resources.GetString("checkBoxAssign.ToolTip"));
            this.checkBoxAssign.UseVisualStyleBackColor = true;
            // 
            // checkedListBoxAttachments
            // 
            resources.ApplyResources(this.checkedListBoxAttachments, "checkedListBoxAttachments");
            this.checkedListBoxAttachments.CheckOnClick = true;
            this.checkedListBoxAttachments.FormattingEnabled = true;
            this.checkedListBoxAttachments.Name = "checkedListBoxAttachments";
            this.toolTip1.SetToolTip(this.checkedListBoxAttachments, resources.GetString("checkedListBoxAttachments.ToolTip"));
            // 
            // labelAttachments
            // 
            resources.ApplyResources(this.labelAttachments, "labelAttachments");
            this.labelAttachments.Name = "labelAttachments";
            this.toolTip1.SetToolTip(this.labelAttachments, resources.GetString("labelAttachments.ToolTip"));
            // 
            // checkBoxEmbeddedBrowser
            // 
            resources.ApplyResources(this.checkBoxEmbeddedBrowser, "checkBoxEmbeddedBrowser");
            this.checkBoxEmbeddedBrowser.Name = "checkBoxEmbeddedBrowser";
            this.toolTip1.SetToolTip(this.checkBoxEmbeddedBrowser, resources.GetString("checkBoxEmbeddedBrowser.ToolTip"));
            this.checkBoxEmbeddedBrowser.UseVisualStyleBackColor = true;
            // 
            // checkBoxAddMailAsAttachment
            // 
            resources.ApplyResources(this.checkBoxAddMailAsAttachment, "checkBoxAddMailAsAttachment");
            this.checkBoxAddMailAsAttachment.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxAddMailAsAttachment.Name = "checkBoxAddMailAsAttachment";
            this.toolTip1.SetToolTip(this.checkBoxAddMailAsAttachment, resources.GetString("checkBoxAddMailAsAttachment.ToolTip"));
            this.checkBoxAddMailAsAttachment.UseVisualStyleBackColor = true;
            // 
            // textBoxDescription
            // 
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.Name = "textBoxDescription";
            this.toolTip1.SetToolTip(this.textBoxDescription, resources.GetString("textBoxDescription.ToolTip"));
            this.textBoxDescription.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBoxDescription_MouseUp);
            // 
            // checkBoxSelectAllAttachments
            // 
            resources.ApplyResources(this.checkBoxSelectAllAttachments, "checkBoxSelectAllAttachments");
            this.checkBoxSelectAllAttachments.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxSelectAllAttachments.Name = "checkBoxSelectAllAttachments";
            this.toolTip1.SetToolTip(this.checkBoxSelectAllAttachments, resources.GetString("checkBoxSelectAllAttachments.ToolTip"));
            this.checkBoxSelectAllAttachments.UseVisualStyleBackColor = true;
            this.checkBoxSelectAllAttachments.CheckedChanged += new System.EventHandler(this.checkBoxSelectAllAttachments_CheckedChanged);
            // 
            // CreateIssueDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.checkBoxSelectAllAttachments);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.checkBoxAddMailAsAttachment);
            this.Controls.Add(this.checkBoxEmbeddedBrowser);
            this.Controls.Add(this.labelAttachments);
            this.Controls.Add(this.checkedListBoxAttachments);
            this.Controls.Add(this.checkBoxAssign);
            this.Controls.Add(this.labelAdditionalSettings);
            this.Controls.Add(this.checkBoxAddHeaderInformation);
            this.Controls.Add(this.comboBoxSelectIssueType);
            this.Controls.Add(this.labelSelectIssueType);
            this.Controls.Add(this.comboBoxSelectProject);
            this.Controls.Add(this.labelSubject);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxSubject);
            this.Controls.Add(this.buttonCreateIssue);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelSelectProject);
            this.Name = "CreateIssueDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CreateIssueDialog_FormClosed);
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
