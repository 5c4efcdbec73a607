namespace Dralarel.FrequencyMemoryEditor
{
    partial class Form1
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
        /// Component Designer generated code
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.qsyToSelectedMemoryContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.readSelectedContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readAllContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshConfigurationContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendSelectedContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendAllContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.eraseSelectedContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.readSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eraseSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickMemoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unusedMemoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.customizeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.traceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pasteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.portToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.unusedMemoriesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.readSelectedToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.readAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.sendSelectedToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.sendAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshConfigToolstripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.eraseSelectedToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.k3MEDataSet = new Dralarel.FrequencyMemoryEditor.K3MEDataSet();
            this.dataGridView = new Dralarel.FrequencyMemoryEditor.OneClickEditDataGridView();
            this.gridColumnID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColumnDisplayID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColumnLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColumnQsy = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.gridColumnVfoA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColumnModeA = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.gridColumnDataMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.gridColumnVfoB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColumnSplit = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.gridColumnModeB = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.gridColumnRepeaterOffset = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.gridColumnPLTone = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.contextMenuStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.k3MEDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutContextMenuItem,
            this.copyContextMenuItem,
            this.pasteContextMenuItem,
            this.toolStripSeparator5,
            this.qsyToSelectedMemoryContextMenuItem,
            this.toolStripSeparator11,
            this.readSelectedContextMenuItem,
            this.readAllContextMenuItem,
            this.refreshConfigurationContextMenuItem,
            this.sendSelectedContextMenuItem,
            this.sendAllContextMenuItem,
            this.toolStripSeparator13,
            this.eraseSelectedContextMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(210, 242);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // cutContextMenuItem
            // 
            this.cutContextMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cutContextMenuItem.Image")));
            this.cutContextMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cutContextMenuItem.Name = "cutContextMenuItem";
            this.cutContextMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.cutContextMenuItem.Text = "Cu&t";
            this.cutContextMenuItem.ToolTipText = "Cut";
            this.cutContextMenuItem.Click += new System.EventHandler(this.cutContextMenuItem_Click);
            // 
            // copyContextMenuItem
            // 
            this.copyContextMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyContextMenuItem.Image")));
            this.copyContextMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyContextMenuItem.Name = "copyContextMenuItem";
            this.copyContextMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.copyContextMenuItem.Text = "&Copy";
            this.copyContextMenuItem.Click += new System.EventHandler(this.copyContextMenuItem_Click);
            // 
            // pasteContextMenuItem
            // 
            this.pasteContextMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteContextMenuItem.Image")));
            this.pasteContextMenuItem.Name = "pasteContextMenuItem";
            this.pasteContextMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.pasteContextMenuItem.Text = "&Paste";
            this.pasteContextMenuItem.Click += new System.EventHandler(this.pasteContextMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(206, 6);
            // 
            // qsyToSelectedMemoryContextMenuItem
            // 
            this.qsyToSelectedMemoryContextMenuItem.Name = "qsyToSelectedMemoryContextMenuItem";
            this.qsyToSelectedMemoryContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.qsyToSelectedMemoryContextMenuItem.Text = "QSY to Selected Memory";
            this.qsyToSelectedMemoryContextMenuItem.Click += new System.EventHandler(this.qsyToSelectedMemoryContextMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(206, 6);
            // 
            // readSelectedContextMenuItem
            // 
            this.readSelectedContextMenuItem.Image = global::Dralarel.FrequencyMemoryEditor.Properties.Resources.ReadFromRadio;
            this.readSelectedContextMenuItem.Name = "readSelectedContextMenuItem";
            this.readSelectedContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.readSelectedContextMenuItem.Text = "Read Selected from Radio";
            this.readSelectedContextMenuItem.Click += new System.EventHandler(this.readSelectedContextMenuItem_Click);
            // 
            // readAllContextMenuItem
            // 
            this.readAllContextMenuItem.Name = "readAllContextMenuItem";
            this.readAllContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.readAllContextMenuItem.Text = "Read All from Radio";
            this.readAllContextMenuItem.Click += new System.EventHandler(this.readAllContextMenuItem_Click);
            // 
            // refreshConfigurationContextMenuItem
            // 
            this.refreshConfigurationContextMenuItem.Name = "refreshConfigurationContextMenuItem";
            this.refreshConfigurationContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.refreshConfigurationContextMenuItem.Text = "Refresh Configuration";
            this.refreshConfigurationContextMenuItem.Click += new System.EventHandler(this.refreshConfigContextMenuItem_Click);
            // 
            // sendSelectedContextMenuItem
            // 
            this.sendSelectedContextMenuItem.Image = global::Dralarel.FrequencyMemoryEditor.Properties.Resources.SendToRadio;
            this.sendSelectedContextMenuItem.Name = "sendSelectedContextMenuItem";
            this.sendSelectedContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.sendSelectedContextMenuItem.Text = "Send Selected to Radio";
            this.sendSelectedContextMenuItem.Click += new System.EventHandler(this.sendSelectedContextMenuItem_Click);
            // 
            // sendAllContextMenuItem
            // 
            this.sendAllContextMenuItem.Name = "sendAllContextMenuItem";
            this.sendAllContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.sendAllContextMenuItem.Text = "Send All to Radio";
            this.sendAllContextMenuItem.Click += new System.EventHandler(this.sendAllContextMenuStripItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(206, 6);
            // 
            // eraseSelectedContextMenuItem
            // 
            this.eraseSelectedContextMenuItem.Name = "eraseSelectedContextMenuItem";
            this.eraseSelectedContextMenuItem.Size = new System.Drawing.Size(209, 22);
            this.eraseSelectedContextMenuItem.Text = "Erase Selected";
            this.eraseSelectedContextMenuItem.Click += new System.EventHandler(this.eraseSelectedContextMenuItem_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem1,
            this.helpToolStripMenuItem1});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new System.Windows.Forms.Padding(9, 2, 0, 2);
            this.menuStrip.Size = new System.Drawing.Size(934, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator,
            this.saveToolStripMenuItem,
            this.toolStripSeparator8,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator9,
            this.readSelectedToolStripMenuItem,
            this.readAllToolStripMenuItem,
            this.refreshConfigToolStripMenuItem,
            this.sendSelectedToolStripMenuItem,
            this.sendAllToolStripMenuItem,
            this.eraseSelectedToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripMenuItem.Image")));
            this.newToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
            this.openToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(206, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(206, 6);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(206, 6);
            // 
            // readSelectedToolStripMenuItem
            // 
            this.readSelectedToolStripMenuItem.Image = global::Dralarel.FrequencyMemoryEditor.Properties.Resources.ReadFromRadio;
            this.readSelectedToolStripMenuItem.Name = "readSelectedToolStripMenuItem";
            this.readSelectedToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.readSelectedToolStripMenuItem.Text = "&Read Selected from Radio";
            this.readSelectedToolStripMenuItem.ToolTipText = "Read Selected Memories from Radio";
            this.readSelectedToolStripMenuItem.Click += new System.EventHandler(this.readSelectedToolStripMenuItem_Click);
            // 
            // readAllToolStripMenuItem
            // 
            this.readAllToolStripMenuItem.Name = "readAllToolStripMenuItem";
            this.readAllToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.readAllToolStripMenuItem.Text = "Read &All from Radio";
            this.readAllToolStripMenuItem.Click += new System.EventHandler(this.readAllToolStripMenuItem_Click);
            // 
            // refreshConfigToolStripMenuItem
            // 
            this.refreshConfigToolStripMenuItem.Name = "refreshConfigToolStripMenuItem";
            this.refreshConfigToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.refreshConfigToolStripMenuItem.Text = "Refresh &Configuration";
            this.refreshConfigToolStripMenuItem.Click += new System.EventHandler(this.refreshConfigToolStripMenuItem_Click);
            // 
            // sendSelectedToolStripMenuItem
            // 
            this.sendSelectedToolStripMenuItem.Image = global::Dralarel.FrequencyMemoryEditor.Properties.Resources.SendToRadio;
            this.sendSelectedToolStripMenuItem.Name = "sendSelectedToolStripMenuItem";
            this.sendSelectedToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.sendSelectedToolStripMenuItem.Text = "S&end Selected to Radio";
            this.sendSelectedToolStripMenuItem.ToolTipText = "Send Selected Memories to Radio";
            this.sendSelectedToolStripMenuItem.Click += new System.EventHandler(this.sendSelectedToolStripMenuItem_Click);
            // 
            // sendAllToolStripMenuItem
            // 
            this.sendAllToolStripMenuItem.Name = "sendAllToolStripMenuItem";
            this.sendAllToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.sendAllToolStripMenuItem.Text = "Send All to Radio";
            this.sendAllToolStripMenuItem.Click += new System.EventHandler(this.sendAllToolStripMenuItem_Click);
            // 
            // eraseSelectedToolStripMenuItem
            // 
            this.eraseSelectedToolStripMenuItem.Name = "eraseSelectedToolStripMenuItem";
            this.eraseSelectedToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.eraseSelectedToolStripMenuItem.Text = "&Erase Selected";
            this.eraseSelectedToolStripMenuItem.Click += new System.EventHandler(this.eraseSelectedToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(206, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator20,
            this.selectAllToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripMenuItem.Image")));
            this.cutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.cutToolStripMenuItem.Text = "Cu&t";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
            this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
            this.pasteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(161, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.selectAllToolStripMenuItem.Text = "Select &All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickMemoriesToolStripMenuItem,
            this.unusedMemoriesToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // quickMemoriesToolStripMenuItem
            // 
            this.quickMemoriesToolStripMenuItem.Name = "quickMemoriesToolStripMenuItem";
            this.quickMemoriesToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.quickMemoriesToolStripMenuItem.Text = "&Quick Memories";
            this.quickMemoriesToolStripMenuItem.Click += new System.EventHandler(this.quickMemoriesToolStripMenuItem_Click);
            // 
            // unusedMemoriesToolStripMenuItem
            // 
            this.unusedMemoriesToolStripMenuItem.Name = "unusedMemoriesToolStripMenuItem";
            this.unusedMemoriesToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.unusedMemoriesToolStripMenuItem.Text = "Show &Unused Memories";
            this.unusedMemoriesToolStripMenuItem.Click += new System.EventHandler(this.unusedMemoriesToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem1
            // 
            this.toolsToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customizeToolStripMenuItem1,
            this.optionsToolStripMenuItem1});
            this.toolsToolStripMenuItem1.Name = "toolsToolStripMenuItem1";
            this.toolsToolStripMenuItem1.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem1.Text = "&Tools";
            // 
            // customizeToolStripMenuItem1
            // 
            this.customizeToolStripMenuItem1.Name = "customizeToolStripMenuItem1";
            this.customizeToolStripMenuItem1.Size = new System.Drawing.Size(130, 22);
            this.customizeToolStripMenuItem1.Text = "&Customize";
            // 
            // optionsToolStripMenuItem1
            // 
            this.optionsToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.traceToolStripMenuItem});
            this.optionsToolStripMenuItem1.Name = "optionsToolStripMenuItem1";
            this.optionsToolStripMenuItem1.Size = new System.Drawing.Size(130, 22);
            this.optionsToolStripMenuItem1.Text = "&Options";
            // 
            // traceToolStripMenuItem
            // 
            this.traceToolStripMenuItem.Name = "traceToolStripMenuItem";
            this.traceToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.traceToolStripMenuItem.Text = "&Trace";
            this.traceToolStripMenuItem.Click += new System.EventHandler(this.traceToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem1,
            this.indexToolStripMenuItem1,
            this.searchToolStripMenuItem1,
            this.toolStripSeparator21,
            this.aboutToolStripMenuItem1});
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem1.Text = "&Help";
            // 
            // contentsToolStripMenuItem1
            // 
            this.contentsToolStripMenuItem1.Name = "contentsToolStripMenuItem1";
            this.contentsToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
            this.contentsToolStripMenuItem1.Text = "&Contents";
            this.contentsToolStripMenuItem1.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // indexToolStripMenuItem1
            // 
            this.indexToolStripMenuItem1.Name = "indexToolStripMenuItem1";
            this.indexToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
            this.indexToolStripMenuItem1.Text = "&Index";
            this.indexToolStripMenuItem1.Click += new System.EventHandler(this.indexToolStripMenuItem_Click);
            // 
            // searchToolStripMenuItem1
            // 
            this.searchToolStripMenuItem1.Name = "searchToolStripMenuItem1";
            this.searchToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
            this.searchToolStripMenuItem1.Text = "&Search";
            this.searchToolStripMenuItem1.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(119, 6);
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
            this.aboutToolStripMenuItem1.Text = "&About...";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "xml";
            this.openFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            this.openFileDialog.Title = "Choose Frequency Memory File";
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xml";
            this.saveFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            this.saveFileDialog.Title = "Save Frequency Memory File";
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.toolStripSeparator12,
            this.cutToolStripButton,
            this.copyToolStripButton,
            this.pasteToolStripButton,
            this.toolStripSeparator3,
            this.portToolStripComboBox,
            this.toolStripSeparator4,
            this.unusedMemoriesToolStripButton,
            this.toolStripSeparator7,
            this.readSelectedToolStripButton,
            this.toolStripSeparator6,
            this.readAllToolStripButton,
            this.toolStripSeparator14,
            this.sendSelectedToolStripButton,
            this.toolStripSeparator15,
            this.sendAllToolStripButton,
            this.toolStripSeparator2,
            this.refreshConfigToolstripButton,
            this.toolStripSeparator18,
            this.eraseSelectedToolStripButton,
            this.toolStripSeparator16,
            this.helpToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(934, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripButton.Image")));
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newToolStripButton.Text = "&New";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.openToolStripButton.Text = "&Open";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolStripButton.Text = "&Save";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // cutToolStripButton
            // 
            this.cutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cutToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripButton.Image")));
            this.cutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cutToolStripButton.Name = "cutToolStripButton";
            this.cutToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.cutToolStripButton.Text = "C&ut";
            this.cutToolStripButton.Click += new System.EventHandler(this.cutToolStripButton_Click);
            // 
            // copyToolStripButton
            // 
            this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripButton.Image")));
            this.copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripButton.Name = "copyToolStripButton";
            this.copyToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.copyToolStripButton.Text = "&Copy";
            this.copyToolStripButton.Click += new System.EventHandler(this.copyToolStripButton_Click);
            // 
            // pasteToolStripButton
            // 
            this.pasteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripButton.Image")));
            this.pasteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteToolStripButton.Name = "pasteToolStripButton";
            this.pasteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.pasteToolStripButton.Text = "&Paste";
            this.pasteToolStripButton.Click += new System.EventHandler(this.pasteToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // portToolStripComboBox
            // 
            this.portToolStripComboBox.Name = "portToolStripComboBox";
            this.portToolStripComboBox.Size = new System.Drawing.Size(85, 25);
            this.portToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.portToolStripComboBox_SelectedIndexChanged);
            this.portToolStripComboBox.Click += new System.EventHandler(this.portToolStripComboBox_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // unusedMemoriesToolStripButton
            // 
            this.unusedMemoriesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.unusedMemoriesToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("unusedMemoriesToolStripButton.Image")));
            this.unusedMemoriesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.unusedMemoriesToolStripButton.Name = "unusedMemoriesToolStripButton";
            this.unusedMemoriesToolStripButton.Size = new System.Drawing.Size(79, 22);
            this.unusedMemoriesToolStripButton.Text = "Hide Unused";
            this.unusedMemoriesToolStripButton.ToolTipText = "Show or Hide Empty Memories";
            this.unusedMemoriesToolStripButton.Click += new System.EventHandler(this.unusedMemoriesToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // readSelectedToolStripButton
            // 
            this.readSelectedToolStripButton.Image = global::Dralarel.FrequencyMemoryEditor.Properties.Resources.ReadFromRadio;
            this.readSelectedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.readSelectedToolStripButton.Name = "readSelectedToolStripButton";
            this.readSelectedToolStripButton.Size = new System.Drawing.Size(100, 22);
            this.readSelectedToolStripButton.Text = "Read Selected";
            this.readSelectedToolStripButton.Click += new System.EventHandler(this.readSelectedToolStripButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // readAllToolStripButton
            // 
            this.readAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.readAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.readAllToolStripButton.Name = "readAllToolStripButton";
            this.readAllToolStripButton.Size = new System.Drawing.Size(109, 22);
            this.readAllToolStripButton.Text = "Read All from Xcvr";
            this.readAllToolStripButton.Click += new System.EventHandler(this.readAllToolStripButton_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
            // 
            // sendSelectedToolStripButton
            // 
            this.sendSelectedToolStripButton.Image = global::Dralarel.FrequencyMemoryEditor.Properties.Resources.SendToRadio;
            this.sendSelectedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sendSelectedToolStripButton.Name = "sendSelectedToolStripButton";
            this.sendSelectedToolStripButton.Size = new System.Drawing.Size(100, 22);
            this.sendSelectedToolStripButton.Text = "Send Selected";
            this.sendSelectedToolStripButton.Click += new System.EventHandler(this.sendSelectedToolStripButton_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 25);
            // 
            // sendAllToolStripButton
            // 
            this.sendAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sendAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sendAllToolStripButton.Name = "sendAllToolStripButton";
            this.sendAllToolStripButton.Size = new System.Drawing.Size(94, 22);
            this.sendAllToolStripButton.Text = "Send All to Xcvr";
            this.sendAllToolStripButton.Click += new System.EventHandler(this.sendAllToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // refreshConfigToolstripButton
            // 
            this.refreshConfigToolstripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.refreshConfigToolstripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshConfigToolstripButton.Name = "refreshConfigToolstripButton";
            this.refreshConfigToolstripButton.Size = new System.Drawing.Size(89, 22);
            this.refreshConfigToolstripButton.Text = "Refresh Config";
            this.refreshConfigToolstripButton.Click += new System.EventHandler(this.refreshConfigToolStripButton_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(6, 25);
            // 
            // eraseSelectedToolStripButton
            // 
            this.eraseSelectedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.eraseSelectedToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("eraseSelectedToolStripButton.Image")));
            this.eraseSelectedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.eraseSelectedToolStripButton.Name = "eraseSelectedToolStripButton";
            this.eraseSelectedToolStripButton.Size = new System.Drawing.Size(85, 19);
            this.eraseSelectedToolStripButton.Text = "Erase Selected";
            this.eraseSelectedToolStripButton.Click += new System.EventHandler(this.eraseSelectedToolStripButton_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(6, 25);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripButton.Image")));
            this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new System.Drawing.Size(23, 20);
            this.helpToolStripButton.Text = "He&lp";
            this.helpToolStripButton.Click += new System.EventHandler(this.helpToolStripButton_Click);
            // 
            // bindingSource
            // 
            this.bindingSource.DataMember = "FrequencyMemory";
            this.bindingSource.DataSource = this.k3MEDataSet;
            // 
            // k3MEDataSet
            // 
            this.k3MEDataSet.DataSetName = "K3ME";
            this.k3MEDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.AutoGenerateColumns = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Lucida Console", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.ColumnHeadersHeight = 25;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridColumnID,
            this.gridColumnDisplayID,
            this.gridColumnLabel,
            this.gridColumnDescription,
            this.gridColumnQsy,
            this.gridColumnVfoA,
            this.gridColumnModeA,
            this.gridColumnDataMode,
            this.gridColumnVfoB,
            this.gridColumnSplit,
            this.gridColumnModeB,
            this.gridColumnRepeaterOffset,
            this.gridColumnPLTone});
            this.dataGridView.ContextMenuStrip = this.contextMenuStrip;
            this.dataGridView.DataSource = this.bindingSource;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.ImeMode = System.Windows.Forms.ImeMode.On;
            this.dataGridView.Location = new System.Drawing.Point(0, 49);
            this.dataGridView.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.dataGridView.Name = "dataGridView";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Lucida Console", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.RowTemplate.Height = 24;
            this.dataGridView.Size = new System.Drawing.Size(934, 448);
            this.dataGridView.TabIndex = 1;
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellClick);
            this.dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseDown);
            this.dataGridView.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseUp);
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            this.dataGridView.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridView_CellParsing);
            this.dataGridView.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValidated);
            this.dataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView_EditingControlShowing);
            this.dataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView_RowsAdded);
            this.dataGridView.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView_Scroll);
            this.dataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            this.dataGridView.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseMove);
            // 
            // gridColumnID
            // 
            this.gridColumnID.DataPropertyName = dataRowColumnNameID;
            this.gridColumnID.HeaderText = dataRowColumnNameID;
            this.gridColumnID.MaxInputLength = 6;
            this.gridColumnID.MinimumWidth = 25;
            this.gridColumnID.Name = "gridColumnID";
            this.gridColumnID.ReadOnly = true;
            this.gridColumnID.Visible = false;
            // 
            // gridColumnDisplayID
            // 
            this.gridColumnDisplayID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.gridColumnDisplayID.DefaultCellStyle = dataGridViewCellStyle3;
            this.gridColumnDisplayID.FillWeight = 30F;
            this.gridColumnDisplayID.HeaderText = " ID";
            this.gridColumnDisplayID.MaxInputLength = 6;
            this.gridColumnDisplayID.MinimumWidth = 25;
            this.gridColumnDisplayID.Name = "gridColumnDisplayID";
            this.gridColumnDisplayID.ReadOnly = true;
            this.gridColumnDisplayID.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridColumnDisplayID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.gridColumnDisplayID.ToolTipText = "Memory ID";
            this.gridColumnDisplayID.Width = 59;
            // 
            // gridColumnLabel
            // 
            this.gridColumnLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.gridColumnLabel.DataPropertyName = "Label";
            this.gridColumnLabel.FillWeight = 50F;
            this.gridColumnLabel.HeaderText = "Label";
            this.gridColumnLabel.MaxInputLength = 5;
            this.gridColumnLabel.MinimumWidth = 60;
            this.gridColumnLabel.Name = "gridColumnLabel";
            this.gridColumnLabel.ToolTipText = "Max 5 chars A-Z 0-9 -*+/_";
            this.gridColumnLabel.Width = 77;
            // 
            // gridColumnDescription
            // 
            this.gridColumnDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gridColumnDescription.DataPropertyName = "Description";
            this.gridColumnDescription.HeaderText = "Description";
            this.gridColumnDescription.MaxInputLength = 23;
            this.gridColumnDescription.MinimumWidth = 100;
            this.gridColumnDescription.Name = "gridColumnDescription";
            // 
            // gridColumnQsy
            // 
            this.gridColumnQsy.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gridColumnQsy.HeaderText = "QSY";
            this.gridColumnQsy.Name = "gridColumnQsy";
            this.gridColumnQsy.ReadOnly = true;
            this.gridColumnQsy.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridColumnQsy.ToolTipText = "Change frequency now";
            this.gridColumnQsy.TrueValue = "true";
            this.gridColumnQsy.Width = 40;
            // 
            // gridColumnVfoA
            // 
            this.gridColumnVfoA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.gridColumnVfoA.DataPropertyName = "VfoA";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "F6";
            dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.gridColumnVfoA.DefaultCellStyle = dataGridViewCellStyle4;
            this.gridColumnVfoA.HeaderText = "VFO A";
            this.gridColumnVfoA.MaxInputLength = 15;
            this.gridColumnVfoA.MinimumWidth = 100;
            this.gridColumnVfoA.Name = "gridColumnVfoA";
            this.gridColumnVfoA.ToolTipText = "Frequency in MHz";
            // 
            // gridColumnModeA
            // 
            this.gridColumnModeA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.gridColumnModeA.DataPropertyName = "ModeADisplay";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.gridColumnModeA.DefaultCellStyle = dataGridViewCellStyle5;
            this.gridColumnModeA.HeaderText = "Mode A";
            this.gridColumnModeA.MinimumWidth = 100;
            this.gridColumnModeA.Name = "gridColumnModeA";
            this.gridColumnModeA.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridColumnModeA.ToolTipText = "Operating mode VFO A";
            // 
            // gridColumnDataMode
            // 
            this.gridColumnDataMode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gridColumnDataMode.DataPropertyName = "DataMode";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.gridColumnDataMode.DefaultCellStyle = dataGridViewCellStyle6;
            this.gridColumnDataMode.HeaderText = "Data Mode";
            this.gridColumnDataMode.MaxDropDownItems = 4;
            this.gridColumnDataMode.MinimumWidth = 40;
            this.gridColumnDataMode.Name = "gridColumnDataMode";
            this.gridColumnDataMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridColumnDataMode.ToolTipText = "DATA-A, AFSK, FSK, PSK";
            this.gridColumnDataMode.Width = 94;
            // 
            // gridColumnVfoB
            // 
            this.gridColumnVfoB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.gridColumnVfoB.DataPropertyName = "VfoB";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "f6";
            dataGridViewCellStyle7.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.gridColumnVfoB.DefaultCellStyle = dataGridViewCellStyle7;
            this.gridColumnVfoB.HeaderText = "VFO B";
            this.gridColumnVfoB.MaxInputLength = 15;
            this.gridColumnVfoB.MinimumWidth = 100;
            this.gridColumnVfoB.Name = "gridColumnVfoB";
            this.gridColumnVfoB.ToolTipText = "Frequency in MHz";
            // 
            // gridColumnSplit
            // 
            this.gridColumnSplit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gridColumnSplit.DataPropertyName = "Split";
            this.gridColumnSplit.HeaderText = "Split";
            this.gridColumnSplit.Name = "gridColumnSplit";
            this.gridColumnSplit.ToolTipText = "Rx on A, Tx on B";
            this.gridColumnSplit.TrueValue = true;
            this.gridColumnSplit.Width = 58;
            // 
            // gridColumnModeB
            // 
            this.gridColumnModeB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.gridColumnModeB.DataPropertyName = "ModeBDisplay";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.gridColumnModeB.DefaultCellStyle = dataGridViewCellStyle8;
            this.gridColumnModeB.HeaderText = "Mode B";
            this.gridColumnModeB.MaxDropDownItems = 6;
            this.gridColumnModeB.MinimumWidth = 100;
            this.gridColumnModeB.Name = "gridColumnModeB";
            this.gridColumnModeB.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridColumnModeB.ToolTipText = "Operating mode VFO B";
            // 
            // gridColumnRepeaterOffset
            // 
            this.gridColumnRepeaterOffset.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.gridColumnRepeaterOffset.DataPropertyName = "RepeaterOffset";
            this.gridColumnRepeaterOffset.HeaderText = "Offset";
            this.gridColumnRepeaterOffset.Name = "gridColumnRepeaterOffset";
            this.gridColumnRepeaterOffset.ToolTipText = "Repeater Offset in MHz";
            this.gridColumnRepeaterOffset.Width = 67;
            // 
            // gridColumnPLTone
            // 
            this.gridColumnPLTone.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.gridColumnPLTone.DataPropertyName = "PLTone";
            this.gridColumnPLTone.HeaderText = "PL Tone";
            this.gridColumnPLTone.Name = "gridColumnPLTone";
            this.gridColumnPLTone.ToolTipText = "PL (CTCSS) Tone in Hertz";
            this.gridColumnPLTone.Width = 76;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 497);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("Lucida Console", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.Name = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.contextMenuStrip.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.k3MEDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem readSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private K3MEDataSet k3MEDataSet;
        private OneClickEditDataGridView dataGridView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem readSelectedContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendSelectedContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickMemoriesToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripComboBox portToolStripComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton readSelectedToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton readAllToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton sendSelectedToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton sendAllToolStripButton;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem readAllContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendAllContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qsyToSelectedMemoryContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eraseSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton eraseSelectedToolStripButton;
        private System.Windows.Forms.ToolStripButton unusedMemoriesToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem unusedMemoriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eraseSelectedContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem customizeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton cutToolStripButton;
        private System.Windows.Forms.ToolStripButton copyToolStripButton;
        private System.Windows.Forms.ToolStripButton pasteToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem cutContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem traceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripButton refreshConfigToolstripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripMenuItem refreshConfigToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshConfigurationContextMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColumnID;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColumnDisplayID;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColumnLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColumnDescription;
        private System.Windows.Forms.DataGridViewCheckBoxColumn gridColumnQsy;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColumnVfoA;
        private System.Windows.Forms.DataGridViewComboBoxColumn gridColumnModeA;
        private System.Windows.Forms.DataGridViewComboBoxColumn gridColumnDataMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColumnVfoB;
        private System.Windows.Forms.DataGridViewCheckBoxColumn gridColumnSplit;
        private System.Windows.Forms.DataGridViewComboBoxColumn gridColumnModeB;
        private System.Windows.Forms.DataGridViewComboBoxColumn gridColumnRepeaterOffset;
        private System.Windows.Forms.DataGridViewComboBoxColumn gridColumnPLTone;
    }
}
