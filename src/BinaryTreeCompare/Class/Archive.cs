namespace BinaryTreeCompare.Class
{
    public class Archive : ItemBase
    {
        public Archive()
        {

        }

        /// <summary>
        /// Used to get or set the Size in bytes of a Archive file
        /// </summary>
        public long Size { get; set; }

        public short TypeImage { get; set; }

        /// <summary>
        /// Used to set/get if the Transfer has been processed
        /// </summary>
        public bool TransferProcessed { get; set; }

        public string ItemInfo()
        {
            return $"Nome: {Name}\nData de modificação: {DateModified}\nSize: {Size}\nTypeImage: {TypeImage}\nTypeCompare: {TypeCompare.GetString()}\n";
        }
    }
}
