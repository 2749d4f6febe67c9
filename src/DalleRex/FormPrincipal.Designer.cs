namespace BinaryTreeCompare
{
    partial class FormPrincipal
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrincipal));
            folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog2 = new FolderBrowserDialog();
            imageList1 = new ImageList(components);
            label1 = new Label();
            SelectLocalDirButton = new Button();
            LocalListView = new ListView();
            LocalNameColumn = new ColumnHeader();
            LocalDateModifiedColumn = new ColumnHeader();
            LocalTamanhoColumn = new ColumnHeader();
            ResultCompare = new ColumnHeader();
            StatusConnectionLabel = new Label();
            DisconnectButton = new Button();
            ConnectButton = new Button();
            panel7 = new Panel();
            DirectoryFTPLabel = new Label();
            panel1 = new Panel();
            DirectoryLocalLabel = new Label();
            CompararButton = new Button();
            RemoteListView = new ListView();
            RemoteNameColumn = new ColumnHeader();
            RemoteDateModifiedColumn = new ColumnHeader();
            RemoteSizeColumn = new ColumnHeader();
            ResultCompareColumn = new ColumnHeader();
            LocalStatusStrip = new StatusStrip();
            LocalToolStripStatusLabel = new ToolStripStatusLabel();
            FtpStatusStrip = new StatusStrip();
            FTPToolStripStatusLabel = new ToolStripStatusLabel();
            panel10 = new Panel();
            panel13 = new Panel();
            RefreshFTP = new Button();
            SincronizeLocalButton = new Button();
            SincronizeFTPButton = new Button();
            RefreshLocal = new Button();
            panel9 = new Panel();
            panel6 = new Panel();
            panel8 = new Panel();
            panel11 = new Panel();
            panel14 = new Panel();
            panel17 = new Panel();
            splitContainer1 = new SplitContainer();
            panel4 = new Panel();
            panel3 = new Panel();
            panel5 = new Panel();
            panel2 = new Panel();
            panel16 = new Panel();
            panel15 = new Panel();
            panel12 = new Panel();
            menuStrip1 = new MenuStrip();
            ajudaToolStripMenuItem = new ToolStripMenuItem();
            sobreToolStripMenuItem = new ToolStripMenuItem();
            panel7.SuspendLayout();
            panel1.SuspendLayout();
            LocalStatusStrip.SuspendLayout();
            FtpStatusStrip.SuspendLayout();
            panel10.SuspendLayout();
            panel13.SuspendLayout();
            panel9.SuspendLayout();
            panel6.SuspendLayout();
            panel8.SuspendLayout();
            panel11.SuspendLayout();
            panel14.SuspendLayout();
            panel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel4.SuspendLayout();
            panel3.SuspendLayout();
            panel5.SuspendLayout();
            panel2.SuspendLayout();
            panel12.SuspendLayout();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // imageList1
            // 
            imageList1.ColorDepth = ColorDepth.Depth32Bit;
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "icons8-pasta-48.png");
            imageList1.Images.SetKeyName(1, "binaryfolde.png");
            imageList1.Images.SetKeyName(2, "icons8-voltar-16.png");
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new Point(101, 9);
            label1.Name = "label1";
            label1.Size = new Size(129, 15);
            label1.TabIndex = 20;
            label1.Text = "Selecione um diretório!";
            // 
            // SelectLocalDirButton
            // 
            SelectLocalDirButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            SelectLocalDirButton.Location = new Point(15, 6);
            SelectLocalDirButton.Name = "SelectLocalDirButton";
            SelectLocalDirButton.Size = new Size(80, 23);
            SelectLocalDirButton.TabIndex = 19;
            SelectLocalDirButton.Text = "Selecionar";
            SelectLocalDirButton.UseVisualStyleBackColor = true;
            SelectLocalDirButton.Click += InserirDiretorioButton_Click;
            // 
            // LocalListView
            // 
            LocalListView.Columns.AddRange(new ColumnHeader[] { LocalNameColumn, LocalDateModifiedColumn, LocalTamanhoColumn, ResultCompare });
            LocalListView.Dock = DockStyle.Fill;
            LocalListView.FullRowSelect = true;
            LocalListView.Location = new Point(0, 0);
            LocalListView.Name = "LocalListView";
            LocalListView.Size = new Size(392, 372);
            LocalListView.SmallImageList = imageList1;
            LocalListView.TabIndex = 36;
            LocalListView.UseCompatibleStateImageBehavior = false;
            LocalListView.View = View.Details;
            LocalListView.VirtualMode = true;
            LocalListView.ColumnClick += LocalListView_ColumnClick;
            LocalListView.SelectedIndexChanged += LocalListView_SelectedIndexChanged;
            // 
            // LocalNameColumn
            // 
            LocalNameColumn.Text = "Nome";
            LocalNameColumn.Width = 110;
            // 
            // LocalDateModifiedColumn
            // 
            LocalDateModifiedColumn.Text = "Data de Modificação";
            LocalDateModifiedColumn.Width = 125;
            // 
            // LocalTamanhoColumn
            // 
            LocalTamanhoColumn.Text = "Tamanho";
            LocalTamanhoColumn.Width = 62;
            // 
            // ResultCompare
            // 
            ResultCompare.Text = "Resultado Comparação";
            ResultCompare.Width = 20;
            // 
            // StatusConnectionLabel
            // 
            StatusConnectionLabel.Anchor = AnchorStyles.Left;
            StatusConnectionLabel.AutoSize = true;
            StatusConnectionLabel.Location = new Point(3, 9);
            StatusConnectionLabel.Name = "StatusConnectionLabel";
            StatusConnectionLabel.Size = new Size(42, 15);
            StatusConnectionLabel.TabIndex = 36;
            StatusConnectionLabel.Text = "Status:";
            // 
            // DisconnectButton
            // 
            DisconnectButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            DisconnectButton.Location = new Point(205, 6);
            DisconnectButton.Name = "DisconnectButton";
            DisconnectButton.Size = new Size(88, 23);
            DisconnectButton.TabIndex = 35;
            DisconnectButton.Text = "Desconectar";
            DisconnectButton.UseVisualStyleBackColor = true;
            DisconnectButton.Click += DisconnectButton_Click;
            // 
            // ConnectButton
            // 
            ConnectButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ConnectButton.Location = new Point(299, 6);
            ConnectButton.Name = "ConnectButton";
            ConnectButton.Size = new Size(72, 23);
            ConnectButton.TabIndex = 34;
            ConnectButton.Text = "Conectar";
            ConnectButton.UseVisualStyleBackColor = true;
            ConnectButton.Click += ConnectButton_Click;
            // 
            // panel7
            // 
            panel7.Controls.Add(DirectoryFTPLabel);
            panel7.Dock = DockStyle.Top;
            panel7.Location = new Point(0, 0);
            panel7.Name = "panel7";
            panel7.Size = new Size(402, 24);
            panel7.TabIndex = 33;
            // 
            // DirectoryFTPLabel
            // 
            DirectoryFTPLabel.AutoSize = true;
            DirectoryFTPLabel.Location = new Point(3, 5);
            DirectoryFTPLabel.Name = "DirectoryFTPLabel";
            DirectoryFTPLabel.Size = new Size(56, 15);
            DirectoryFTPLabel.TabIndex = 0;
            DirectoryFTPLabel.Text = "Diretório:";
            // 
            // panel1
            // 
            panel1.Controls.Add(DirectoryLocalLabel);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(392, 24);
            panel1.TabIndex = 32;
            // 
            // DirectoryLocalLabel
            // 
            DirectoryLocalLabel.AutoSize = true;
            DirectoryLocalLabel.Location = new Point(3, 5);
            DirectoryLocalLabel.Name = "DirectoryLocalLabel";
            DirectoryLocalLabel.Size = new Size(56, 15);
            DirectoryLocalLabel.TabIndex = 0;
            DirectoryLocalLabel.Text = "Diretório:";
            // 
            // CompararButton
            // 
            CompararButton.Anchor = AnchorStyles.Top;
            CompararButton.Image = (Image)resources.GetObject("CompararButton.Image");
            CompararButton.ImageAlign = ContentAlignment.BottomCenter;
            CompararButton.Location = new Point(367, 6);
            CompararButton.Name = "CompararButton";
            CompararButton.RightToLeft = RightToLeft.No;
            CompararButton.Size = new Size(84, 66);
            CompararButton.TabIndex = 23;
            CompararButton.Text = "Comparar";
            CompararButton.TextAlign = ContentAlignment.TopCenter;
            CompararButton.UseVisualStyleBackColor = true;
            CompararButton.Click += CompararButton_Click;
            // 
            // RemoteListView
            // 
            RemoteListView.Columns.AddRange(new ColumnHeader[] { RemoteNameColumn, RemoteDateModifiedColumn, RemoteSizeColumn, ResultCompareColumn });
            RemoteListView.Dock = DockStyle.Fill;
            RemoteListView.FullRowSelect = true;
            RemoteListView.Location = new Point(0, 0);
            RemoteListView.Name = "RemoteListView";
            RemoteListView.Size = new Size(402, 372);
            RemoteListView.SmallImageList = imageList1;
            RemoteListView.TabIndex = 35;
            RemoteListView.UseCompatibleStateImageBehavior = false;
            RemoteListView.View = View.Details;
            RemoteListView.VirtualMode = true;
            RemoteListView.ColumnClick += RemoteListView_ColumnClick;
            RemoteListView.SelectedIndexChanged += RemoteListView_SelectedIndexChanged;
            // 
            // RemoteNameColumn
            // 
            RemoteNameColumn.Text = "Nome";
            RemoteNameColumn.Width = 110;
            // 
            // RemoteDateModifiedColumn
            // 
            RemoteDateModifiedColumn.Text = "Data de modificação";
            RemoteDateModifiedColumn.Width = 125;
            // 
            // RemoteSizeColumn
            // 
            RemoteSizeColumn.Text = "Tamanho";
            RemoteSizeColumn.Width = 62;
            // 
            // ResultCompareColumn
            // 
            ResultCompareColumn.Text = "Resultado Comparação";
            ResultCompareColumn.Width = 20;
            // 
            // LocalStatusStrip
            // 
            LocalStatusStrip.BackColor = Color.AliceBlue;
            LocalStatusStrip.Dock = DockStyle.Fill;
            LocalStatusStrip.Items.AddRange(new ToolStripItem[] { LocalToolStripStatusLabel });
            LocalStatusStrip.Location = new Point(0, 0);
            LocalStatusStrip.Name = "LocalStatusStrip";
            LocalStatusStrip.Size = new Size(392, 26);
            LocalStatusStrip.TabIndex = 38;
            LocalStatusStrip.Text = "statusStrip2";
            // 
            // LocalToolStripStatusLabel
            // 
            LocalToolStripStatusLabel.Name = "LocalToolStripStatusLabel";
            LocalToolStripStatusLabel.Size = new Size(35, 21);
            LocalToolStripStatusLabel.Text = "Total:";
            // 
            // FtpStatusStrip
            // 
            FtpStatusStrip.BackColor = Color.AliceBlue;
            FtpStatusStrip.Dock = DockStyle.Fill;
            FtpStatusStrip.Items.AddRange(new ToolStripItem[] { FTPToolStripStatusLabel });
            FtpStatusStrip.Location = new Point(0, 0);
            FtpStatusStrip.Name = "FtpStatusStrip";
            FtpStatusStrip.RenderMode = ToolStripRenderMode.Professional;
            FtpStatusStrip.Size = new Size(402, 26);
            FtpStatusStrip.TabIndex = 37;
            FtpStatusStrip.Text = "statusStrip1";
            // 
            // FTPToolStripStatusLabel
            // 
            FTPToolStripStatusLabel.Name = "FTPToolStripStatusLabel";
            FTPToolStripStatusLabel.Size = new Size(35, 21);
            FTPToolStripStatusLabel.Text = "Total:";
            // 
            // panel10
            // 
            panel10.Controls.Add(panel13);
            panel10.Controls.Add(panel9);
            panel10.Dock = DockStyle.Bottom;
            panel10.Location = new Point(0, 446);
            panel10.Name = "panel10";
            panel10.Size = new Size(828, 118);
            panel10.TabIndex = 28;
            // 
            // panel13
            // 
            panel13.Controls.Add(RefreshFTP);
            panel13.Controls.Add(CompararButton);
            panel13.Controls.Add(SincronizeLocalButton);
            panel13.Controls.Add(SincronizeFTPButton);
            panel13.Controls.Add(RefreshLocal);
            panel13.Dock = DockStyle.Fill;
            panel13.Location = new Point(0, 0);
            panel13.Name = "panel13";
            panel13.Size = new Size(828, 78);
            panel13.TabIndex = 41;
            // 
            // RefreshFTP
            // 
            RefreshFTP.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            RefreshFTP.Enabled = false;
            RefreshFTP.Image = (Image)resources.GetObject("RefreshFTP.Image");
            RefreshFTP.Location = new Point(781, 6);
            RefreshFTP.Name = "RefreshFTP";
            RefreshFTP.Size = new Size(32, 29);
            RefreshFTP.TabIndex = 2;
            RefreshFTP.UseVisualStyleBackColor = true;
            RefreshFTP.Click += RefreshFTP_Click;
            // 
            // SincronizeLocalButton
            // 
            SincronizeLocalButton.Anchor = AnchorStyles.Top;
            SincronizeLocalButton.Enabled = false;
            SincronizeLocalButton.Image = (Image)resources.GetObject("SincronizeLocalButton.Image");
            SincronizeLocalButton.ImageAlign = ContentAlignment.BottomCenter;
            SincronizeLocalButton.Location = new Point(272, 6);
            SincronizeLocalButton.Name = "SincronizeLocalButton";
            SincronizeLocalButton.Size = new Size(89, 66);
            SincronizeLocalButton.TabIndex = 1;
            SincronizeLocalButton.Text = "Sincronizar local";
            SincronizeLocalButton.TextAlign = ContentAlignment.TopCenter;
            SincronizeLocalButton.UseVisualStyleBackColor = true;
            SincronizeLocalButton.Click += SincronizeLocalButton_Click;
            // 
            // SincronizeFTPButton
            // 
            SincronizeFTPButton.Anchor = AnchorStyles.Top;
            SincronizeFTPButton.Enabled = false;
            SincronizeFTPButton.Image = (Image)resources.GetObject("SincronizeFTPButton.Image");
            SincronizeFTPButton.ImageAlign = ContentAlignment.BottomCenter;
            SincronizeFTPButton.Location = new Point(457, 6);
            SincronizeFTPButton.Name = "SincronizeFTPButton";
            SincronizeFTPButton.Size = new Size(85, 66);
            SincronizeFTPButton.TabIndex = 0;
            SincronizeFTPButton.Text = "Sincronizar Aldavel Cloud";
            SincronizeFTPButton.TextAlign = ContentAlignment.TopCenter;
            SincronizeFTPButton.UseVisualStyleBackColor = true;
            SincronizeFTPButton.Click += SincronizeFTPButton_Click;
            // 
            // RefreshLocal
            // 
            RefreshLocal.Enabled = false;
            RefreshLocal.Image = (Image)resources.GetObject("RefreshLocal.Image");
            RefreshLocal.Location = new Point(18, 6);
            RefreshLocal.Name = "RefreshLocal";
            RefreshLocal.Size = new Size(32, 29);
            RefreshLocal.TabIndex = 1;
            RefreshLocal.UseVisualStyleBackColor = true;
            RefreshLocal.Click += RefreshLocal_Click;
            // 
            // panel9
            // 
            panel9.Controls.Add(panel6);
            panel9.Controls.Add(panel8);
            panel9.Dock = DockStyle.Bottom;
            panel9.Location = new Point(0, 78);
            panel9.Name = "panel9";
            panel9.Size = new Size(828, 40);
            panel9.TabIndex = 39;
            // 
            // panel6
            // 
            panel6.Controls.Add(StatusConnectionLabel);
            panel6.Controls.Add(ConnectButton);
            panel6.Controls.Add(DisconnectButton);
            panel6.Dock = DockStyle.Right;
            panel6.Location = new Point(442, 0);
            panel6.Name = "panel6";
            panel6.Size = new Size(386, 40);
            panel6.TabIndex = 37;
            // 
            // panel8
            // 
            panel8.Controls.Add(SelectLocalDirButton);
            panel8.Controls.Add(label1);
            panel8.Dock = DockStyle.Left;
            panel8.Location = new Point(0, 0);
            panel8.Name = "panel8";
            panel8.Size = new Size(379, 40);
            panel8.TabIndex = 38;
            // 
            // panel11
            // 
            panel11.Controls.Add(panel14);
            panel11.Controls.Add(panel12);
            panel11.Dock = DockStyle.Fill;
            panel11.Location = new Point(0, 0);
            panel11.Name = "panel11";
            panel11.Size = new Size(828, 446);
            panel11.TabIndex = 29;
            // 
            // panel14
            // 
            panel14.Controls.Add(panel17);
            panel14.Controls.Add(panel16);
            panel14.Controls.Add(panel15);
            panel14.Dock = DockStyle.Fill;
            panel14.Location = new Point(0, 24);
            panel14.Name = "panel14";
            panel14.Size = new Size(828, 422);
            panel14.TabIndex = 2;
            // 
            // panel17
            // 
            panel17.Controls.Add(splitContainer1);
            panel17.Dock = DockStyle.Fill;
            panel17.Location = new Point(15, 0);
            panel17.Name = "panel17";
            panel17.Size = new Size(798, 422);
            panel17.TabIndex = 3;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(panel4);
            splitContainer1.Panel1.Controls.Add(panel1);
            splitContainer1.Panel1.Controls.Add(panel3);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(panel5);
            splitContainer1.Panel2.Controls.Add(panel2);
            splitContainer1.Panel2.Controls.Add(panel7);
            splitContainer1.Size = new Size(798, 422);
            splitContainer1.SplitterDistance = 392;
            splitContainer1.TabIndex = 0;
            // 
            // panel4
            // 
            panel4.Controls.Add(LocalListView);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(0, 24);
            panel4.Name = "panel4";
            panel4.Size = new Size(392, 372);
            panel4.TabIndex = 38;
            // 
            // panel3
            // 
            panel3.Controls.Add(LocalStatusStrip);
            panel3.Dock = DockStyle.Bottom;
            panel3.Location = new Point(0, 396);
            panel3.Name = "panel3";
            panel3.Size = new Size(392, 26);
            panel3.TabIndex = 37;
            // 
            // panel5
            // 
            panel5.Controls.Add(RemoteListView);
            panel5.Dock = DockStyle.Fill;
            panel5.Location = new Point(0, 24);
            panel5.Name = "panel5";
            panel5.Size = new Size(402, 372);
            panel5.TabIndex = 37;
            // 
            // panel2
            // 
            panel2.Controls.Add(FtpStatusStrip);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new Point(0, 396);
            panel2.Name = "panel2";
            panel2.Size = new Size(402, 26);
            panel2.TabIndex = 36;
            // 
            // panel16
            // 
            panel16.Dock = DockStyle.Right;
            panel16.Location = new Point(813, 0);
            panel16.Name = "panel16";
            panel16.Size = new Size(15, 422);
            panel16.TabIndex = 2;
            // 
            // panel15
            // 
            panel15.Dock = DockStyle.Left;
            panel15.Location = new Point(0, 0);
            panel15.Name = "panel15";
            panel15.Size = new Size(15, 422);
            panel15.TabIndex = 1;
            // 
            // panel12
            // 
            panel12.Controls.Add(menuStrip1);
            panel12.Dock = DockStyle.Top;
            panel12.Location = new Point(0, 0);
            panel12.Name = "panel12";
            panel12.Size = new Size(828, 24);
            panel12.TabIndex = 1;
            // 
            // menuStrip1
            // 
            menuStrip1.BackColor = Color.AliceBlue;
            menuStrip1.Dock = DockStyle.Fill;
            menuStrip1.Items.AddRange(new ToolStripItem[] { ajudaToolStripMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(828, 24);
            menuStrip1.TabIndex = 0;
            menuStrip1.Text = "menuStrip1";
            // 
            // ajudaToolStripMenuItem
            // 
            ajudaToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { sobreToolStripMenuItem });
            ajudaToolStripMenuItem.Name = "ajudaToolStripMenuItem";
            ajudaToolStripMenuItem.Size = new Size(50, 20);
            ajudaToolStripMenuItem.Text = "Ajuda";
            // 
            // sobreToolStripMenuItem
            // 
            sobreToolStripMenuItem.Name = "sobreToolStripMenuItem";
            sobreToolStripMenuItem.Size = new Size(104, 22);
            sobreToolStripMenuItem.Text = "Sobre";
            sobreToolStripMenuItem.Click += sobreToolStripMenuItem_Click;
            // 
            // FormPrincipal
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.AliceBlue;
            ClientSize = new Size(828, 564);
            Controls.Add(panel11);
            Controls.Add(panel10);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            Name = "FormPrincipal";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "S.O.S Sincronizador";
            Load += BinaryTreeCompare_Load;
            panel7.ResumeLayout(false);
            panel7.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            LocalStatusStrip.ResumeLayout(false);
            LocalStatusStrip.PerformLayout();
            FtpStatusStrip.ResumeLayout(false);
            FtpStatusStrip.PerformLayout();
            panel10.ResumeLayout(false);
            panel13.ResumeLayout(false);
            panel9.ResumeLayout(false);
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            panel11.ResumeLayout(false);
            panel14.ResumeLayout(false);
            panel17.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel5.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel12.ResumeLayout(false);
            panel12.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
        }

        private FolderBrowserDialog folderBrowserDialog1;
        private FolderBrowserDialog folderBrowserDialog2;
        private ImageList imageList1;
        private Label label1;
        private Button SelectLocalDirButton;
        private ListView LocalListView;
        private ColumnHeader LocalNameColumn;
        private ColumnHeader LocalDateModifiedColumn;
        private ColumnHeader LocalTamanhoColumn;
        private ColumnHeader ResultCompare;
        private Label StatusConnectionLabel;
        private Button DisconnectButton;
        private Button ConnectButton;
        private Panel panel7;
        private Label DirectoryFTPLabel;
        private Panel panel1;
        private Label DirectoryLocalLabel;
        private Button CompararButton;
        private ListView RemoteListView;
        private ColumnHeader RemoteNameColumn;
        private ColumnHeader RemoteDateModifiedColumn;
        private ColumnHeader RemoteSizeColumn;
        private ColumnHeader ResultCompareColumn;
        private StatusStrip FtpStatusStrip;
        private ToolStripStatusLabel FTPToolStripStatusLabel;
        private StatusStrip LocalStatusStrip;
        private ToolStripStatusLabel LocalToolStripStatusLabel;
        private Panel panel10;
        private Panel panel11;
        private SplitContainer splitContainer1;
        private Panel panel3;
        private Panel panel2;
        private Panel panel4;
        private Panel panel5;
        private Panel panel8;
        private Panel panel6;
        private Panel panel9;
        private Button SincronizeLocalButton;
        private Button SincronizeFTPButton;
        private Panel panel13;
        private Button RefreshLocal;
        private Button RefreshFTP;
        private Panel panel14;
        private Panel panel12;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem ajudaToolStripMenuItem;
        private ToolStripMenuItem sobreToolStripMenuItem;
        private Panel panel16;
        private Panel panel15;
        private Panel panel17;
    }
}
