namespace BinaryTreeCompare
{
    partial class TelaAjudaSobre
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
            NomeLabel = new Label();
            VersaoLabel = new Label();
            FecharButton = new Button();
            SuspendLayout();
            // 
            // NomeLabel
            // 
            NomeLabel.AutoSize = true;
            NomeLabel.Location = new Point(12, 15);
            NomeLabel.Name = "NomeLabel";
            NomeLabel.TabIndex = 0;
            NomeLabel.Text = "S.O.S Sincronizador";
            // 
            // VersaoLabel
            // 
            VersaoLabel.AutoSize = true;
            VersaoLabel.Location = new Point(12, 40);
            VersaoLabel.Name = "VersaoLabel";
            VersaoLabel.TabIndex = 1;
            // 
            // FecharButton
            // 
            FecharButton.Location = new Point(157, 70);
            FecharButton.Name = "FecharButton";
            FecharButton.Size = new Size(75, 23);
            FecharButton.TabIndex = 2;
            FecharButton.Text = "Fechar";
            FecharButton.UseVisualStyleBackColor = true;
            FecharButton.Click += FecharButton_Click;
            // 
            // TelaAjudaSobre
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.AliceBlue;
            ClientSize = new Size(244, 105);
            Controls.Add(NomeLabel);
            Controls.Add(VersaoLabel);
            Controls.Add(FecharButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TelaAjudaSobre";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Sobre";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label NomeLabel;
        private Label VersaoLabel;
        private Button FecharButton;
    }
}
