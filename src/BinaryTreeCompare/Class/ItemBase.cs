using System;

namespace BinaryTreeCompare.Class
{
    public abstract class ItemBase
    {
        /// <summary>
        /// Get or Set's the compare status from an item compared from a tree (list)
        /// </summary>
        public Type TypeCompare { get; set; }

        /// <summary>
        /// Get or Set's the Date of the last modification of the current item
        /// </summary>
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Name of the file or folder
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Path of the file or folder in the current system
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Path of the file or folder in the counter system
        /// </summary>
        public string CounterPath { get; set; }

        public bool Returned { get; set; }

        /// <summary>
        /// Enum to register the compare status alter of item
        /// </summary>
        public enum Type
        {
            [StringValue("Não comparado")]
            NaoComparado,

            /// <summary>
            /// Item aponta que este diretório não existe no sistema fonte
            /// </summary>
            [StringValue("Não Existe no diretório comparado")]
            NaoExisteNaOutraLista,

            /// <summary>
            /// Item aponta que este diretório é mais recente
            /// </summary>
            [StringValue("O item no diretório comparado é mais recente")]
            ExisteNaOutraListaEMaisRecente,

            /// <summary>
            /// Item aponta que o item atual é mais antigo
            /// </summary>
            [StringValue("O item no diretório comparado é mais antigo")]
            ExisteNaOutraListaEMaisAntigo,

            [StringValue("O item no diretório comparado é mais recente e menor")]
            ExisteNaOutraListaEMaisRecenteEMenor,

            [StringValue("O item no diretório comparado é mais recente e maior")]
            ExisteNaOutraListaEMaisRecenteEMaior,

            [StringValue("O item no diretório comparado é mais antigo e maior")]
            ExisteNaOutraListaEMaisAntigoEMaior,

            [StringValue("O item no diretório comparado é mais antigo e menor")]
            ExisteNaOutraListaEMaisAntigoEMenor,

            [StringValue("O item no diretório comparado é menor")]
            ExisteNaOutraListaEMenor,

            [StringValue("O item no diretório comparado é maior")]
            ExisteNaOutraListaEMaior

        }
    }
}
