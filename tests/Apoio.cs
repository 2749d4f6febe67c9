/*
 * Test support for the WinForms program. ServidorFtp starts a real pyftpdlib server on a free
 * loopback port, and the "FTP" collection shares one instance across the test classes that join
 * it. Apoio runs every test body on one background STA thread that drains a queue, under a
 * WinForms synchronization context. In that context a timer answers message boxes and folder
 * dialogs while the thread pumps messages. The other helpers open the main screen, click buttons
 * and read private fields or call methods by reflection, and wait by pumping messages until a
 * condition holds. Parallel test runs are disabled because these helpers keep static state: the
 * queue, Mensagens, the chosen folder and Program.SOSCloud.
 */
using BinaryTreeCompare;
using BinaryTreeCompare.Class;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalleRex.Tests;

/// <summary>
/// Servidor FTP real (pyftpdlib) numa porta livre de 127.0.0.1, servindo uma pasta temporaria
/// </summary>
public sealed class ServidorFtp : IDisposable
{
    /// <summary>
    /// FTP root of this server, a fresh temporary folder per instance, into which tests write
    /// remote files directly.
    /// </summary>
    public readonly string Pasta = Apoio.PastaTemporaria();
    public readonly int Porta;
    private readonly Process processo;

    public ServidorFtp()
    {
        // Binding port 0 lets the OS pick a free port; the listener is stopped at once so
        // pyftpdlib can bind the same port.
        var escuta = new TcpListener(IPAddress.Loopback, 0);
        escuta.Start();
        Porta = ((IPEndPoint)escuta.LocalEndpoint).Port;
        escuta.Stop();
        // pyftpdlib options: listen address, port, write access (-w), root folder and the
        // user/password that Argumento puts in the account JSON.
        processo = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p {Porta} -w -d {Pasta} -u user -P pass")
        { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        // stderr is read asynchronously and discarded, so the server's log output doesn't fill the
        // redirected pipe and stall it.
        processo.ErrorDataReceived += (s, e) => { };
        processo.BeginErrorReadLine();
        // Polls up to 500 times at 20 ms (about 10 s) until a TCP connect succeeds; if it never
        // does, the constructor still returns and the tests fail later at connection.
        for (var tentativa = 0; tentativa < 500; tentativa++)
        {
            try { new TcpClient("127.0.0.1", Porta).Close(); return; }
            catch (SocketException) { Thread.Sleep(20); }
        }
    }

    /// <summary>
    /// Argumento do programa (JSON da conta em base64) com a pasta inicial dada
    /// </summary>
    public string Argumento(string pastaInicial, long espacoLivre = 1_000_000_000) =>
        Convert.ToBase64String(Encoding.UTF8.GetBytes(
            $"{{\"Host\":\"127.0.0.1\",\"Port\":{Porta},\"User\":\"user\",\"Password\":\"pass\",\"InitialFolder\":\"{pastaInicial}\",\"EspacoLivre\":{espacoLivre},\"TamanhoLimitado\":true}}"));

    /// <summary>
    /// Goes through the same base64 JSON that Main receives, so tests get the account exactly as
    /// the program would deserialize it.
    /// </summary>
    public RemoteAccount Conta(string pastaInicial, long espacoLivre = 1_000_000_000) =>
        RemoteAccount.DeserializeFromJson(Encoding.UTF8.GetString(Convert.FromBase64String(Argumento(pastaInicial, espacoLivre))));

    /// <summary>
    /// Conexoes ainda abertas com o servidor, contadas do lado do cliente em /proc/net/tcp
    /// </summary>
    public int ConexoesAbertas() =>
        File.ReadAllLines("/proc/net/tcp").Skip(1).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            .Count(c => c[2].EndsWith(":" + Porta.ToString("X4")) && c[3] == "01");

    /// <summary>
    /// Runs when the collection ends; waiting for exit makes sure the server process is gone before
    /// the test run finishes.
    /// </summary>
    public void Dispose()
    {
        processo.Kill();
        processo.WaitForExit();
    }
}

/// <summary>
/// xunit creates one ServidorFtp for every class marked [Collection("FTP")] and disposes it after
/// the last of them.
/// </summary>
[CollectionDefinition("FTP")]
public class ColecaoFtp : ICollectionFixture<ServidorFtp> { }

public static class Apoio
{
    /// <summary>
    /// Includes non-public and static members because tests reach designer fields and private state
    /// of the forms.
    /// </summary>
    private const BindingFlags Membros = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Work for the UI thread; NaUi adds one action per test and the thread runs them strictly one
    /// after another.
    /// </summary>
    private static readonly BlockingCollection<Action> fila = new();
    /// <summary>
    /// Texts of the message boxes answered during the current NaUi call; cleared at the start of
    /// each call.
    /// </summary>
    public static readonly List<string> Mensagens = new();
    /// <summary>
    /// Set by EscolherPasta before the click and read by ResponderMensagens when the folder dialog
    /// shows, so EscolherPasta must run before any folder dialog opens.
    /// </summary>
    private static FolderBrowserDialog dialogo;
    private static string pastaEscolhida;

    /// <summary>
    /// STA is needed for WinForms dialogs; IsBackground lets the process exit while the thread
    /// still blocks on the empty queue.
    /// </summary>
    static Apoio()
    {
        var ui = new Thread(() => { foreach (var acao in fila.GetConsumingEnumerable()) acao(); }) { IsBackground = true };
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
    }

    /// <summary>
    /// Roda o corpo do teste na thread de interface, com o contexto de sincronizacao do Windows Forms;
    /// cada MessageBox aberta e respondida com Sim/OK e o seu texto vai para Mensagens
    /// </summary>
    public static void NaUi(Action corpo)
    {
        // The exception is caught on the UI thread and rethrown on the test thread after the wait.
        Exception erro = null;
        using var feito = new ManualResetEventSlim();
        fila.Add(() =>
        {
            // Each body runs in its own temporary current directory, so files the program writes
            // relative to it stay apart; the old directory is restored in finally.
            var diretorio = Environment.CurrentDirectory;
            Environment.CurrentDirectory = PastaTemporaria();
            Mensagens.Clear();
            // Lets awaits in form code resume on this thread, through the messages that Esperar or
            // a modal loop pumps.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The timer only ticks while messages are pumped; a modal MessageBox runs its own
            // loop, so the tick can answer the box that is blocking the body.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) => ResponderMensagens();
            timer.Start();
            try { corpo(); }
            catch (Exception e) { erro = e; }
            finally
            {
                timer.Dispose();
                // Every form left open is disposed so the next test starts with none; ToList
                // copies first because disposing changes OpenForms.
                foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                Environment.CurrentDirectory = diretorio;
                feito.Set();
            }
        });
        feito.Wait();
        // Calls made through Chamar wrap exceptions in TargetInvocationException, so the inner one
        // is rethrown; ExceptionDispatchInfo keeps its original stack trace.
        if (erro != null) ExceptionDispatchInfo.Capture(erro is TargetInvocationException ? erro.InnerException : erro).Throw();
    }

    /// <summary>
    /// Message boxes and folder dialogs are found by runtime type name, and their internal fields
    /// are read by name.
    /// </summary>
    private static void ResponderMensagens()
    {
        foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
        {
            Mensagens.Add(Campo<string>(form, "msgbox_text"));
            // Setting DialogResult closes the modal form; YesNo boxes get Yes, the others get OK.
            form.DialogResult = Campo<MessageBoxButtons>(form, "msgbox_buttons") == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
        }
        foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm").ToList())
        {
            // The path goes into the form's own FolderBrowserDialog before accepting, so the form
            // reads it as the user's choice.
            dialogo.SelectedPath = pastaEscolhida;
            form.DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Abre a tela principal como o programa faz, com a conta do servidor, e escolhe a pasta local em "Selecionar"
    /// </summary>
    public static FormPrincipal AbrirPrincipal(ServidorFtp ftp, string pastaRemota, string pastaLocal, long espacoLivre = 1_000_000_000)
    {
        // Sets the static account before the form is created; this is the same field that Main
        // fills from its argument, as InicioTests checks.
        Program.SOSCloud = ftp.Conta(pastaRemota, espacoLivre);
        var form = new FormPrincipal();
        form.Show();
        // This status text marks the end of connecting and listing the remote folder.
        Esperar(() => Campo<Label>(form, "StatusConnectionLabel").Text == "Status: Listagem concluida!");
        if (pastaLocal != null) EscolherPasta(form, pastaLocal);
        return form;
    }

    public static void EscolherPasta(FormPrincipal form, string pasta)
    {
        // The dialog is captured before the click because the click opens it modally and
        // ResponderMensagens fills it during that loop.
        dialogo = Campo<FolderBrowserDialog>(form, "folderBrowserDialog1");
        pastaEscolhida = pasta;
        Clicar(form, "SelectLocalDirButton");
    }

    public static void Comparar(FormPrincipal form)
    {
        Clicar(form, "CompararButton");
        // The comparison counts as finished when the form's _cts field is back to null.
        Esperar(() => Campo<CancellationTokenSource>(form, "_cts") == null);
    }

    /// <summary>
    /// Abre a tela de sincronizacao pelo botao da tela principal, escolhe as opcoes na tela de configuracao e sincroniza
    /// </summary>
    public static TelaSincronizador Sincronizar(FormPrincipal form, bool upload, bool maisNovos = false, bool relatorio = false)
    {
        Clicar(form, upload ? "SincronizeFTPButton" : "SincronizeLocalButton");
        // The click handler sets this field on the form.
        var tela = form.telaSincronizador;
        // The configuration screen is opened only when an option must be turned on; otherwise the
        // defaults apply.
        if (maisNovos || relatorio)
        {
            Campo<ToolStripMenuItem>(tela, "sincronizaToolStripMenuItem").PerformClick();
            var config = Application.OpenForms.OfType<TelaConfigSincronizador>().Single();
            Campo<CheckBox>(config, "ArquivosMaisNovosCheckBox").Checked = maisNovos;
            Campo<CheckBox>(config, "GerarRelatorioCheckBox").Checked = relatorio;
            Clicar(config, "OkButton");
        }
        Clicar(tela, "SincButton");
        // Synchronization is done once a Manager exists and the Cancel button is disabled again.
        Esperar(() => tela.Manager != null && !tela.CancelButton.Enabled);
        return tela;
    }

    public static string[] Nomes(FormPrincipal form, string lista) => Campo<List<Archive>>(form, lista).Select(a => a.Name).ToArray();

    /// <summary>
    /// Seleciona na lista o item de nome dado, como o clique do usuario
    /// </summary>
    public static void Selecionar(FormPrincipal form, string lista, string nome)
    {
        // Maps the ListView name to its backing list, assuming each list index is also the row
        // index.
        var indice = Array.IndexOf(Nomes(form, lista == "RemoteListView" ? "remoteItemList" : "localItemList"), nome);
        Campo<ListView>(form, lista).SelectedIndices.Add(indice);
    }

    /// <summary>
    /// Caminhos relativos de todos os arquivos (e pastas, terminadas em /) abaixo da pasta, em ordem
    /// </summary>
    public static string[] Conteudo(string pasta) =>
        Directory.GetFiles(pasta, "*", SearchOption.AllDirectories)
            .Concat(Directory.GetDirectories(pasta, "*", SearchOption.AllDirectories).Select(d => d + "/"))
            .Select(c => c.Substring(pasta.Length + 1)).OrderBy(c => c, StringComparer.Ordinal).ToArray();

    /// <summary>
    /// Processa as mensagens da interface ate a condicao valer
    /// </summary>
    public static void Esperar(Func<bool> condicao, int segundos = 30)
    {
        var limite = DateTime.Now.AddSeconds(segundos);
        while (!condicao())
        {
            if (DateTime.Now > limite) throw new TimeoutException("Condicao nao atendida a tempo");
            // Lets posted async continuations and timer ticks run on this thread between checks.
            Application.DoEvents();
            Thread.Yield();
        }
    }

    public static string PastaTemporaria()
    {
        // A GUID per call gives a folder name unique to that call.
        var pasta = Path.Combine(Path.GetTempPath(), "dallerex-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(pasta);
        return pasta;
    }

    public static T Campo<T>(object objeto, string nome)
    {
        // Walks up the base types because GetField on a derived type does not return private
        // fields declared in a base class; throws MissingFieldException if no type has the field.
        for (var tipo = objeto.GetType(); tipo != null; tipo = tipo.BaseType)
        {
            var campo = tipo.GetField(nome, Membros);
            if (campo != null) return (T)campo.GetValue(objeto);
        }
        throw new MissingFieldException(nome);
    }

    /// <summary>
    /// A Type argument means a static method, called with a null target.
    /// </summary>
    public static object Chamar(object objeto, string nome, params object[] argumentos) =>
        (objeto as Type ?? objeto.GetType()).GetMethod(nome, Membros).Invoke(objeto is Type ? null : objeto, argumentos);

    public static void Clicar(object form, string botao) => Campo<Button>(form, botao).PerformClick();

    /// <summary>
    /// Cria arquivos (caminho relativo => conteudo) abaixo da pasta
    /// </summary>
    public static string Criar(string pasta, params string[] arquivos)
    {
        // Each entry is "relative path=content". An entry without '=' only creates folders:
        // "inicio/sub/" gives the directory "inicio/sub". "a/b.txt=x" creates "a" and writes "x"
        // into b.txt.
        Directory.CreateDirectory(pasta);
        foreach (var arquivo in arquivos)
        {
            var partes = arquivo.Split('=');
            var caminho = Path.Combine(pasta, partes[0]);
            Directory.CreateDirectory(Path.GetDirectoryName(caminho));
            if (partes.Length > 1) File.WriteAllText(caminho, partes[1]);
        }
        return pasta;
    }
}
