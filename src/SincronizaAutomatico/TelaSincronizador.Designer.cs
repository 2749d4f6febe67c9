using System.Drawing;
using System.Windows.Forms;

namespace BinaryTreeCompare
{
    partial class TelaSincronizador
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TelaSincronizador));
            panel1 = new Panel();
            panel4 = new Panel();
            splitContainer1 = new SplitContainer();
            LogSyncTextBox = new RichTextBox();
            TransferListView = new ListView();
            NameColumn = new ColumnHeader();
            StatusColumn = new ColumnHeader();
            SizeColumn = new ColumnHeader();
            TransferColumn = new ColumnHeader();
            imageList1 = new ImageList(components);
            panel3 = new Panel();
            TentarNovamenteButton = new Button();
            TempoDecorridoLabel = new Label();
            CancelButton = new Button();
            SincButton = new Button();
            panel2 = new Panel();
            menuStrip1 = new MenuStrip();
            configuraçõesToolStripMenuItem = new ToolStripMenuItem();
            sincronizaToolStripMenuItem = new ToolStripMenuItem();
            ajudaToolStripMenuItem = new ToolStripMenuItem();
            sobreToolStripMenuItem = new ToolStripMenuItem();
            panel1.SuspendLayout();
            panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(panel4);
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(panel2);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(734, 461);
            panel1.TabIndex = 0;
            // 
            // panel4
            // 
            panel4.Controls.Add(splitContainer1);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(0, 24);
            panel4.Name = "panel4";
            panel4.Size = new Size(734, 392);
            panel4.TabIndex = 2;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(LogSyncTextBox);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(TransferListView);
            splitContainer1.Size = new Size(734, 392);
            splitContainer1.SplitterDistance = 187;
            splitContainer1.TabIndex = 1;
            // 
            // LogSyncTextBox
            // 
            LogSyncTextBox.Dock = DockStyle.Fill;
            LogSyncTextBox.Location = new Point(0, 0);
            LogSyncTextBox.Name = "LogSyncTextBox";
            LogSyncTextBox.ReadOnly = true;
            LogSyncTextBox.Size = new Size(734, 187);
            LogSyncTextBox.TabIndex = 0;
            LogSyncTextBox.Text = "";
            // 
            // TransferListView
            // 
            TransferListView.Columns.AddRange(new ColumnHeader[] { NameColumn, StatusColumn, SizeColumn, TransferColumn });
            TransferListView.Dock = DockStyle.Fill;
            TransferListView.Location = new Point(0, 0);
            TransferListView.Name = "TransferListView";
            TransferListView.Size = new Size(734, 201);
            TransferListView.SmallImageList = imageList1;
            TransferListView.TabIndex = 0;
            TransferListView.UseCompatibleStateImageBehavior = false;
            TransferListView.View = View.Details;
            TransferListView.VirtualMode = true;
            // 
            // NameColumn
            // 
            NameColumn.Text = "Nome";
            NameColumn.Width = 200;
            // 
            // StatusColumn
            // 
            StatusColumn.Text = "Status";
            StatusColumn.Width = 100;
            // 
            // SizeColumn
            // 
            SizeColumn.Text = "Tamanho Total";
            SizeColumn.Width = 120;
            // 
            // TransferColumn
            // 
            TransferColumn.Text = "Transferencia";
            TransferColumn.Width = 150;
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
            // panel3
            // 
            panel3.Controls.Add(TentarNovamenteButton);
            panel3.Controls.Add(TempoDecorridoLabel);
            panel3.Controls.Add(CancelButton);
            panel3.Controls.Add(SincButton);
            panel3.Dock = DockStyle.Bottom;
            panel3.Location = new Point(0, 416);
            panel3.Name = "panel3";
            panel3.Size = new Size(734, 45);
            panel3.TabIndex = 1;
            // 
            // TentarNovamenteButton
            // 
            TentarNovamenteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            TentarNovamenteButton.Enabled = false;
            TentarNovamenteButton.Location = new Point(521, 10);
            TentarNovamenteButton.Name = "TentarNovamenteButton";
            TentarNovamenteButton.Size = new Size(118, 23);
            TentarNovamenteButton.TabIndex = 5;
            TentarNovamenteButton.Text = "Tentar Novamente";
            TentarNovamenteButton.UseVisualStyleBackColor = true;
            TentarNovamenteButton.Visible = false;
            TentarNovamenteButton.Click += TentarNovamenteButton_Click;
            // 
            // TempoDecorridoLabel
            // 
            TempoDecorridoLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            TempoDecorridoLabel.AutoSize = true;
            TempoDecorridoLabel.Location = new Point(93, 14);
            TempoDecorridoLabel.Name = "TempoDecorridoLabel";
            TempoDecorridoLabel.Size = new Size(0, 15);
            TempoDecorridoLabel.TabIndex = 4;
            // 
            // CancelButton
            // 
            CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            CancelButton.Location = new Point(12, 10);
            CancelButton.Name = "CancelButton";
            CancelButton.Size = new Size(75, 23);
            CancelButton.TabIndex = 3;
            CancelButton.Text = "Cancelar";
            CancelButton.UseVisualStyleBackColor = true;
            CancelButton.Click += CancelButton_Click;
            // 
            // SincButton
            // 
            SincButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SincButton.Location = new Point(645, 10);
            SincButton.Name = "SincButton";
            SincButton.Size = new Size(77, 23);
            SincButton.TabIndex = 2;
            SincButton.Text = "Sincronizar";
            SincButton.UseVisualStyleBackColor = true;
            SincButton.Click += SincButton_Click;
            // 
            // panel2
            // 
            panel2.Controls.Add(menuStrip1);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(734, 24);
            panel2.TabIndex = 0;
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new ToolStripItem[] { configuraçõesToolStripMenuItem, ajudaToolStripMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(734, 24);
            menuStrip1.TabIndex = 0;
            menuStrip1.Text = "menuStrip1";
            // 
            // configuraçõesToolStripMenuItem
            // 
            configuraçõesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { sincronizaToolStripMenuItem });
            configuraçõesToolStripMenuItem.Name = "configuraçõesToolStripMenuItem";
            configuraçõesToolStripMenuItem.Size = new Size(96, 20);
            configuraçõesToolStripMenuItem.Text = "Configurações";
            // 
            // sincronizaToolStripMenuItem
            // 
            sincronizaToolStripMenuItem.Name = "sincronizaToolStripMenuItem";
            sincronizaToolStripMenuItem.Size = new Size(180, 22);
            sincronizaToolStripMenuItem.Text = "Sincronização";
            sincronizaToolStripMenuItem.Click += sincronizaToolStripMenuItem_Click;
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
            sobreToolStripMenuItem.Size = new Size(180, 22);
            sobreToolStripMenuItem.Text = "Sobre";
            sobreToolStripMenuItem.Click += sobreToolStripMenuItem_Click;
            // 
            // TelaSincronizador
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.AliceBlue;
            ClientSize = new Size(734, 461);
            Controls.Add(panel1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            Name = "TelaSincronizador";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Sincronização";
            panel1.ResumeLayout(false);
            panel4.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private Panel panel1;
        private Panel panel3;
        private Panel panel2;
        public System.Windows.Forms.ListView TransferListView;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader NameColumn;
        private System.Windows.Forms.ColumnHeader StatusColumn;
        private System.Windows.Forms.ColumnHeader SizeColumn;
        public Button SincButton;
        private ColumnHeader TransferColumn;
        private Panel panel4;
        private SplitContainer splitContainer1;
        private RichTextBox LogSyncTextBox;
        public Button CancelButton;
        private Label TempoDecorridoLabel;
        public Button TentarNovamenteButton;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem configuraçõesToolStripMenuItem;
        private ToolStripMenuItem sincronizaToolStripMenuItem;
        private ToolStripMenuItem ajudaToolStripMenuItem;
        private ToolStripMenuItem sobreToolStripMenuItem;
    }
}
