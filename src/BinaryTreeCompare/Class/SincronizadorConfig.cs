namespace BinaryTreeCompare.Class
{
    /// <summary>
    /// Opcoes da sincronizacao
    /// </summary>
    public class SincronizadorConfig
    {
        /// <summary>
        /// Envia tambem os arquivos mais novos que os do outro lado
        /// </summary>
        public bool SincronizarArquivosMaisNovos { get; set; }

        /// <summary>
        /// Gera o relatorio dos arquivos sincronizados
        /// </summary>
        public bool GerarRelatorio { get; set; }
    }
}
