/*
 * Hands out the pending items of a compared directory tree, one at a time, to the transfer tasks,
 * and drives a sync run from start to end. RequestItem walks the tree under a one-slot semaphore
 * and marks each item it returns as Returned, so no item is handed out twice. StartManager creates
 * the cancellation source and one ThreadTransfer, starts ThreadNumber tasks on it, and waits for
 * all of them. Once they finish, ThreadsFinished counts items that were handed out but never
 * marked TransferProcessed. CancelThreads stops the run and, for downloads, deletes leftover
 * ".tsinc" files.
 */
using BinaryTreeCompare.Class;
using BinaryTreeCompare.Tree;

namespace BinaryTreeCompare.Threads;

public class GerenciadorThread
{
    /// <summary>
    /// One-slot semaphore that lets only one caller at a time scan the tree and set Returned flags,
    /// so two tasks cannot pick the same file.
    /// </summary>
    private SemaphoreSlim mutex = new(1, 1);
    public bool IsUpload;
    /// <summary>
    /// Filled by StartManager with one task per requested thread, and awaited as a group.
    /// </summary>
    public List<Task> ThreadTasks = new();
    public short ThreadNumber;
    public DirectoryTree Tree;

    private readonly object lockObject = new();
    private int CurrentIndexFile;
    private int CurrentIndexNode;

    public List<ThreadTransfer> ThreadList = new();
    public CancellationToken Token;
    public RemoteAccount RemoteAccount;
    public SincronizadorConfig SincConfig;
    public TelaSincronizador TelaSincronizador;

    /// <summary>
    /// Created fresh in StartManager, so CancelThreads only works after StartManager has begun.
    /// </summary>
    public CancellationTokenSource CancellationTokenSource;

    public GerenciadorThread(short ThreadNumber, DirectoryTree Tree, RemoteAccount RemoteAccount, bool IsUpload,
        TelaSincronizador TelaSincronizador, SincronizadorConfig sincConfig)
    {
        this.ThreadNumber = ThreadNumber;
        this.Tree = Tree;
        this.RemoteAccount = RemoteAccount;
        this.IsUpload = IsUpload;
        this.TelaSincronizador = TelaSincronizador;
        SincConfig = sincConfig;
    }

    /// <summary>
    /// Returns the next item to transfer, or null when none is left. The root's own files are tried
    /// first, then each root subdirectory, searched depth-first through RequestNode. The scan
    /// starts from index 0 on every call and relies on the Returned flags to skip items already
    /// given out.
    /// </summary>
    public async Task<Archive> RequestItem()
    {
        try
        {
            mutex.Wait();
            if (this.Tree.Root.Files.Count > 0)
                //pegar o primeiro arquivo que não foi processado
                for (int i = 0; i < this.Tree.Root.Files.Count; i++)
                {
                    // With SincronizarArquivosMaisNovos set, files missing on the other side and
                    // files whose other copy is older (any size variant) qualify. Otherwise only
                    // missing files qualify. For example, an ExisteNaOutraListaEMaisAntigo file is
                    // sent only in the first mode.
                    if (this.SincConfig.SincronizarArquivosMaisNovos)
                    {
                        if ((this.Tree.Root.Files[i].TypeCompare != ItemBase.Type.NaoExisteNaOutraLista &&
                             this.Tree.Root.Files[i].TypeCompare !=
                             ItemBase.Type.ExisteNaOutraListaEMaisAntigo &&
                             this.Tree.Root.Files[i].TypeCompare !=
                             ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMaior
                             && this.Tree.Root.Files[i].TypeCompare !=
                             ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMenor) ||
                            this.Tree.Root.Files[i].Returned ||
                            this.Tree.Root.Files[i].TransferProcessed) continue;
                        this.Tree.Root.Files[i].Returned = true;
                        // Stamps the file with its containing directory's path, so the consumer
                        // knows where it lives.
                        this.Tree.Root.Files[i].Path = this.Tree.Root.Path;
                        return this.Tree.Root.Files[i];
                    }

                    // Reached only when SincronizarArquivosMaisNovos is off, because the block
                    // above always either continues or returns.
                    if (this.Tree.Root.Files[i].TransferProcessed ||
                        this.Tree.Root.Files[i].Returned ||
                        this.Tree.Root.Files[i].TypeCompare !=
                        ItemBase.Type.NaoExisteNaOutraLista) continue;
                    this.Tree.Root.Files[i].Returned = true;
                    this.Tree.Root.Files[i].Path = this.Tree.Root.Path;
                    return this.Tree.Root.Files[i];
                }

            if (this.Tree.Root.SubDirectories.Count > 0)
                for (int i = 0; i < this.Tree.Root.SubDirectories.Count; i++)
                {
                    // A missing directory is handed out as a synthetic Archive before any of its
                    // contents. On a later call its Returned flag is set, so the loop falls
                    // through to RequestNode and descends into it.
                    if (!this.Tree.Root.SubDirectories[i].Returned &&
                        this.Tree.Root.SubDirectories[i].TypeCompare == ItemBase.Type.NaoExisteNaOutraLista)
                    {
                        Archive a = new Archive();
                        a.Name = this.Tree.Root.SubDirectories[i].Name;
                        a.TransferProcessed = false;
                        a.Path = this.Tree.Root.SubDirectories[i].Path;
                        // TypeImage 0 is how a directory entry is marked on the synthetic Archive.
                        a.TypeImage = 0; //DIRETORIO
                        a.TypeCompare = this.Tree.Root.SubDirectories[i].TypeCompare;
                        a.CounterPath = this.Tree.Root.SubDirectories[i].CounterPath;
                        this.Tree.Root.SubDirectories[i].Returned = true;
                        return a;
                    }

                    Archive file = RequestNode(this.Tree.Root.SubDirectories[i]);
                    if (file != null) return file;
                }

            // Null means every qualifying file and directory in the tree has already been
            // returned.
            return null;
        }
        catch (Exception ex)
        {
            // Errors are logged and reported as null, which looks the same to the caller as
            // "nothing left".
            await Logger.Log(ex.Message + " " + ex.InnerException?.Message);
            return null;
        }
        finally
        {
            // Released in finally, so an exception inside the scan cannot leave the semaphore
            // held.
            mutex.Release();
        }
    }

    /// <summary>
    /// Recursive depth-first search of one node, using the same rules as RequestItem: files first,
    /// then subdirectories. It takes no lock itself and relies on being called from inside
    /// RequestItem's semaphore.
    /// </summary>
    public Archive RequestNode(DirectoryNode node)
    {
        if (node.Files.Count > 0)
            for (int z = 0; z < node.Files.Count; z++)

                if (this.SincConfig.SincronizarArquivosMaisNovos)
                {
                    if ((node.Files[z].TypeCompare == ItemBase.Type.NaoExisteNaOutraLista ||
                         node.Files[z].TypeCompare == ItemBase.Type.ExisteNaOutraListaEMaisAntigo ||
                         node.Files[z].TypeCompare ==
                         ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMaior
                         || node.Files[z].TypeCompare ==
                         ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMenor)
                        && !node.Files[z].Returned && !node.Files[z].TransferProcessed)

                    {
                        node.Files[z].Returned = true;
                        node.Files[z].Path = node.Path;
                        return node.Files[z];
                    }
                }
                else if (node.Files[z].TypeCompare == ItemBase.Type.NaoExisteNaOutraLista &&
                         !node.Files[z].Returned && !node.Files[z].TransferProcessed)

                {
                    node.Files[z].Returned = true;
                    node.Files[z].Path = node.Path;
                    return node.Files[z];
                }

        // Each subdirectory is either returned as a directory item or searched recursively. The
        // first non-null result ends the whole search.
        if (node.SubDirectories.Count > 0)
            for (int y = 0; y < node.SubDirectories.Count; y++)
            {
                if (!node.SubDirectories[y].Returned &&
                    node.SubDirectories[y].TypeCompare == ItemBase.Type.NaoExisteNaOutraLista)
                {
                    Archive a = new Archive();
                    a.Name = node.SubDirectories[y].Name;
                    a.TransferProcessed = false;
                    a.Path = node.SubDirectories[y].Path;
                    a.TypeImage = 0; //DIRETORIO
                    a.TypeCompare = node.SubDirectories[y].TypeCompare;
                    a.CounterPath = node.SubDirectories[y].CounterPath;
                    node.SubDirectories[y].Returned = true;
                    return a;
                }

                Archive file = RequestNode(node.SubDirectories[y]);
                if (file != null) return file;
            }

        return null;
    }

    /// <summary>
    /// Cancels the token shared with the transfer tasks and disables the cancel button and the
    /// transfer list in the screen.
    /// </summary>
    public async void CancelThreads()
    {
        await TelaSincronizador.AddLog($"Iniciando cancelamento da sincronização...");
        CancellationTokenSource.Cancel();
        TelaSincronizador.stopWatch.Stop();
        TelaSincronizador.CancelButton.Enabled = false;
        TelaSincronizador.TransferListView.Enabled = false;
        TelaSincronizador.cancelListView = true;
        // For downloads, the search for ".tsinc" files starts at the CounterPath of the root's
        // first file. If the root has no files, it starts at the first subdirectory's CounterPath.
        if (!IsUpload)
        {
            string key;

            if (Tree.Root.Files.Count > 0)
                key = Tree.Root.Files[0].CounterPath;
            else

                key = Tree.Root.SubDirectories[0].CounterPath;

            ProcuraTempLocal(key);
        }
        await TelaSincronizador.AddLog($"Sincronização cancelada pelo usuario!");
    }

    /// <summary>
    /// Recursively deletes every ".tsinc" file under the given path.
    /// </summary>
    private void ProcuraTempLocal(string path)
    {
        //se não conseguir acessar o diretorio em areas administrativas, ignorar
        string[] dirArray;
        try
        {
            // An unreadable directory is logged and skipped. Its subtree is not searched, but the
            // rest of the walk goes on.
            dirArray = Directory.GetDirectories(path);
        }
        catch (Exception ex)
        {
            Logger.Log(ex.Message);
            return;
        }


        string[] fileArray;
        try
        {
            fileArray = Directory.GetFiles(path);
        }
        catch (Exception ex)
        {
            Logger.Log(ex.Message);
            return;
        }


        foreach (var item in fileArray)
        {
            // A file that cannot be deleted is logged, and the loop moves on to the next file.
            if (item.EndsWith(".tsinc"))
            {
                try
                {
                    File.Delete(item);
                }
                catch (Exception ex)
                {
                    Logger.Log("Não foi possivel remover o arquivo temporario: " + ex.Message + " " +
                               ex.InnerException?.Message);
                }
            }
        }

        foreach (var item in dirArray)
        {
            ProcuraTempLocal(item);
        }
    }


    /// <summary>
    /// Runs a whole sync pass. It logs the thread count, creates the cancellation source, starts
    /// the tasks, and reports once they finish.
    /// </summary>
    public async Task StartManager()
    {
        await Logger.Log(
            $"O gerenciador de threads iniciou... quantidade de threads que serão iniciadas: {ThreadNumber}");

        CancellationTokenSource = new CancellationTokenSource();
        Token = CancellationTokenSource.Token;


        // A single ThreadTransfer instance is shared by every task started below. Each task runs
        // its upload or download method on it.
        ThreadTransfer ObjectThread = new ThreadTransfer(RemoteAccount, this, this.TelaSincronizador, Token);
        ThreadList.Add(ObjectThread);

        // IsUpload picks the upload or the download loop. ThreadNumber 0 starts no tasks, and the
        // method goes straight to ThreadsFinished.
        if (IsUpload)
            for (int i = 0; i < ThreadNumber; i++)
            {
                Task task = Task.Run(() => { return ObjectThread.StartFTPThreadUpAsync(); });

                ThreadTasks.Add(task);
            }
        else if (!IsUpload)
            for (int i = 0; i < ThreadNumber; i++)
            {
                Task task = Task.Run(() => { return ObjectThread.StartFTPThreadDownAsync(); });

                ThreadTasks.Add(task);
            }

        // ThreadsFinished runs only after every task has completed.
        await Task.WhenAll(ThreadTasks);
        ThreadsFinished();
    }

    /// <summary>
    /// Updates the screen at the end of a run. If any files were left unprocessed, it offers a
    /// retry button, and it produces a report when GerarRelatorio is set.
    /// </summary>
    private void ThreadsFinished()
    {
        TelaSincronizador.AddLog($"Sincronização finalizada");
        TelaSincronizador.TransferListView.Enabled = false;
        TelaSincronizador.cancelListView = true;
        TelaSincronizador.stopWatch.Stop();
        TelaSincronizador.CancelButton.Enabled = false;
        // Only files count here; the synthetic directory items are not included.
        long quantidadeArquivosNaoProcessados = VerificaArquivosNaoProcessados(this.Tree.Root);

        if (quantidadeArquivosNaoProcessados > 0)
        {
            TelaSincronizador.AddLog($"Houveram {quantidadeArquivosNaoProcessados} itens não sincronizados, tentar novamente?");
            TelaSincronizador.TentarNovamenteButton.Enabled = true;
            TelaSincronizador.TentarNovamenteButton.Visible = true;
        }

        if (SincConfig.GerarRelatorio)
        {
            GerarRelatorio.Gerar(Tree);
            TelaSincronizador.AddLog("Relatório dos arquivos sincronizados foi gerado!");
            Logger.Log("Gerado relatório dos arquivos sincronizados");
        }
    }

    private long VerificaArquivosNaoProcessados(DirectoryNode node)
    {
        long totalNotProcessed = 0;
        CalculateNotProcessed(node, ref totalNotProcessed);
        return totalNotProcessed;
    }

    /// <summary>
    /// Counts files that qualify under the current mode, were Returned, and are still not
    /// TransferProcessed, across the whole subtree. For example, 3 qualifying files handed out with
    /// 2 finished gives 1.
    /// </summary>
    private void CalculateNotProcessed(DirectoryNode node, ref long totalNotProcessed)
    {
        foreach (var file in node.Files)
        {
            // Uses the same qualifying statuses as RequestItem, so the count matches what could
            // have been handed out.
            if (SincConfig.SincronizarArquivosMaisNovos)
            {
                if ((file.TypeCompare == ItemBase.Type.NaoExisteNaOutraLista ||
                     file.TypeCompare == ItemBase.Type.ExisteNaOutraListaEMaisAntigo ||
                     file.TypeCompare == ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMenor ||
                     file.TypeCompare == ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMaior) && file.Returned &&
                    !file.TransferProcessed)
                {
                    totalNotProcessed++;
                }
            }
            else
            {
                if (file.TypeCompare == ItemBase.Type.NaoExisteNaOutraLista &&
                    file.Returned &&
                    !file.TransferProcessed)
                {
                    totalNotProcessed++;
                }
            }
        }

        // Recurses into every subdirectory, adding to the same running total through the ref
        // parameter.
        foreach (var subDirectory in node.SubDirectories)
        {
            CalculateNotProcessed(subDirectory, ref totalNotProcessed);
        }
    }
}
