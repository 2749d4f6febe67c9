/*
 * Dialog editing two SincronizadorConfig flags: the constructor loads them into checkboxes, and
 * closing the form writes them back.
 */
using BinaryTreeCompare.Class;

namespace BinaryTreeCompare
{
    public partial class TelaConfigSincronizador : Form
    {
        public SincronizadorConfig SincCFG;

        public TelaConfigSincronizador(SincronizadorConfig SincCFG)
        {
            this.SincCFG = SincCFG;
            InitializeComponent();
            ArquivosMaisNovosCheckBox.Checked = SincCFG.SincronizarArquivosMaisNovos;
            GerarRelatorioCheckBox.Checked = SincCFG.GerarRelatorio;
        }

        /// <summary>
        /// FormClosing fires however the form closes, so leaving through the title-bar close box
        /// saves the checkboxes just as OkButton does.
        /// </summary>
        private void TelaConfigSincronizador_FormClosing(object sender, FormClosingEventArgs e)
        {
            SincCFG.SincronizarArquivosMaisNovos = ArquivosMaisNovosCheckBox.Checked;
            SincCFG.GerarRelatorio = GerarRelatorioCheckBox.Checked;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
