namespace BinaryTreeCompare
{
    partial class TelaLoadCompare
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
            MensagemLabel = new Label();
            CancelarButton = new Button();
            SuspendLayout();
            // 
            // MensagemLabel
            // 
            MensagemLabel.AutoSize = true;
            MensagemLabel.Location = new Point(12, 15);
            MensagemLabel.Name = "MensagemLabel";
            MensagemLabel.TabIndex = 0;
            MensagemLabel.Text = "Comparando os diretórios, aguarde...";
            // 
            // CancelarButton
            // 
            CancelarButton.Location = new Point(177, 45);
            CancelarButton.Name = "CancelarButton";
            CancelarButton.Size = new Size(75, 23);
            CancelarButton.TabIndex = 1;
            CancelarButton.Text = "Cancelar";
            CancelarButton.UseVisualStyleBackColor = true;
            CancelarButton.Click += CancelarButton_Click;
            // 
            // TelaLoadCompare
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.AliceBlue;
            ClientSize = new Size(264, 100);
            ControlBox = false;
            Controls.Add(MensagemLabel);
            Controls.Add(CancelarButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "TelaLoadCompare";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Comparando";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label MensagemLabel;
        private Button CancelarButton;
    }
}
