namespace BinaryTreeCompare.Class
{
    /// <summary>
    /// Linha da lista de transferencias da tela de sincronizacao
    /// </summary>
    public class TransferList
    {
        public string Name { get; set; }

        public string Status { get; set; }

        public string TamanhoTotal { get; set; }

        public short TypeImage { get; set; }

        /// <summary>
        /// Progresso da transferencia, em porcentagem
        /// </summary>
        public double TransferProgress { get; set; }
    }
}
