/*
 * Checks comparison of a local folder with a folder on the FTP server. Each file and folder gets a
 * state from existence, date and size against its counterpart. Only items that should be
 * synchronized are handed out, with or without the option to send newer files. Cancelling or a
 * lack of cloud space leaves the main screen in the expected state. Every test builds both trees
 * on disk, then drives the real screens through Apoio inside NaUi, and asserts on the values it
 * copied out.
 */
using BinaryTreeCompare;
using BinaryTreeCompare.Class;
using BinaryTreeCompare.Threads;
using BinaryTreeCompare.Tree;
using static BinaryTreeCompare.Class.ItemBase.Type;

namespace DalleRex.Tests;

[Collection("FTP")]
public class CompararTests
{
    private readonly ServidorFtp ftp;

    public CompararTests(ServidorFtp ftp) => this.ftp = ftp;

    /// <summary>
    /// Two fixed dates one year apart, used as older and newer modification times.
    /// </summary>
    private static readonly DateTime Antes = new(2020, 1, 1), Depois = new(2021, 1, 1);

    /// <summary>
    /// Cria o arquivo com o conteudo e a data de modificacao dados
    /// </summary>
    private static void Arquivo(string pasta, string nome, string conteudo, DateTime data)
    {
        // Content is written first because writing resets the modification time; the date is set
        // afterwards.
        Apoio.Criar(pasta, nome + "=" + conteudo);
        File.SetLastWriteTime(Path.Combine(pasta, nome), data);
    }

    /// <summary>
    /// Estado de comparacao de cada arquivo e pasta abaixo do no, pelo caminho relativo (pastas terminadas em /)
    /// </summary>
    private static IEnumerable<(string, ItemBase.Type)> Estados(DirectoryNode no, string prefixo = "") =>
        no.Files.Select(f => (prefixo + f.Name, f.TypeCompare))
            .Concat(no.SubDirectories.SelectMany(d => Estados(d, prefixo + d.Name + "/").Prepend((prefixo + d.Name + "/", d.TypeCompare))));

    /// <summary>
    /// Nomes que o gerenciador de threads entrega, em ordem, ate nao haver mais itens
    /// </summary>
    private static List<string> Entregues(DirectoryTree arvore, bool maisNovos)
    {
        // Only the SincronizarArquivosMaisNovos flag varies between runs.
        var gerenciador = new GerenciadorThread(10, arvore, Program.SOSCloud, true, null, new SincronizadorConfig { SincronizarArquivosMaisNovos = maisNovos });
        var nomes = new List<string>();
        // Pulls items until RequestItem returns null; items with TypeImage 0 get a trailing slash,
        // matching the folder names in the expected lists.
        for (var item = gerenciador.RequestItem().Result; item != null; item = gerenciador.RequestItem().Result)
            nomes.Add(item.TypeImage == 0 ? item.Name + "/" : item.Name);
        return nomes;
    }

    [Fact]
    public void CompararDaOEstadoDeCadaParEEntregaOsItensASincronizar()
    {
        var local = Apoio.PastaTemporaria();
        var remoto = Path.Combine(ftp.Pasta, "compara");
        // First letter n/a: local file newer/older. Second letter m/n/i: local larger/smaller/same
        // size. For "nm" the local copy is "xx" dated Depois and the remote is "x" dated Antes;
        // for "ni" both are "x".
        foreach (var (nome, localMaior, localNovo) in new[] { ("nm", true, true), ("nn", false, true), ("ni", (bool?)null, true), ("am", true, false), ("an", false, false), ("ai", null, false) })
        {
            Arquivo(local, "comum/" + nome, localMaior == true ? "xx" : "x", localNovo ? Depois : Antes);
            Arquivo(remoto, "comum/" + nome, localMaior == false ? "xx" : "x", localNovo ? Antes : Depois);
        }
        Apoio.Criar(local, "so-local.txt=l", "pasta-local/sub/f.txt=f");
        Apoio.Criar(remoto, "so-remoto.txt=r", "pasta-remota/sub/g.txt=g");
        Arquivo(local, "comum/igual", "x", Antes);
        Arquivo(remoto, "comum/igual", "x", Antes);
        // Folder dates are set after their files are created, because creating files changes a
        // folder's modification time.
        foreach (var pasta in new[] { Path.Combine(local, "comum"), Path.Combine(remoto, "comum") }) Directory.SetLastWriteTime(pasta, Antes);
        // The remote root gets a date of its own, checked through dataRaiz to show the root date
        // comes from the server.
        Directory.SetLastWriteTime(remoto, Depois);
        var dataRaiz = DateTime.MinValue;
        Dictionary<string, ItemBase.Type> locais = null, remotos = null;
        DirectoryTree arvoreLocal = null;
        string[] resultados = null;
        List<string> semOpcao = null, comOpcao = null;
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "compara/", local);
            Apoio.Comparar(form);
            locais = Estados(form.localTree.Root).ToDictionary(p => p.Item1, p => p.Item2);
            remotos = Estados(form.remoteTree.Root).ToDictionary(p => p.Item1, p => p.Item2);
            arvoreLocal = form.localTree;
            dataRaiz = form.remoteTree.Root.DateModified;
            Assert.True(Apoio.Campo<Button>(form, "SincronizeFTPButton").Enabled);
            Assert.True(Apoio.Campo<Button>(form, "SincronizeLocalButton").Enabled);
            var lista = Apoio.Campo<ListView>(form, "LocalListView");
            // Starts at row 1, skipping the first row; column 3 holds the comparison text.
            resultados = Enumerable.Range(1, lista.VirtualListSize - 1).Select(i => lista.Items[i].SubItems[3].Text).ToArray();
            semOpcao = Entregues(form.localTree, false);
            // Compares again so the second delivery does not start from the tree the first run
            // walked.
            Apoio.Comparar(form);
            comOpcao = Entregues(form.localTree, true);
        });
        Assert.Equal(Depois, dataRaiz);
        Assert.All(new[] { locais["comum/"], remotos["comum/"], locais["comum/igual"], remotos["comum/igual"] }, t => Assert.NotEqual(NaoExisteNaOutraLista, t));
        // A state names how the counterpart compares: the local "nm" is newer and larger, so it is
        // marked as having an older, smaller counterpart, and the remote file is marked the other
        // way round.
        Assert.Equal(ExisteNaOutraListaEMaisAntigoEMenor, locais["comum/nm"]);
        Assert.Equal(ExisteNaOutraListaEMaisRecenteEMaior, remotos["comum/nm"]);
        Assert.Equal(ExisteNaOutraListaEMaisAntigoEMaior, locais["comum/nn"]);
        Assert.Equal(ExisteNaOutraListaEMaisRecenteEMenor, remotos["comum/nn"]);
        Assert.Equal(ExisteNaOutraListaEMaisAntigo, locais["comum/ni"]);
        Assert.Equal(ExisteNaOutraListaEMaisRecente, remotos["comum/ni"]);
        Assert.Equal(ExisteNaOutraListaEMaisRecenteEMenor, locais["comum/am"]);
        Assert.Equal(ExisteNaOutraListaEMaisAntigoEMaior, remotos["comum/am"]);
        Assert.Equal(ExisteNaOutraListaEMaisRecenteEMaior, locais["comum/an"]);
        Assert.Equal(ExisteNaOutraListaEMaisAntigoEMenor, remotos["comum/an"]);
        Assert.Equal(ExisteNaOutraListaEMaisRecente, locais["comum/ai"]);
        Assert.Equal(ExisteNaOutraListaEMaisAntigo, remotos["comum/ai"]);
        Assert.All(new[] { "so-local.txt", "pasta-local/", "pasta-local/sub/", "pasta-local/sub/f.txt" }, n => Assert.Equal(NaoExisteNaOutraLista, locais[n]));
        Assert.All(new[] { "so-remoto.txt", "pasta-remota/", "pasta-remota/sub/", "pasta-remota/sub/g.txt" }, n => Assert.Equal(NaoExisteNaOutraLista, remotos[n]));
        // A local-only folder's CounterPath gives the remote path it would be created at, below
        // the initial folder "compara/".
        Assert.Equal("compara/pasta-local/sub", arvoreLocal.Root.SubDirectories.Single(d => d.Name == "pasta-local").SubDirectories[0].CounterPath.TrimStart('/'));
        Assert.Contains(NaoExisteNaOutraLista.GetString(), resultados);
        // Without the option, only items missing on the server are delivered, each folder before
        // its contents.
        Assert.Equal(new[] { "so-local.txt", "pasta-local/", "sub/", "f.txt" }, semOpcao);
        // With the option, the local files that are newer (ni, nm, nn) are added; delivery order
        // isn't fixed here, so the names are sorted before comparing.
        Assert.Equal(new[] { "f.txt", "ni", "nm", "nn", "pasta-local/", "so-local.txt", "sub/" }, comOpcao.OrderBy(n => n, StringComparer.Ordinal));
    }

    [Fact]
    public void CompararCanceladoOuSemEspacoNaNuvem()
    {
        // The 10-byte file against 5 bytes of free space makes the local side too large to upload.
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "grande.txt=0123456789");
        Apoio.Criar(Path.Combine(ftp.Pasta, "espaco"), "r.txt=r");
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "espaco/", local, espacoLivre: 5);
            Apoio.Clicar(form, "CompararButton");
            // Cancels through the load screen right after the comparison starts.
            Apoio.Clicar(Application.OpenForms.OfType<TelaLoadCompare>().Single(), "CancelarButton");
            // The main screen is disabled during the comparison, and becoming enabled marks its
            // end.
            Apoio.Esperar(() => form.Enabled);
            Assert.Null(form.remoteTree);
            Assert.False(Apoio.Campo<bool>(form, "compareValidate"));
            Assert.Empty(Application.OpenForms.OfType<TelaLoadCompare>());

            Apoio.Comparar(form);
            Assert.True(Apoio.Campo<bool>(form, "compareValidate"));
            // Upload is refused when the local data exceeds the free space, while download stays
            // allowed.
            Assert.False(Apoio.Campo<Button>(form, "SincronizeFTPButton").Enabled);
            Assert.True(Apoio.Campo<Button>(form, "SincronizeLocalButton").Enabled);
        });
    }
}
