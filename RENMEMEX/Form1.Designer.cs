namespace RENMEMEX
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.progressBarTabel = new System.Windows.Forms.ProgressBar();
            this.tablePanel = new System.Windows.Forms.Panel();
            this.textBoxPage = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.NextPageBtn = new System.Windows.Forms.Button();
            this.ProPageBtn = new System.Windows.Forms.Button();
            this.LanguageText = new System.Windows.Forms.Label();
            this.TotalRefresh = new System.Windows.Forms.Button();
            this.TotalNum = new System.Windows.Forms.Label();
            this.ReceiveNum = new System.Windows.Forms.Label();
            this.ReceiveNumText = new System.Windows.Forms.Label();
            this.ReadgroupBox = new System.Windows.Forms.GroupBox();
            this.buttonNoGet = new System.Windows.Forms.Button();
            this.buttonIsGet = new System.Windows.Forms.Button();
            this.labelGroup = new System.Windows.Forms.Label();
            this.textBoxEnd = new System.Windows.Forms.TextBox();
            this.labelAline = new System.Windows.Forms.Label();
            this.textBoxBegin = new System.Windows.Forms.TextBox();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.radioButtonSegment = new System.Windows.Forms.RadioButton();
            this.totalText = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.snoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.u1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.i1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.s1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pF1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.u2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.i2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.s2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pF2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.u3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.i3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.s3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pF3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.deviceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnExportData = new System.Windows.Forms.Button();
            this.GetDatebutton = new System.Windows.Forms.Button();
            this.ConStatuLabel = new System.Windows.Forms.Label();
            this.comboBoxPorts = new System.Windows.Forms.ComboBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.tablePanel.SuspendLayout();
            this.ReadgroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceBindingSource)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.groupBox1.Controls.Add(this.progressBarTabel);
            this.groupBox1.Controls.Add(this.tablePanel);
            this.groupBox1.Controls.Add(this.panel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // progressBarTabel
            // 
            resources.ApplyResources(this.progressBarTabel, "progressBarTabel");
            this.progressBarTabel.BackColor = System.Drawing.SystemColors.Menu;
            this.progressBarTabel.Name = "progressBarTabel";
            this.progressBarTabel.UseWaitCursor = true;
            // 
            // tablePanel
            // 
            resources.ApplyResources(this.tablePanel, "tablePanel");
            this.tablePanel.BackColor = System.Drawing.SystemColors.Control;
            this.tablePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tablePanel.Controls.Add(this.textBoxPage);
            this.tablePanel.Controls.Add(this.label2);
            this.tablePanel.Controls.Add(this.label1);
            this.tablePanel.Controls.Add(this.NextPageBtn);
            this.tablePanel.Controls.Add(this.ProPageBtn);
            this.tablePanel.Controls.Add(this.LanguageText);
            this.tablePanel.Controls.Add(this.TotalRefresh);
            this.tablePanel.Controls.Add(this.TotalNum);
            this.tablePanel.Controls.Add(this.ReceiveNum);
            this.tablePanel.Controls.Add(this.ReceiveNumText);
            this.tablePanel.Controls.Add(this.ReadgroupBox);
            this.tablePanel.Controls.Add(this.totalText);
            this.tablePanel.Controls.Add(this.dataGridView1);
            this.tablePanel.Name = "tablePanel";
            // 
            // textBoxPage
            // 
            resources.ApplyResources(this.textBoxPage, "textBoxPage");
            this.textBoxPage.Name = "textBoxPage";
            this.textBoxPage.TextChanged += new System.EventHandler(this.textBoxPage_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Name = "label1";
            // 
            // NextPageBtn
            // 
            resources.ApplyResources(this.NextPageBtn, "NextPageBtn");
            this.NextPageBtn.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.NextPageBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NextPageBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.NextPageBtn.Name = "NextPageBtn";
            this.NextPageBtn.UseVisualStyleBackColor = false;
            this.NextPageBtn.Click += new System.EventHandler(this.NextPageBtn_Click);
            // 
            // ProPageBtn
            // 
            resources.ApplyResources(this.ProPageBtn, "ProPageBtn");
            this.ProPageBtn.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ProPageBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ProPageBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ProPageBtn.Name = "ProPageBtn";
            this.ProPageBtn.UseVisualStyleBackColor = false;
            this.ProPageBtn.Click += new System.EventHandler(this.ProPageBtn_Click);
            // 
            // LanguageText
            // 
            resources.ApplyResources(this.LanguageText, "LanguageText");
            this.LanguageText.BackColor = System.Drawing.SystemColors.Control;
            this.LanguageText.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LanguageText.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.LanguageText.Name = "LanguageText";
            this.LanguageText.Click += new System.EventHandler(this.LanguageText_Click);
            // 
            // TotalRefresh
            // 
            resources.ApplyResources(this.TotalRefresh, "TotalRefresh");
            this.TotalRefresh.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TotalRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TotalRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TotalRefresh.Name = "TotalRefresh";
            this.TotalRefresh.UseVisualStyleBackColor = false;
            this.TotalRefresh.Click += new System.EventHandler(this.TotalRefresh_Click);
            // 
            // TotalNum
            // 
            resources.ApplyResources(this.TotalNum, "TotalNum");
            this.TotalNum.Name = "TotalNum";
            // 
            // ReceiveNum
            // 
            resources.ApplyResources(this.ReceiveNum, "ReceiveNum");
            this.ReceiveNum.Name = "ReceiveNum";
            // 
            // ReceiveNumText
            // 
            resources.ApplyResources(this.ReceiveNumText, "ReceiveNumText");
            this.ReceiveNumText.BackColor = System.Drawing.SystemColors.Control;
            this.ReceiveNumText.Name = "ReceiveNumText";
            // 
            // ReadgroupBox
            // 
            this.ReadgroupBox.BackColor = System.Drawing.SystemColors.Menu;
            this.ReadgroupBox.Controls.Add(this.buttonNoGet);
            this.ReadgroupBox.Controls.Add(this.buttonIsGet);
            this.ReadgroupBox.Controls.Add(this.labelGroup);
            this.ReadgroupBox.Controls.Add(this.textBoxEnd);
            this.ReadgroupBox.Controls.Add(this.labelAline);
            this.ReadgroupBox.Controls.Add(this.textBoxBegin);
            this.ReadgroupBox.Controls.Add(this.radioButtonAll);
            this.ReadgroupBox.Controls.Add(this.radioButtonSegment);
            resources.ApplyResources(this.ReadgroupBox, "ReadgroupBox");
            this.ReadgroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ReadgroupBox.Name = "ReadgroupBox";
            this.ReadgroupBox.TabStop = false;
            // 
            // buttonNoGet
            // 
            resources.ApplyResources(this.buttonNoGet, "buttonNoGet");
            this.buttonNoGet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonNoGet.Name = "buttonNoGet";
            this.buttonNoGet.UseVisualStyleBackColor = true;
            this.buttonNoGet.Click += new System.EventHandler(this.ButtonNoGet_Click);
            // 
            // buttonIsGet
            // 
            resources.ApplyResources(this.buttonIsGet, "buttonIsGet");
            this.buttonIsGet.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.buttonIsGet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonIsGet.Name = "buttonIsGet";
            this.buttonIsGet.UseVisualStyleBackColor = false;
            this.buttonIsGet.Click += new System.EventHandler(this.ButtonIsGet_Click);
            // 
            // labelGroup
            // 
            resources.ApplyResources(this.labelGroup, "labelGroup");
            this.labelGroup.Name = "labelGroup";
            // 
            // textBoxEnd
            // 
            this.textBoxEnd.BackColor = System.Drawing.SystemColors.HighlightText;
            this.textBoxEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxEnd, "textBoxEnd");
            this.textBoxEnd.Name = "textBoxEnd";
            this.textBoxEnd.TextChanged += new System.EventHandler(this.TextBoxEnd_TextChange);
            // 
            // labelAline
            // 
            resources.ApplyResources(this.labelAline, "labelAline");
            this.labelAline.Name = "labelAline";
            // 
            // textBoxBegin
            // 
            this.textBoxBegin.BackColor = System.Drawing.SystemColors.HighlightText;
            this.textBoxBegin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxBegin, "textBoxBegin");
            this.textBoxBegin.Name = "textBoxBegin";
            this.textBoxBegin.TextChanged += new System.EventHandler(this.TextBoxBegin_TextChange);
            // 
            // radioButtonAll
            // 
            resources.ApplyResources(this.radioButtonAll, "radioButtonAll");
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            // 
            // radioButtonSegment
            // 
            resources.ApplyResources(this.radioButtonSegment, "radioButtonSegment");
            this.radioButtonSegment.Checked = true;
            this.radioButtonSegment.Name = "radioButtonSegment";
            this.radioButtonSegment.TabStop = true;
            this.radioButtonSegment.UseVisualStyleBackColor = true;
            // 
            // totalText
            // 
            resources.ApplyResources(this.totalText, "totalText");
            this.totalText.BackColor = System.Drawing.SystemColors.Control;
            this.totalText.Name = "totalText";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle23;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.snoDataGridViewTextBoxColumn,
            this.timeDataGridViewTextBoxColumn,
            this.u1DataGridViewTextBoxColumn,
            this.i1DataGridViewTextBoxColumn,
            this.f1DataGridViewTextBoxColumn,
            this.p1DataGridViewTextBoxColumn,
            this.s1DataGridViewTextBoxColumn,
            this.pF1DataGridViewTextBoxColumn,
            this.u2DataGridViewTextBoxColumn,
            this.i2DataGridViewTextBoxColumn,
            this.f2DataGridViewTextBoxColumn,
            this.p2DataGridViewTextBoxColumn,
            this.s2DataGridViewTextBoxColumn,
            this.pF2DataGridViewTextBoxColumn,
            this.u3DataGridViewTextBoxColumn,
            this.i3DataGridViewTextBoxColumn,
            this.f3DataGridViewTextBoxColumn,
            this.p3DataGridViewTextBoxColumn,
            this.s3DataGridViewTextBoxColumn,
            this.pF3DataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.deviceBindingSource;
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle24.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle24.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            dataGridViewCellStyle24.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle24.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle24.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle24.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle24;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.GridColor = System.Drawing.SystemColors.Menu;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle25.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle25.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            dataGridViewCellStyle25.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle25.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle25.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle25.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle25;
            this.dataGridView1.RowHeadersVisible = false;
            // 
            // snoDataGridViewTextBoxColumn
            // 
            this.snoDataGridViewTextBoxColumn.DataPropertyName = "Sno";
            this.snoDataGridViewTextBoxColumn.FillWeight = 90F;
            resources.ApplyResources(this.snoDataGridViewTextBoxColumn, "snoDataGridViewTextBoxColumn");
            this.snoDataGridViewTextBoxColumn.Name = "snoDataGridViewTextBoxColumn";
            this.snoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // timeDataGridViewTextBoxColumn
            // 
            this.timeDataGridViewTextBoxColumn.DataPropertyName = "Time";
            this.timeDataGridViewTextBoxColumn.FillWeight = 245F;
            resources.ApplyResources(this.timeDataGridViewTextBoxColumn, "timeDataGridViewTextBoxColumn");
            this.timeDataGridViewTextBoxColumn.Name = "timeDataGridViewTextBoxColumn";
            this.timeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // u1DataGridViewTextBoxColumn
            // 
            this.u1DataGridViewTextBoxColumn.DataPropertyName = "U1";
            dataGridViewCellStyle26.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.u1DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle26;
            resources.ApplyResources(this.u1DataGridViewTextBoxColumn, "u1DataGridViewTextBoxColumn");
            this.u1DataGridViewTextBoxColumn.Name = "u1DataGridViewTextBoxColumn";
            this.u1DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // i1DataGridViewTextBoxColumn
            // 
            this.i1DataGridViewTextBoxColumn.DataPropertyName = "I1";
            dataGridViewCellStyle27.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.i1DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle27;
            resources.ApplyResources(this.i1DataGridViewTextBoxColumn, "i1DataGridViewTextBoxColumn");
            this.i1DataGridViewTextBoxColumn.Name = "i1DataGridViewTextBoxColumn";
            this.i1DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // f1DataGridViewTextBoxColumn
            // 
            this.f1DataGridViewTextBoxColumn.DataPropertyName = "F1";
            dataGridViewCellStyle28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.f1DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle28;
            resources.ApplyResources(this.f1DataGridViewTextBoxColumn, "f1DataGridViewTextBoxColumn");
            this.f1DataGridViewTextBoxColumn.Name = "f1DataGridViewTextBoxColumn";
            this.f1DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // p1DataGridViewTextBoxColumn
            // 
            this.p1DataGridViewTextBoxColumn.DataPropertyName = "P1";
            dataGridViewCellStyle29.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.p1DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle29;
            resources.ApplyResources(this.p1DataGridViewTextBoxColumn, "p1DataGridViewTextBoxColumn");
            this.p1DataGridViewTextBoxColumn.Name = "p1DataGridViewTextBoxColumn";
            this.p1DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // s1DataGridViewTextBoxColumn
            // 
            this.s1DataGridViewTextBoxColumn.DataPropertyName = "S1";
            dataGridViewCellStyle30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.s1DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle30;
            resources.ApplyResources(this.s1DataGridViewTextBoxColumn, "s1DataGridViewTextBoxColumn");
            this.s1DataGridViewTextBoxColumn.Name = "s1DataGridViewTextBoxColumn";
            this.s1DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // pF1DataGridViewTextBoxColumn
            // 
            this.pF1DataGridViewTextBoxColumn.DataPropertyName = "PF1";
            dataGridViewCellStyle31.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.pF1DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle31;
            resources.ApplyResources(this.pF1DataGridViewTextBoxColumn, "pF1DataGridViewTextBoxColumn");
            this.pF1DataGridViewTextBoxColumn.Name = "pF1DataGridViewTextBoxColumn";
            this.pF1DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // u2DataGridViewTextBoxColumn
            // 
            this.u2DataGridViewTextBoxColumn.DataPropertyName = "U2";
            dataGridViewCellStyle32.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.u2DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle32;
            resources.ApplyResources(this.u2DataGridViewTextBoxColumn, "u2DataGridViewTextBoxColumn");
            this.u2DataGridViewTextBoxColumn.Name = "u2DataGridViewTextBoxColumn";
            this.u2DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // i2DataGridViewTextBoxColumn
            // 
            this.i2DataGridViewTextBoxColumn.DataPropertyName = "I2";
            dataGridViewCellStyle33.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.i2DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle33;
            resources.ApplyResources(this.i2DataGridViewTextBoxColumn, "i2DataGridViewTextBoxColumn");
            this.i2DataGridViewTextBoxColumn.Name = "i2DataGridViewTextBoxColumn";
            this.i2DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // f2DataGridViewTextBoxColumn
            // 
            this.f2DataGridViewTextBoxColumn.DataPropertyName = "F2";
            dataGridViewCellStyle34.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.f2DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle34;
            resources.ApplyResources(this.f2DataGridViewTextBoxColumn, "f2DataGridViewTextBoxColumn");
            this.f2DataGridViewTextBoxColumn.Name = "f2DataGridViewTextBoxColumn";
            this.f2DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // p2DataGridViewTextBoxColumn
            // 
            this.p2DataGridViewTextBoxColumn.DataPropertyName = "P2";
            dataGridViewCellStyle35.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.p2DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle35;
            resources.ApplyResources(this.p2DataGridViewTextBoxColumn, "p2DataGridViewTextBoxColumn");
            this.p2DataGridViewTextBoxColumn.Name = "p2DataGridViewTextBoxColumn";
            this.p2DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // s2DataGridViewTextBoxColumn
            // 
            this.s2DataGridViewTextBoxColumn.DataPropertyName = "S2";
            dataGridViewCellStyle36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.s2DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle36;
            resources.ApplyResources(this.s2DataGridViewTextBoxColumn, "s2DataGridViewTextBoxColumn");
            this.s2DataGridViewTextBoxColumn.Name = "s2DataGridViewTextBoxColumn";
            this.s2DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // pF2DataGridViewTextBoxColumn
            // 
            this.pF2DataGridViewTextBoxColumn.DataPropertyName = "PF2";
            dataGridViewCellStyle37.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.pF2DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle37;
            resources.ApplyResources(this.pF2DataGridViewTextBoxColumn, "pF2DataGridViewTextBoxColumn");
            this.pF2DataGridViewTextBoxColumn.Name = "pF2DataGridViewTextBoxColumn";
            this.pF2DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // u3DataGridViewTextBoxColumn
            // 
            this.u3DataGridViewTextBoxColumn.DataPropertyName = "U3";
            dataGridViewCellStyle38.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.u3DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle38;
            resources.ApplyResources(this.u3DataGridViewTextBoxColumn, "u3DataGridViewTextBoxColumn");
            this.u3DataGridViewTextBoxColumn.Name = "u3DataGridViewTextBoxColumn";
            this.u3DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // i3DataGridViewTextBoxColumn
            // 
            this.i3DataGridViewTextBoxColumn.DataPropertyName = "I3";
            dataGridViewCellStyle39.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.i3DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle39;
            resources.ApplyResources(this.i3DataGridViewTextBoxColumn, "i3DataGridViewTextBoxColumn");
            this.i3DataGridViewTextBoxColumn.Name = "i3DataGridViewTextBoxColumn";
            this.i3DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // f3DataGridViewTextBoxColumn
            // 
            this.f3DataGridViewTextBoxColumn.DataPropertyName = "F3";
            dataGridViewCellStyle40.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.f3DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle40;
            resources.ApplyResources(this.f3DataGridViewTextBoxColumn, "f3DataGridViewTextBoxColumn");
            this.f3DataGridViewTextBoxColumn.Name = "f3DataGridViewTextBoxColumn";
            this.f3DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // p3DataGridViewTextBoxColumn
            // 
            this.p3DataGridViewTextBoxColumn.DataPropertyName = "P3";
            dataGridViewCellStyle41.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.p3DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle41;
            resources.ApplyResources(this.p3DataGridViewTextBoxColumn, "p3DataGridViewTextBoxColumn");
            this.p3DataGridViewTextBoxColumn.Name = "p3DataGridViewTextBoxColumn";
            this.p3DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // s3DataGridViewTextBoxColumn
            // 
            this.s3DataGridViewTextBoxColumn.DataPropertyName = "S3";
            dataGridViewCellStyle42.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.s3DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle42;
            resources.ApplyResources(this.s3DataGridViewTextBoxColumn, "s3DataGridViewTextBoxColumn");
            this.s3DataGridViewTextBoxColumn.Name = "s3DataGridViewTextBoxColumn";
            this.s3DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // pF3DataGridViewTextBoxColumn
            // 
            this.pF3DataGridViewTextBoxColumn.DataPropertyName = "PF3";
            dataGridViewCellStyle43.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.pF3DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle43;
            resources.ApplyResources(this.pF3DataGridViewTextBoxColumn, "pF3DataGridViewTextBoxColumn");
            this.pF3DataGridViewTextBoxColumn.Name = "pF3DataGridViewTextBoxColumn";
            this.pF3DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // deviceBindingSource
            // 
            this.deviceBindingSource.DataSource = typeof(RENMEMEX.Device);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.BtnExportData);
            this.panel2.Controls.Add(this.GetDatebutton);
            this.panel2.Controls.Add(this.ConStatuLabel);
            this.panel2.Controls.Add(this.comboBoxPorts);
            this.panel2.Controls.Add(this.btnConnect);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Name = "panel2";
            // 
            // BtnExportData
            // 
            resources.ApplyResources(this.BtnExportData, "BtnExportData");
            this.BtnExportData.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.BtnExportData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnExportData.Name = "BtnExportData";
            this.BtnExportData.UseVisualStyleBackColor = false;
            this.BtnExportData.Click += new System.EventHandler(this.BtnExportData_Click);
            // 
            // GetDatebutton
            // 
            resources.ApplyResources(this.GetDatebutton, "GetDatebutton");
            this.GetDatebutton.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.GetDatebutton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.GetDatebutton.Name = "GetDatebutton";
            this.GetDatebutton.UseVisualStyleBackColor = false;
            this.GetDatebutton.Click += new System.EventHandler(this.GetDatebutton_Click);
            // 
            // ConStatuLabel
            // 
            resources.ApplyResources(this.ConStatuLabel, "ConStatuLabel");
            this.ConStatuLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ConStatuLabel.Name = "ConStatuLabel";
            // 
            // comboBoxPorts
            // 
            this.comboBoxPorts.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.comboBoxPorts.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxPorts, "comboBoxPorts");
            this.comboBoxPorts.Name = "comboBoxPorts";
            this.comboBoxPorts.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPorts_SelectedIndexChanged);
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnConnect.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.BtnConnect_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "Form1";
            this.ShowIcon = false;
            this.groupBox1.ResumeLayout(false);
            this.tablePanel.ResumeLayout(false);
            this.tablePanel.PerformLayout();
            this.ReadgroupBox.ResumeLayout(false);
            this.ReadgroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceBindingSource)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxPorts;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label ConStatuLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button GetDatebutton;
        private System.Windows.Forms.BindingSource deviceBindingSource;
        private System.Windows.Forms.ProgressBar progressBarTabel;
        private System.Windows.Forms.Button BtnExportData;
        private System.Windows.Forms.Panel tablePanel;
        private System.Windows.Forms.Label TotalNum;
        private System.Windows.Forms.Label ReceiveNum;
        private System.Windows.Forms.Label ReceiveNumText;
        private System.Windows.Forms.GroupBox ReadgroupBox;
        private System.Windows.Forms.Button buttonNoGet;
        private System.Windows.Forms.Button buttonIsGet;
        private System.Windows.Forms.Label labelGroup;
        private System.Windows.Forms.TextBox textBoxEnd;
        private System.Windows.Forms.Label labelAline;
        private System.Windows.Forms.TextBox textBoxBegin;
        private System.Windows.Forms.RadioButton radioButtonAll;
        private System.Windows.Forms.RadioButton radioButtonSegment;
        private System.Windows.Forms.Label totalText;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button TotalRefresh;
        private System.Windows.Forms.DataGridViewTextBoxColumn snoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn u1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn i1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn f1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn p1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn s1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pF1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn u2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn i2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn f2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn p2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn s2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pF2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn u3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn i3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn f3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn p3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn s3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pF3DataGridViewTextBoxColumn;
        private System.Windows.Forms.Label LanguageText;
        private System.Windows.Forms.Button NextPageBtn;
        private System.Windows.Forms.Button ProPageBtn;
        private System.Windows.Forms.TextBox textBoxPage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
