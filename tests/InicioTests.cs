/*
 * Checks startup through Program.Main with an account argument and with an invalid one. Also
 * covers an unreachable server that can be retried, a log whose file can't be created, and the
 * about screen on both windows. Iniciar runs Main on the UI thread, and a timer closes the main
 * screen once the test's condition holds.
 */
using BinaryTreeCompare;

namespace DalleRex.Tests;

[Collection("FTP")]
public class InicioTests
{
    private readonly ServidorFtp ftp;

    public InicioTests(ServidorFtp ftp) => this.ftp = ftp;

    /// <summary>
    /// Roda Program.Main com o argumento e fecha a tela principal quando a condicao valer
    /// </summary>
    private static void Iniciar(string argumento, Func<FormPrincipal, bool> fechar)
    {
        Apoio.NaUi(() =>
        {
            // The timer ticks while Main pumps messages and closes the main screen as soon as the
            // condition returns true, so the test can end.
            using var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<FormPrincipal>().FirstOrDefault();
                if (form != null && fechar(form)) form.Close();
            };
            timer.Start();
            // Main's single string[] parameter is passed as one element of the argument array.
            Apoio.Chamar(typeof(Program), "Main", new object[] { new[] { argumento } });
        });
    }

    [Fact]
    public void ContaDoArgumentoListaAPastaRemota()
    {
        // "inicio/sub/" only creates an empty folder.
        Apoio.Criar(ftp.Pasta, "inicio/a.txt=abc", "inicio/sub/");
        string[] nomes = null;
        Iniciar(ftp.Argumento("inicio/"), form =>
        {
            if (Apoio.Campo<Label>(form, "StatusConnectionLabel").Text != "Status: Listagem concluida!") return false;
            nomes = Apoio.Nomes(form, "remoteItemList");
            return true;
        });
        Assert.Equal("127.0.0.1", Program.SOSCloud.Host);
        Assert.Equal(ftp.Porta, Program.SOSCloud.Port);
        // The listing begins with "..", then folders, then files.
        Assert.Equal(new[] { "..", "sub", "a.txt" }, nomes);
    }

    [Fact]
    public void ArgumentoInvalidoNaoDeixaConta()
    {
        Program.SOSCloud = null;
        // The string isn't valid base64; the screen closes once a message box has been answered.
        Iniciar("isto nao e base64", form => Apoio.Mensagens.Count > 0);
        Assert.Null(Program.SOSCloud);
        Assert.Equal(new[] { "Nenhuma conta FTP ativa" }, Apoio.Mensagens);
    }

    [Fact]
    public void ServidorForaDoArAvisaEDeixaConectarDeNovo()
    {
        Apoio.NaUi(() =>
        {
            Program.SOSCloud = ftp.Conta("");
            // Nothing listens on port 1, so the connection fails with one message and the Connect
            // button becomes usable again.
            Program.SOSCloud.Port = 1;
            var form = new FormPrincipal();
            form.Show();
            var conectar = Apoio.Campo<Button>(form, "ConnectButton");
            Apoio.Esperar(() => conectar.Enabled);
            Assert.Single(Apoio.Mensagens);
            Assert.Equal("Status: Desconectado!", Apoio.Campo<Label>(form, "StatusConnectionLabel").Text);

            Apoio.Clicar(form, "DisconnectButton");
            // After disconnecting, the real port is restored and Connect must reach the listing.
            Program.SOSCloud.Port = ftp.Porta;
            conectar.PerformClick();
            Apoio.Esperar(() => Apoio.Campo<Label>(form, "StatusConnectionLabel").Text == "Status: Listagem concluida!");
        });
    }

    [Fact]
    public void LogQueNaoCriaOArquivoAvisaENaoTravaOsSeguintes()
    {
        Apoio.NaUi(() =>
        {
            // The first log runs in the temporary current directory, where the file can be
            // created.
            var inicio = Logger.Log("inicio");
            Apoio.Esperar(() => inicio.IsCompleted);
            // A folder named DalleRex.log in the new current directory keeps the log file from
            // being created.
            Environment.CurrentDirectory = Apoio.Criar(Apoio.PastaTemporaria(), "DalleRex.log/");
            var primeiro = Logger.Log("primeiro");
            Apoio.Esperar(() => primeiro.IsCompleted);
            var segundo = Logger.Log("segundo");
            // The second log must finish within 5 s, showing the earlier failure doesn't block
            // later calls; each failure shows one message.
            Apoio.Esperar(() => segundo.IsCompleted, 5);
            Assert.Equal(2, Apoio.Mensagens.Count);
        });
    }

    [Fact]
    public void SobreAbreEFechaNasDuasTelas()
    {
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "", null);
            // The synchronization screen is opened directly with no tree, only to reach its menu.
            var sincronizador = new TelaSincronizador(null, true, Program.SOSCloud);
            sincronizador.Show();
            foreach (Form tela in new Form[] { form, sincronizador })
            {
                Apoio.Campo<ToolStripMenuItem>(tela, "sobreToolStripMenuItem").PerformClick();
                var sobre = Application.OpenForms.OfType<TelaAjudaSobre>().Single();
                // The screen that opened the about dialog stays disabled until the dialog closes.
                Assert.False(tela.Enabled);
                Assert.StartsWith("Versão ", Apoio.Campo<Label>(sobre, "VersaoLabel").Text);
                Apoio.Clicar(sobre, "FecharButton");
                Assert.Empty(Application.OpenForms.OfType<TelaAjudaSobre>());
                Assert.True(tela.Enabled);
            }
        });
    }
}
