/*
 * About dialog that shows the application's product version; its close button simply closes the
 * form.
 */
namespace BinaryTreeCompare
{
    public partial class TelaAjudaSobre : Form
    {
        public TelaAjudaSobre()
        {
            InitializeComponent();
            VersaoLabel.Text = "Versão " + Application.ProductVersion;
        }

        private void FecharButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
