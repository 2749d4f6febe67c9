namespace BinaryTreeCompare
{
    partial class TelaConfigSincronizador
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
            ArquivosMaisNovosCheckBox = new CheckBox();
            GerarRelatorioCheckBox = new CheckBox();
            OkButton = new Button();
            SuspendLayout();
            // 
            // ArquivosMaisNovosCheckBox
            // 
            ArquivosMaisNovosCheckBox.AutoSize = true;
            ArquivosMaisNovosCheckBox.Location = new Point(12, 12);
            ArquivosMaisNovosCheckBox.Name = "ArquivosMaisNovosCheckBox";
            ArquivosMaisNovosCheckBox.TabIndex = 0;
            ArquivosMaisNovosCheckBox.Text = "Sincronizar arquivos mais novos";
            ArquivosMaisNovosCheckBox.UseVisualStyleBackColor = true;
            // 
            // GerarRelatorioCheckBox
            // 
            GerarRelatorioCheckBox.AutoSize = true;
            GerarRelatorioCheckBox.Location = new Point(12, 37);
            GerarRelatorioCheckBox.Name = "GerarRelatorioCheckBox";
            GerarRelatorioCheckBox.TabIndex = 1;
            GerarRelatorioCheckBox.Text = "Gerar relatório dos arquivos sincronizados";
            GerarRelatorioCheckBox.UseVisualStyleBackColor = true;
            // 
            // OkButton
            // 
            OkButton.Location = new Point(243, 70);
            OkButton.Name = "OkButton";
            OkButton.Size = new Size(75, 23);
            OkButton.TabIndex = 2;
            OkButton.Text = "OK";
            OkButton.UseVisualStyleBackColor = true;
            OkButton.Click += OkButton_Click;
            // 
            // TelaConfigSincronizador
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.AliceBlue;
            ClientSize = new Size(330, 105);
            Controls.Add(ArquivosMaisNovosCheckBox);
            Controls.Add(GerarRelatorioCheckBox);
            Controls.Add(OkButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TelaConfigSincronizador";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Configurações de sincronização";
            FormClosing += TelaConfigSincronizador_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private CheckBox ArquivosMaisNovosCheckBox;
        private CheckBox GerarRelatorioCheckBox;
        private Button OkButton;
    }
}
