/*
 * Tests that drive the main window against the shared FTP server fixture and check its remote and
 * local file lists: listing, navigating into folders and back through "..", refreshing,
 * reconnecting and sorting by column. Each test writes files on disk, remote ones under the
 * server's folder and local ones under a temporary folder, then opens the form on the UI thread
 * and works its controls by name. Remote steps are awaited with Esperar because their lists fill
 * in later, while local steps are asserted straight away.
 */
using BinaryTreeCompare;

namespace DalleRex.Tests;

[Collection("FTP")]
public class PastasTests
{
    private readonly ServidorFtp ftp;

    public PastasTests(ServidorFtp ftp) => this.ftp = ftp;

    [Fact]
    public void PastaRemotaListadaNavegadaAtualizadaEReconectada()
    {
        var remoto = Apoio.Criar(Path.Combine(ftp.Pasta, "remota"), "b.txt=bbb", "sub/c.txt=c", "a.txt=a");
        // A fixed timestamp lets the date column be compared with the same DateTime formatted
        // through ToString in the current culture.
        File.SetLastWriteTime(Path.Combine(remoto, "b.txt"), new DateTime(2021, 3, 4, 5, 6, 7));
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "remota/", null);
            var lista = Apoio.Campo<ListView>(form, "RemoteListView");
            // Folders come before files and ".." is always first, so "sub" precedes "a.txt" even
            // though the files were created as b, sub/c, a.
            Assert.Equal(new[] { "..", "sub", "a.txt", "b.txt" }, Apoio.Nomes(form, "remoteItemList"));
            Assert.Equal(new[] { "b.txt", new DateTime(2021, 3, 4, 5, 6, 7).ToString(), "3 bytes", "" }, lista.Items[3].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            // The status counts the three entries below ".." but sums only file sizes: a.txt (1)
            // plus b.txt (3) gives 4 bytes, and folder "sub" adds nothing.
            Assert.Equal("Total: 3 itens, Tamanho: 4 bytes", Apoio.Campo<ToolStripStatusLabel>(form, "FTPToolStripStatusLabel").Text);

            Apoio.Selecionar(form, "RemoteListView", "sub");
            Apoio.Esperar(() => Apoio.Nomes(form, "remoteItemList").SequenceEqual(new[] { "..", "c.txt" }));
            Assert.Equal("Diretório: /remota/sub/", Apoio.Campo<Label>(form, "DirectoryFTPLabel").Text);
            Apoio.Selecionar(form, "RemoteListView", "..");
            Apoio.Esperar(() => Apoio.Nomes(form, "remoteItemList").Length == 4);

            File.WriteAllText(Path.Combine(remoto, "d.txt"), "d");
            Apoio.Clicar(form, "RefreshFTP");
            Apoio.Esperar(() => Apoio.Nomes(form, "remoteItemList").Contains("d.txt"));

            Apoio.Clicar(form, "DisconnectButton");
            Assert.Equal("Status: Desconectado!", Apoio.Campo<Label>(form, "StatusConnectionLabel").Text);
            Assert.Equal(0, lista.VirtualListSize);
            Apoio.Clicar(form, "ConnectButton");
            // After reconnecting the list holds five rows: "..", "sub", "a.txt", "b.txt" and the
            // "d.txt" added before the refresh.
            Apoio.Esperar(() => lista.VirtualListSize == 5 && Apoio.Campo<Button>(form, "DisconnectButton").Enabled);
        });
    }

    [Fact]
    public void PastaLocalEscolhidaListadaNavegadaEAtualizada()
    {
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "z.txt=zz", "dir/y.txt=y");
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "", local);
            Assert.Equal(new[] { "..", "dir", "z.txt" }, Apoio.Nomes(form, "localItemList"));
            Assert.Equal("2 bytes", Apoio.Campo<ListView>(form, "LocalListView").Items[2].SubItems[2].Text);
            // "dir" and "z.txt" make two items, and the size is only z.txt's two bytes.
            Assert.Equal("Total: 2 itens, Tamanho: 2 bytes", Apoio.Campo<ToolStripStatusLabel>(form, "LocalToolStripStatusLabel").Text);

            Apoio.Selecionar(form, "LocalListView", "dir");
            Assert.Equal(new[] { "..", "y.txt" }, Apoio.Nomes(form, "localItemList"));
            Apoio.Selecionar(form, "LocalListView", "..");
            Assert.Equal(new[] { "..", "dir", "z.txt" }, Apoio.Nomes(form, "localItemList"));

            File.WriteAllText(Path.Combine(local, "a.txt"), "a");
            Apoio.Clicar(form, "RefreshLocal");
            Assert.Equal(new[] { "..", "dir", "a.txt", "z.txt" }, Apoio.Nomes(form, "localItemList"));

            Apoio.EscolherPasta(form, Path.Combine(local, "removida"));
            // Choosing a folder that does not exist produces two messages, both starting with the
            // listing error text.
            Assert.Equal(2, Apoio.Mensagens.Count);
            Assert.All(Apoio.Mensagens, m => Assert.StartsWith("Erro ao listar diretórios", m));
        });
    }

    [Fact]
    public void OrdenaCadaListaPorColunaComPontoPontoPrimeiro()
    {
        var local = Apoio.Criar(Apoio.PastaTemporaria(), "a.txt=aaa", "b.txt=b", "c.txt=cc");
        Apoio.Criar(Path.Combine(ftp.Pasta, "ordena"), "x.txt=x", "y.txt=y", "pasta/");
        Apoio.NaUi(() =>
        {
            var form = Apoio.AbrirPrincipal(ftp, "ordena/", null);
            void Ordenar(string lista, int coluna) =>
                Apoio.Chamar(form, lista + "_ColumnClick", Apoio.Campo<ListView>(form, lista), new ColumnClickEventArgs(coluna));

            // Clicking column 0 before the folder is chosen means the later click on column 2 is a
            // new column, which sorts ascending.
            Ordenar("LocalListView", 0);
            Apoio.EscolherPasta(form, local);

            Ordenar("LocalListView", 2);
            // Column 2 holds the size, so the ascending order is b.txt (1), c.txt (2), a.txt (3);
            // clicking the same column again reverses it.
            Assert.Equal(new[] { "..", "b.txt", "c.txt", "a.txt" }, Apoio.Nomes(form, "localItemList"));
            Ordenar("LocalListView", 2);
            Assert.Equal(new[] { "..", "a.txt", "c.txt", "b.txt" }, Apoio.Nomes(form, "localItemList"));
            Ordenar("RemoteListView", 0);
            Assert.Equal(new[] { "..", "pasta", "x.txt", "y.txt" }, Apoio.Nomes(form, "remoteItemList"));
            Ordenar("RemoteListView", 0);
            // A second click on the name column sorts in descending order, so "pasta" moves below
            // the files while ".." stays on top.
            Assert.Equal(new[] { "..", "y.txt", "x.txt", "pasta" }, Apoio.Nomes(form, "remoteItemList"));
            Apoio.Clicar(form, "DisconnectButton");
            // Sorting the remote list after disconnecting must not fail, and the list stays empty.
            Ordenar("RemoteListView", 0);
            Assert.Empty(Apoio.Nomes(form, "remoteItemList"));
        });
    }
}
