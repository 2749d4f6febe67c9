/*
 * Comparison progress dialog that only passes a cancel click on to CancelRequested subscribers; it
 * stops no work itself.
 */
namespace BinaryTreeCompare
{
    public partial class TelaLoadCompare : Form
    {
        /// <summary>
        /// Pedido do usuario para cancelar a comparacao
        /// </summary>
        public event Action CancelRequested;

        public TelaLoadCompare()
        {
            InitializeComponent();
        }

        private void CancelarButton_Click(object sender, EventArgs e)
        {
            // Disabling the button first stops repeated clicks from raising the event again.
            CancelarButton.Enabled = false;
            MensagemLabel.Text = "Cancelando...";
            CancelRequested?.Invoke();
        }
    }
}
