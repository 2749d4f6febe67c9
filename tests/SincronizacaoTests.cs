/*
 * End-to-end tests of the sync window that uploads to or downloads from the FTP server whatever is
 * missing or, optionally, newer on the other side. Each test builds a local and a remote tree,
 * opens the main form on that remote folder, runs the comparison and then the sync, and finally
 * checks the resulting tree through Conteudo. Conteudo lists relative paths in sorted order, with
 * folders ending in "/". The window's ArquivosCount and SizeProcessado are asserted as the number
 * of files and bytes transferred, and the later tests cover cancelling, retrying failed items,
 * names that cannot be taken and a server that cannot be reached.
 */
using BinaryTreeCompare;

namespace DalleRex.Tests;

[Collection("FTP")]
public class SincronizacaoTests
{
    private readonly ServidorFtp ftp;

    public SincronizacaoTests(ServidorFtp ftp) => this.ftp = ftp;

    [Fact]
    public void EnviaParaANuvemOQueFaltaNoFtp()
    {
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "a.txt=aaa", "novo/b.txt=bb", "novo/vazio/", "novo/interno/c.txt=c");
        var remoto = Apoio.Criar(Path.Combine(ftp.Pasta, "envio"), "x.txt=xx");
        // Declared outside the lambda so the window can still be inspected after NaUi returns.
        TelaSincronizador tela = null;
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "envio/", local);
            Apoio.Comparar(form);
            tela = Apoio.Sincronizar(form, upload: true);
        });
        // Missing files and folders are created remotely, including the empty "novo/vazio/", and
        // the existing "x.txt" is kept.
        Assert.Equal(new[] { "a.txt", "novo/", "novo/b.txt", "novo/interno/", "novo/interno/c.txt", "novo/vazio/", "x.txt" }, Apoio.Conteudo(remoto));
        Assert.Equal("bb", File.ReadAllText(Path.Combine(remoto, "novo/b.txt")));
        // Three files go up (a.txt, novo/b.txt and novo/interno/c.txt), for 3 + 2 + 1 = 6 bytes.
        Assert.Equal(3, tela.ArquivosCount);
        Assert.Equal(6, tela.SizeProcessado);
    }

    [Fact]
    public void RecebeDaNuvemOQueFaltaNaPastaLocal()
    {
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "l.txt=l", "comum/");
        Apoio.Criar(Path.Combine(ftp.Pasta, "recebe"), "a.txt=aaa", "comum/novo/b.txt=bb", "comum/novo/vazio.txt=", "comum/novo/interno/c.txt=c", "comum/novo/nada/", "so/vazio.txt=", "vazia/");
        TelaSincronizador tela = null;
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "recebe/", local);
            Apoio.Comparar(form);
            tela = Apoio.Sincronizar(form, upload: false);
        });
        Assert.Equal(new[] { "a.txt", "comum/", "comum/novo/", "comum/novo/b.txt", "comum/novo/interno/", "comum/novo/interno/c.txt", "comum/novo/nada/",
            "comum/novo/vazio.txt", "l.txt", "so/", "so/vazio.txt", "vazia/" }, Apoio.Conteudo(local));
        Assert.Equal("c", File.ReadAllText(Path.Combine(local, "comum/novo/interno/c.txt")));
        // Five files arrive, and the two empty vazio.txt files count as files while adding zero
        // bytes: 3 + 2 + 0 + 1 + 0 = 6.
        Assert.Equal(5, tela.ArquivosCount);
        Assert.Equal(6, tela.SizeProcessado);
    }

    [Fact]
    public void OpcoesEnviamOsMaisNovosEGeramORelatorio()
    {
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "comum/m.txt=novo", "comum/igual.txt=i", "n.txt=n");
        var remoto = Apoio.Criar(Path.Combine(ftp.Pasta, "opcoes"), "comum/m.txt=velho", "comum/igual.txt=i");
        // Backdating the remote m.txt makes the local copy newer, so the newer-only option uploads
        // it.
        File.SetLastWriteTime(Path.Combine(remoto, "comum/m.txt"), new DateTime(2020, 1, 1));
        string[] relatorio = null;
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "opcoes/", local);
            // igual.txt is backdated locally after the form opens, so the newer-only option should
            // leave it out of the upload and the report.
            File.SetLastWriteTime(Path.Combine(local, "comum/igual.txt"), new DateTime(2020, 1, 1));
            Apoio.Comparar(form);
            Apoio.Sincronizar(form, upload: true, maisNovos: true, relatorio: true);
            // The report is read from the working directory and must hold a header plus one line
            // for each sent file: m.txt and n.txt.
            Apoio.Esperar(() => File.Exists("RelatorioSincronizador.txt") && File.ReadAllLines("RelatorioSincronizador.txt").Length == 3);
            relatorio = File.ReadAllLines("RelatorioSincronizador.txt");
        });
        Assert.Equal(new[] { "comum/", "comum/igual.txt", "comum/m.txt", "n.txt" }, Apoio.Conteudo(remoto));
        Assert.Equal("novo", File.ReadAllText(Path.Combine(remoto, "comum/m.txt")));
        Assert.Equal("i", File.ReadAllText(Path.Combine(remoto, "comum/igual.txt")));
        Assert.StartsWith("---Arquivos sincronizados---", relatorio[0]);
        Assert.All(relatorio.Skip(1), linha => Assert.StartsWith(local, linha));
        // Each report line starts with the local path, and the rest is turned into a forward-slash
        // relative path so it can be compared regardless of the separator used.
        Assert.Equal(new[] { "comum/m.txt", "n.txt" }, relatorio.Skip(1).Select(l => l.Substring(local.Length).Replace('\\', '/').Replace("//", "").TrimStart('/')).OrderBy(l => l));
        // Exactly one message box is shown during this run, and its text starts with "Deseja
        // comparar".
        Assert.StartsWith("Deseja comparar", Assert.Single(Apoio.Mensagens));
    }

    [Fact]
    public void RecebeOsMaisNovosSubstituindoOsLocais()
    {
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "comum/r.txt=velho");
        // The local copy is older than the remote one, so a newer-only download must overwrite it.
        File.SetLastWriteTime(Path.Combine(local, "comum/r.txt"), new DateTime(2020, 1, 1));
        Apoio.Criar(Path.Combine(ftp.Pasta, "novos"), "comum/r.txt=novo!");
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "novos/", local);
            Apoio.Comparar(form);
            Apoio.Sincronizar(form, upload: false, maisNovos: true);
        });
        Assert.Equal(new[] { "comum/", "comum/r.txt" }, Apoio.Conteudo(local));
        Assert.Equal("novo!", File.ReadAllText(Path.Combine(local, "comum/r.txt")));
    }

    [Fact]
    public void CancelarParaAsTransferenciasERemoveOsTemporarios()
    {
        var local = Apoio.PastaTemporaria();
        var remoto = Apoio.Criar(Path.Combine(ftp.Pasta, "cancela"));
        // Forty files of 1 << 20 = 1,048,576 bytes each keep the transfers running long enough for
        // the cancel to happen mid-sync.
        for (var i = 0; i < 40; i++) File.WriteAllBytes(Path.Combine(remoto, $"f{i}.bin"), new byte[1 << 20]);
        TelaSincronizador tela = null;
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "cancela/", local);
            Apoio.Comparar(form);
            Apoio.Clicar(form, "SincronizeLocalButton");
            tela = form.telaSincronizador;
            Apoio.Clicar(tela, "SincButton");
            Apoio.Esperar(() => tela.Manager != null);
            Apoio.Clicar(tela, "CancelButton");
            // Cancelling must let all ten worker tasks finish and must show the retry button.
            Apoio.Esperar(() => tela.Manager.ThreadTasks.Count == 10 && tela.Manager.ThreadTasks.All(t => t.IsCompleted) && tela.TentarNovamenteButton.Visible);
            Apoio.Esperar(() => Apoio.Campo<RichTextBox>(tela, "LogSyncTextBox").Text.Contains("Sincronização cancelada pelo usuario!"));
        });
        Assert.True(tela.Manager.Token.IsCancellationRequested);
        // No ".tsinc" files may be left behind, and fewer than forty downloaded files shows that
        // the cancel stopped the run early.
        Assert.Empty(Directory.GetFiles(local, "*.tsinc"));
        Assert.True(Directory.GetFiles(local).Length < 40);
    }

    [Fact]
    public void TentarNovamenteEnviaOsItensQueFalharam()
    {
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "a.txt=a", "b.txt=b");
        var remoto = Apoio.Criar(Path.Combine(ftp.Pasta, "tenta"));
        TelaSincronizador tela = null;
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "tenta/", local);
            Apoio.Comparar(form);
            // Deleting b.txt after the comparison makes its upload fail, which the log reports as
            // one unsynced item.
            File.Delete(Path.Combine(local, "b.txt"));
            tela = Apoio.Sincronizar(form, upload: true);
            Apoio.Esperar(() => Apoio.Campo<RichTextBox>(tela, "LogSyncTextBox").Text.Contains("Houveram 1 itens não sincronizados, tentar novamente?"));
            Assert.True(tela.TentarNovamenteButton.Visible);
            Assert.Equal(new[] { "a.txt" }, Apoio.Conteudo(remoto));

            File.WriteAllText(Path.Combine(local, "b.txt"), "b");
            // The stopwatch starts just before the retry, and the window's own timer must not
            // exceed it, showing that the timer restarts for the retry.
            var relogio = System.Diagnostics.Stopwatch.StartNew();
            Apoio.Clicar(tela, "TentarNovamenteButton");
            Apoio.Esperar(() => !tela.CancelButton.Enabled);
            Assert.True(tela.stopWatch.Elapsed <= relogio.Elapsed, "o tempo decorrido conta so a nova tentativa");
        });
        Assert.Equal(new[] { "a.txt", "b.txt" }, Apoio.Conteudo(remoto));
        Assert.False(tela.TentarNovamenteButton.Visible);
        // After the retry, the count covers only b.txt, the one file sent by that run.
        Assert.Equal(1, tela.ArquivosCount);
    }

    [Fact]
    public void ArquivoQueNaoFicaComONomeFinalNaoContaComoSincronizado()
    {
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "a.txt=a", "x.txt=x");
        // A remote folder named "x.txt" means the upload of x.txt cannot end up under its final
        // name, so only a.txt counts as synced.
        Apoio.Criar(Path.Combine(ftp.Pasta, "nome"), "x.txt/");
        Apoio.Criar(Path.Combine(ftp.Pasta, "nomes"), "vazio.txt=", "cheio.txt=c", "b.txt=b");
        // Local folders named like the remote files make vazio.txt and cheio.txt fail, which
        // leaves b.txt as the single synced file and two items to retry.
        var localRecebe = Apoio.Criar(Apoio.PastaTemporaria(), "vazio.txt/", "cheio.txt/");
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "nome/", local);
            Apoio.Comparar(form);
            var tela = Apoio.Sincronizar(form, upload: true);
            Apoio.Esperar(() => Apoio.Campo<RichTextBox>(tela, "LogSyncTextBox").Text.Contains("Houveram 1 itens não sincronizados, tentar novamente?"));
            Assert.Equal(1, tela.ArquivosCount);

            form = Apoio.AbrirPrincipal(ftp, "nomes/", localRecebe);
            Apoio.Comparar(form);
            tela = Apoio.Sincronizar(form, upload: false);
            Apoio.Esperar(() => Apoio.Campo<RichTextBox>(tela, "LogSyncTextBox").Text.Contains("Houveram 2 itens não sincronizados, tentar novamente?"));
            Assert.Equal(1, tela.ArquivosCount);
            Assert.True(tela.TentarNovamenteButton.Visible);
        });
    }

    [Fact]
    public void CancelarEnvioNaoDeixaConexoesAbertas()
    {
        var local = Apoio.PastaTemporaria();
        for (var i = 0; i < 40; i++) File.WriteAllBytes(Path.Combine(local, $"f{i}.bin"), new byte[1 << 20]);
        Apoio.Criar(Path.Combine(ftp.Pasta, "cancelaenvio"));
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "cancelaenvio/", local);
            Apoio.Comparar(form);
            Apoio.Clicar(form, "SincronizeFTPButton");
            var tela = form.telaSincronizador;
            Apoio.Clicar(tela, "SincButton");
            // Waiting until transfer items exist makes sure the cancel lands while uploads are
            // open.
            Apoio.Esperar(() => tela.Manager != null && tela.transferItemList.Count > 0);
            Apoio.Clicar(tela, "CancelButton");
            Apoio.Esperar(() => tela.Manager.ThreadTasks.Count == 10 && tela.Manager.ThreadTasks.All(t => t.IsCompleted));
            // The server fixture must report zero open connections once cancelled tasks finish,
            // with 5 passed to Esperar as the wait limit.
            Apoio.Esperar(() => ftp.ConexoesAbertas() == 0, 5);
        });
    }

    [Fact]
    public void ServidorForaDoArNaSincronizacaoDeixaTentarNovamente()
    {
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "a.txt=a", "novo/b.txt=b");
        var remoto = Apoio.Criar(Path.Combine(ftp.Pasta, "fora"));
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "fora/", local);
            Apoio.Comparar(form);
            // Port 1 makes every connection fail, so both files are reported unsynced; restoring
            // the real port lets the retry upload them along with folder "novo/".
            Program.SOSCloud.Port = 1;
            var tela = Apoio.Sincronizar(form, upload: true);
            Apoio.Esperar(() => Apoio.Campo<RichTextBox>(tela, "LogSyncTextBox").Text.Contains("Houveram 2 itens não sincronizados, tentar novamente?"));
            Program.SOSCloud.Port = ftp.Porta;
            Apoio.Clicar(tela, "TentarNovamenteButton");
            Apoio.Esperar(() => !tela.CancelButton.Enabled);
        });
        Assert.Equal(new[] { "a.txt", "novo/", "novo/b.txt" }, Apoio.Conteudo(remoto));
    }
}
