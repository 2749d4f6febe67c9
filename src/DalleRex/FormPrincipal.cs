/*
 * Shows a local folder and a remote FTP folder side by side, compares the two trees and opens
 * synchronization windows. Both panes are virtual ListViews: LocalDirLoad and RemoteDirLoad fill
 * localItemList and remoteItemList, and the RetrieveVirtualItem handlers build rows from those
 * lists on demand, so sorting or reloading only replaces a list and invalidates the view. A
 * compare builds a DirectoryTree for each side and CompareTrees marks their nodes with a
 * TypeCompare and a CounterPath. compareValidate then tells the row handlers to look those marks
 * up through FindCompare. Refresh, disconnect and closing a sync window reset compareValidate, so
 * the compare column and the sync buttons only reflect a compare made since then.
 */
using BinaryTreeCompare.Class;
using BinaryTreeCompare.Tree;
using FluentFTP;
using FluentFTP.Helpers;

namespace BinaryTreeCompare
{
    public partial class FormPrincipal : Form
    {
        /// <summary>
        /// Current local folder. Every assignment leaves a trailing backslash, so names can be
        /// appended directly and RemoveAteABarraInversa can strip the last segment.
        /// </summary>
        private string localDir;
        /// <summary>
        /// Last path that LocalDirLoad listed without an exception. It is used to restore localDir
        /// after an access-denied error.
        /// </summary>
        private string localDirListado;
        /// <summary>
        /// Drive root of the chosen folder plus one extra backslash: for D:\work\ the root D:\ gets
        /// a second backslash appended. LocalDirLoad falls back to it, and the ".." handler will
        /// not go above it.
        /// </summary>
        private string localFullPathInicial;
        /// <summary>
        /// Remote folder passed to GetListing. It starts as the account's InitialFolder and grows
        /// by "name/" for each folder opened. It is null after a disconnect, which sends
        /// RemoteConnect back to InitialFolder.
        /// </summary>
        private string remoteFullPath;
        /// <summary>
        /// Trees built by the last compare. Their nodes carry the TypeCompare marks that
        /// FindCompare reads, and they are handed to TelaSincronizador.
        /// </summary>
        public DirectoryTree localTree;
        public DirectoryTree remoteTree;
        /// <summary>
        /// Account used for connecting and for free-space checks. It is taken from Program.SOSCloud
        /// on the first connect and kept afterwards.
        /// </summary>
        private RemoteAccount remoteAccount;
        /// <summary>
        /// Indices selected in each pane, refilled on every selection change; only the first one is
        /// used.
        /// </summary>
        private List<int> selectedIndicesLocal = new List<int>();
        private List<int> selectedIndicesRemote = new List<int>();
        /// <summary>
        /// A new client is created by every RemoteDirLoad and disconnected once the listing ends.
        /// </summary>
        private AsyncFtpClient ftpClientAsync;
        /// <summary>
        /// Column last sorted, and its direction, for each pane. -1 means no column yet, so the
        /// first click on any column sorts ascending.
        /// </summary>
        private int lastSortedColumnRemote = -1;
        private bool sortAscendingRemote = true;
        private int lastSortedColumnLocal = -1;
        private bool sortAscendingLocal = true;
        /// <summary>
        /// Rows backing the virtual ListViews. Index 0 is the ".." entry whenever the list is
        /// non-empty, and every sort keeps it there.
        /// </summary>
        private List<Archive> remoteItemList;
        private List<Archive> localItemList;
        /// <summary>
        /// True once a compare has finished. Until then the compare column stays blank and both
        /// sync buttons stay off.
        /// </summary>
        private bool compareValidate = false;
        /// <summary>
        /// Total size of the local tree from the last compare, checked against the account's free
        /// space before upload is enabled.
        /// </summary>
        private long localTreeSize;
        public TelaSincronizador? telaSincronizador;
        /// <summary>
        /// Exists only while LoadCompare runs; a cancel request from the loading window cancels it.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// Sets size limits, hooks the virtual-item handlers that feed both panes and starts the
        /// remote connection at once. RemoteConnect is async void, so the constructor returns
        /// before the listing arrives.
        /// </summary>
        public FormPrincipal()
        {
            InitializeComponent();
            MinimumSize = new Size(785, 550);
            splitContainer1.Panel1MinSize = 250;
            splitContainer1.Panel2MinSize = 250;
            RemoteListView.RetrieveVirtualItem += FTPListView_RetrieveVirtualItem;
            LocalListView.RetrieveVirtualItem += LocalListView_RetrieveVirtualItem;
            RemoteConnect();
        }

        /// <summary>
        /// Builds the row for remoteItemList[e.ItemIndex] on demand, with name, date, size and
        /// compare columns. TypeImage 0 is a folder with no size, 1 is a file, and 2 is the ".."
        /// entry with blank columns. Indices outside the list yield a null item.
        /// </summary>
        private void FTPListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {

            if (e.ItemIndex >= 0 && e.ItemIndex < remoteItemList.Count)
            {
                var currentItem = remoteItemList[e.ItemIndex];
                ListViewItem listItem = new ListViewItem(currentItem.Name);

                if (currentItem.TypeImage == 0)
                {
                    listItem.ImageIndex = 0;
                    listItem.SubItems.Add(currentItem.DateModified.ToString());
                    listItem.SubItems.Add(string.Empty);
                    // The compare column is looked up in remoteTree by name and current remote
                    // path only after a compare. remoteTree is not built before then, so
                    // compareValidate guards the lookup.
                    if (compareValidate)
                        listItem.SubItems.Add(FindCompare(currentItem.Name, remoteFullPath, remoteTree.Root, false));
                    else
                        listItem.SubItems.Add(string.Empty);
                }
                else if (currentItem.TypeImage == 1)
                {
                    listItem.ImageIndex = 1;
                    listItem.SubItems.Add(currentItem.DateModified.ToString());
                    listItem.SubItems.Add(FileSizes.FileSizeToString(currentItem.Size));
                    if (compareValidate)
                        listItem.SubItems.Add(FindCompare(currentItem.Name, remoteFullPath, remoteTree.Root, true));
                    else
                        listItem.SubItems.Add("");
                }
                else if (currentItem.TypeImage == 2)
                {
                    listItem.ImageIndex = 2;
                    listItem.SubItems.Add(string.Empty);
                    listItem.SubItems.Add(string.Empty);
                    listItem.SubItems.Add(string.Empty);
                }

                e.Item = listItem;
            }
            else
                e.Item = null;
        }
        /// <summary>
        /// Searches a compared tree for an item with the given name in the given folder and returns
        /// the display string of its TypeCompare, or the string for NaoComparado when nothing
        /// matches. Files match by name and by folder path with every '/' and '\' removed: "a/b/"
        /// is trimmed to "a/b" and stripped to "ab", which equals a node path "a\b\" stripped the
        /// same way. The walk goes depth first and returns the first result other than
        /// NaoComparado.
        /// </summary>
        private string FindCompare(string value, string path, DirectoryNode node, bool isFile)
        {
            // A trailing '/' is dropped unless the path is just "/", and a trailing '\' is dropped
            // next, so neither separator ends the path before comparison.
            if (path.EndsWith("/") && path.Length > 1)
                path = path.Remove(path.Length - 1);

            if (path.EndsWith("\\"))
                path = path.Remove(path.Length - 1);

            if (isFile)
            {
                string nodePath = node.Path;
                if (nodePath.EndsWith("\\"))
                    nodePath = nodePath.Remove(nodePath.Length - 1);

                foreach (Archive file in node.Files)
                {
                    if (value == file.Name)
                    {
                        string nodePathStripped = nodePath.Replace("/", "").Replace("\\", "");
                        string pathStripped = path.Replace("/", "").Replace("\\", "");

                        if (nodePathStripped == pathStripped)
                            return file.TypeCompare.GetString();
                    }
                }

                foreach (DirectoryNode subNode in node.SubDirectories)
                {
                    // A match in a subtree whose status is NaoComparado looks the same as no
                    // match, so the search goes on with the next subtree.
                    var ret = FindCompare(value, path, subNode, true);
                    if (ret != ItemBase.Type.NaoComparado.GetString())
                        return ret;
                }
            }
            else
            {
                foreach (DirectoryNode subNode in node.SubDirectories)
                {
                    // Folders match by name and by their node path containing the current path,
                    // not by equality of the two paths.
                    if (value == subNode.Name && subNode.Path.Contains(path))
                    {
                        return subNode.TypeCompare.GetString();
                    }
                }

                foreach (DirectoryNode subNode in node.SubDirectories)
                {
                    var ret = FindCompare(value, path, subNode, false);
                    if (ret != ItemBase.Type.NaoComparado.GetString())
                        return ret;
                }
            }

            return ItemBase.Type.NaoComparado.GetString();
        }
        /// <summary>
        /// Same row layout as the remote handler, except that compare lookups go through localTree
        /// with localDir as the folder path.
        /// </summary>
        private void LocalListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {

            if (e.ItemIndex >= 0 && e.ItemIndex < localItemList.Count)
            {
                var currentItem = localItemList[e.ItemIndex];
                ListViewItem listItem = new ListViewItem(currentItem.Name);

                if (currentItem.TypeImage == 0)
                {
                    listItem.ImageIndex = 0;
                    listItem.SubItems.Add(currentItem.DateModified.ToString());
                    listItem.SubItems.Add(string.Empty);
                    if(compareValidate)
                        listItem.SubItems.Add(FindCompare(currentItem.Name, localDir, localTree.Root, false));
                    else
                        listItem.SubItems.Add(string.Empty);
                }
                else if (currentItem.TypeImage == 1)
                {
                    listItem.ImageIndex = 1;
                    listItem.SubItems.Add(currentItem.DateModified.ToString());
                    listItem.SubItems.Add(FileSizes.FileSizeToString(currentItem.Size));
                    if (compareValidate)
                        listItem.SubItems.Add(FindCompare(currentItem.Name, localDir, localTree.Root, true));
                    else
                        listItem.SubItems.Add(string.Empty);
                }
                else if (currentItem.TypeImage == 2)
                {
                    listItem.ImageIndex = 2;
                    listItem.SubItems.Add(string.Empty);
                    listItem.SubItems.Add(string.Empty);
                    listItem.SubItems.Add(string.Empty);
                }

                e.Item = listItem;
            }
            else
                e.Item = null;
        }

        private void BinaryTreeCompare_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Asks for a local folder, stores it with a trailing backslash, records its drive root as
        /// the upper limit for ".." and lists it. Cancelling the dialog only shows a message and
        /// keeps the current listing.
        /// </summary>
        private void InserirDiretorioButton_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "Selecione uma pasta";
            folderBrowserDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
            folderBrowserDialog1.ShowNewFolderButton = false;

            DialogResult result = folderBrowserDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                localDir = folderBrowserDialog1.SelectedPath + "\\";
                localFullPathInicial = Path.GetPathRoot(localDir) + "\\";
                LocalDirLoad(localDir);

            }
            else
        {
                MessageBox.Show("Selecione uma pasta");
            }
        }

        /// <summary>
        /// Lists one local folder into localItemList: the ".." entry first, then subfolders, then
        /// files, each marked NaoExisteNaOutraLista until a compare. The item counter leaves out
        /// the ".." entry, and only file lengths count toward the total size. Entries after index 0
        /// are then sorted folders first (TypeImage 0 before 1), then by name.
        /// </summary>
        private void LocalDirLoad(string caminho)
        {


            try
            {
                // Both directory calls run before localItemList is replaced, so a failure here
                // keeps the previous rows.
                string[] subdiretorios = Directory.GetDirectories(caminho);
                string[] arquivos = Directory.GetFiles(caminho);
                localItemList = new List<Archive>();

                DirectoryLocalLabel.Text = "Diretório: " + caminho;

                Archive ultimo = new Archive();
                ultimo.Name = "..";
                ultimo.DateModified = DateTime.Now;
                ultimo.Size = 0;
                ultimo.TypeImage = 2;
                ultimo.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                localItemList.Add(ultimo);

                long totalLocalSize = 0;
                int totalItens = 0;

                // The view shows only the ".." row until the loop ends and the size is set again
                // below.
                LocalListView.VirtualListSize = localItemList.Count;

                foreach (var subdiretorio in subdiretorios)
                {
                    totalItens++;

                    Archive dir = new Archive();
                    DirectoryInfo info = new DirectoryInfo(subdiretorio);
                    dir.Name = info.Name;
                    dir.DateModified = info.LastWriteTime;
                    dir.Size = 0;
                    dir.TypeImage = 0;
                    dir.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                    localItemList.Add(dir);
                }

                foreach (var arquivo in arquivos)
                {
                    totalItens++;
                    FileInfo info = new FileInfo(arquivo);
                    Archive file = new Archive();
                    totalLocalSize += info.Length;
                    file.Name = info.Name;
                    file.DateModified = info.LastWriteTime;
                    file.Size = info.Length;
                    file.TypeImage = 1;
                    file.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                    localItemList.Add(file);
                }
                LocalListView.VirtualListSize = localItemList.Count;
                LocalToolStripStatusLabel.Text = $"Total: {totalItens} itens, Tamanho: {FileSizes.FileSizeToString(totalLocalSize)}";
                RefreshLocal.Enabled = true;
                localDirListado = caminho;

                // The sort keeps ".." at index 0 and reorders only the rest. The count does not
                // change, so the VirtualListSize set above still holds.
                Archive first = localItemList[0];

                localItemList = new List<Archive>
                {
                    first
                }.Concat(localItemList.Skip(1)
                    .OrderBy(item => item.TypeImage)
                    .ThenBy(n => n.Name)).ToList();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao listar diretórios: " + ex.Message);
                Logger.Log("Erro ao listar " + ex.Message + " " + ex.InnerException?.Message);
                
                // Access denied: localDir goes back to the last folder that listed. When the error
                // comes from the two directory calls, that folder's rows are still in place.
                if (ex is UnauthorizedAccessException)
                {
                    localDir = localDirListado;
                    DirectoryLocalLabel.Text = "Diretório: " + localDir;
                }
                else if (caminho != localFullPathInicial)
                {
                    localDir = localFullPathInicial;
                    LocalDirLoad(localFullPathInicial);
                }
            }
            // Selecting a folder disables the view before calling this method; it is re-enabled
            // here whether or not the listing succeeded.
            LocalListView.Enabled = true;
        }

        /// <summary>
        /// A compare needs both a local and a remote folder and a Yes to the confirmation before
        /// LoadCompare starts.
        /// </summary>
        private void CompararButton_Click(object sender, EventArgs e)
        {
            if (localDir != null && remoteFullPath != null)
            {
                DialogResult result = MessageBox.Show($"Deseja comparar os diretórios {localDir} e {remoteFullPath}?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    LoadCompare();
                }
            }
            else
            {
                MessageBox.Show("Selecione uma pasta");
            }
        }

        /// <summary>
        /// Runs the compare behind a modeless loading window while the main form is disabled.
        /// Cancelling from that window cancels _cts, and the resulting OperationCanceledException
        /// is only logged. The finally block closes the window, drops _cts and re-enables the form
        /// whichever way ChamaCompare ends.
        /// </summary>
        private async void LoadCompare()
        {
            using (var loadingForm = new TelaLoadCompare())
            {
                _cts = new CancellationTokenSource();

                // Desabilitar o formulário principal
                this.Enabled = false;

                // Configura o CancellationTokenSource e conecta o evento de CancelRequested
                loadingForm.CancelRequested += () =>
                {
                    _cts.Cancel();
                };

                loadingForm.Show();

                try
                {
                    await ChamaCompare(_cts.Token);
                }
                catch (OperationCanceledException)
                {
                    await Logger.Log("Operação de comparação cancelada pelo usuário.");
                }
                finally
                {
                    // Fechar o formulário de carregamento
                    loadingForm.Close();
                    _cts.Dispose();
                    _cts = null;

                    // Reabilitar o formulário principal
                    this.Enabled = true;
                    this.BringToFront();
                }

                // Column 3 is the compare column, designed 20 pixels wide; once results exist it
                // is widened to fit its header text.
                LocalListView.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.HeaderSize);
                RemoteListView.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.HeaderSize);
            }
        }

        /// <summary>
        /// Builds the local tree (second argument true), then the remote tree (false), and stops
        /// with a message if either reports an exception. Only then are the trees compared.
        /// Cancellation is checked between stages, and the token is also passed into CreateAsync.
        /// </summary>
        private async Task ChamaCompare(CancellationToken token)
        {
            if (localDir != null && remoteFullPath != null)
            {
                await Logger.Log("Iniciando comparacao, diretórios validos!...");
                token.ThrowIfCancellationRequested();

                localTree = await DirectoryTree.CreateAsync(localDir, true, token);

                if (localTree.exceptionOccurred)
                {
                    MessageBox.Show("Nao foi possivel continuar a comparacao. Não foi possivel acessar alguns dos diretórios (Local - " + localDir + ")");
                    return;
                }
                    
                token.ThrowIfCancellationRequested();

                remoteTree = await DirectoryTree.CreateAsync(remoteFullPath, false, token);
                if (remoteTree.exceptionOccurred)
                {
                    MessageBox.Show("Nao foi possivel continuar a comparacao. Não foi possivel acessar alguns dos diretórios (FTP - " + remoteFullPath + ")");
                    return;
                }

                token.ThrowIfCancellationRequested();

                // These sizes feed only the log line and the upload check below.
                localTreeSize = localTree.TreeSize(localTree.Root);
                long remoteSize = remoteTree.TreeSize(remoteTree.Root);
                
                await Logger.Log($"Local size - " + localTreeSize.FileSizeToString() + " ftp size - " + remoteSize.FileSizeToString());

                // Too little free space disables upload here, but SincronizeValidation below
                // enables it again when TamanhoLimitado is false. For example, 0 bytes free and a
                // 5 MB local tree on an unlimited account end with the button enabled.
                if (remoteAccount.EspacoLivre < localTreeSize)
                {
                    await Logger.Log($"Não é possivel enviar o conteudo para a nuvem ({localTreeSize.FileSizeToString()}), sem espaço suficiente " +
                        $"({remoteAccount.EspacoLivre.FileSizeToString()})");
                    SincronizeFTPButton.Enabled = false;
                }

                token.ThrowIfCancellationRequested();

                // compareValidate is set after the marking, so the row handlers start reading the
                // marks on the next repaint.
                CompareTrees(localTree.Root, remoteTree.Root);
                SincronizeLocalButton.Enabled = true;
                compareValidate = true;
                SincronizeValidation();
            }
            else
            {
                MessageBox.Show("Selecione uma pasta");
            }
        }

        /// <summary>
        /// Compares two folder nodes at the same level, matching files and subfolders by exact
        /// name; ChamaCompare passes the local tree as node1 and the remote tree as node2. Matched
        /// items get paired TypeCompare values and CounterPaths that point at each other. Unmatched
        /// items get NaoExisteNaOutraLista and a CounterPath in the other tree where they would go.
        /// Matched subfolders are compared recursively, and unmatched ones are marked as a whole by
        /// AplicaNaoExisteRecursivo.
        /// </summary>
        private void CompareTrees(DirectoryNode node1, DirectoryNode node2, string path = "")
        {
            string newPath1 = Path.Combine(path, node1.Name);

            //verifica se o aquivo existe na lista 2
            foreach (Archive file1 in node1.Files)
            {
                bool achouIgual = false;
                foreach (Archive file2 in node2.Files)
                {
                    if (file2.Name == file1.Name)
                    {
                        achouIgual = true;
                        // Marks depend on which side is newer and on how the sizes relate. For
                        // example, file1 dated later at 2 KB against file2 at 1 KB gets
                        // ExisteNaOutraListaEMaisAntigoEMenor, and file2 gets
                        // ExisteNaOutraListaEMaisRecenteEMaior.
                        if (file1.DateModified > file2.DateModified)
                        {
                            if (file1.Size > file2.Size)
                            {
                                file1.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMenor;
                                file1.CounterPath = file2.Path;
                                file2.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisRecenteEMaior;
                                file2.CounterPath = file1.Path;
                            }
                            else if (file1.Size < file2.Size)
                            {
                                file1.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMaior;
                                file1.CounterPath = file2.Path;
                                file2.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisRecenteEMenor;
                                file2.CounterPath = file1.Path;
                            }
                            else
                            {
                                file1.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisAntigo;
                                file1.CounterPath = file2.Path;
                                file2.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisRecente;
                                file2.CounterPath = file1.Path;
                            }
                        }
                        else if (file1.DateModified < file2.DateModified)
                        {
                            if (file1.Size > file2.Size)
                            {
                                file1.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisRecenteEMenor;
                                file1.CounterPath = file2.Path;
                                file2.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMaior;
                                file2.CounterPath = file1.Path;
                            }
                            else if (file1.Size < file2.Size)
                            {
                                file1.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisRecenteEMaior;
                                file1.CounterPath = file2.Path;
                                file2.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMenor;
                                file2.CounterPath = file1.Path;
                            }
                            else
                            {
                                file1.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisRecente;
                                file1.CounterPath = file2.Path;
                                file2.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisAntigo;
                                file2.CounterPath = file1.Path;
                            }
                        }
                        else
                        {
                            // Equal timestamps mark both files NaoComparado whatever their sizes,
                            // and leave their CounterPaths unchanged.
                            file1.TypeCompare = ItemBase.Type.NaoComparado;
                            file2.TypeCompare = ItemBase.Type.NaoComparado;
                        }
                    }
                }
                if (!achouIgual)
                {
                    file1.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                    // A file found only in node1 points at node2's folder as the place it would
                    // go.
                    file1.CounterPath = node2.Path;
                }
            }
            //verifica se o aquivo existe na lista 1
            foreach (Archive file2 in node2.Files)
            {
                // This pass only looks for files that exist in node2 alone; matched files were
                // already marked above.
                bool achouIgual = false;
                foreach (Archive file1 in node1.Files)
                {
                    if (file1.Name == file2.Name)
                    {
                        achouIgual = true;
                    }
                }
                if (!achouIgual)
                {
                    file2.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                    file2.CounterPath = node1.Path;
                }
            }

            //verifica se a pasta existe nas pastas da lista 2
            foreach (DirectoryNode directory1 in node1.SubDirectories)
            {
                bool achouIgual = false;
                foreach (DirectoryNode directory2 in node2.SubDirectories)
                {
                    if (directory1.Name == directory2.Name)
                    {
                        achouIgual = true;
                        // Folders are compared by date only. Equal dates leave both TypeCompare
                        // values and both CounterPaths unchanged.
                        if (directory2.DateModified > directory1.DateModified)
                        {
                            directory2.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisAntigo;
                            directory2.CounterPath = directory1.Path;
                            directory1.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisRecente;
                            directory1.CounterPath = directory2.Path;
                        }
                        else if (directory2.DateModified < directory1.DateModified)
                        {
                            directory2.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisRecente;
                            directory2.CounterPath = directory1.Path;
                            directory1.TypeCompare = ItemBase.Type.ExisteNaOutraListaEMaisAntigo;
                            directory1.CounterPath = directory2.Path;
                        }

                        CompareTrees(directory1, directory2, newPath1);
                    }
                }
                if (!achouIgual)
                {
                    directory1.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                    // Remote-style join: node2.Path "site" and folder "img" give "site/img", and
                    // "site/" also gives "site/img".
                    if (node2.Path.EndsWith("/"))
                    {
                        directory1.CounterPath = node2.Path + directory1.Name;
                    }
                    else
                    {
                        directory1.CounterPath = node2.Path + "/" + directory1.Name;
                    }
                    // Marks the whole one-sided subtree, building '/'-joined counter paths for the
                    // remote side.
                    AplicaNaoExisteRecursivo(directory1, true);
                }
            }

            //verifica se a pasta existe nas pastas da lista 1
            foreach (DirectoryNode directory2 in node2.SubDirectories)
            {
                bool achouIgual = false;
                foreach (DirectoryNode directory1 in node1.SubDirectories)
                {
                    if (directory1.Name == directory2.Name)
                    {
                        achouIgual = true;
                        // Matched pairs are compared here as well as in the first folder loop. The
                        // second pass yields the same marks, because they depend only on names,
                        // dates, sizes and paths.
                        CompareTrees(directory1, directory2, newPath1);
                    }
                }
                if (!achouIgual)
                {
                    directory2.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                    // Local-style join: node1.Path "C:\data\" and folder "img" give "C:\data\img".
                    directory2.CounterPath = node1.Path.TrimEnd('\\') + "\\" + directory2.Name;
                    AplicaNaoExisteRecursivo(directory2, false);
                }
            }
        }

        /// <summary>
        /// Marks every file and subfolder below a one-sided folder as NaoExisteNaOutraLista and
        /// derives each CounterPath from the folder's CounterPath. Parts are joined with '/' when
        /// toRemote is true and with '\' otherwise. node.CounterPath must be set before the call,
        /// as CompareTrees does.
        /// </summary>
        void AplicaNaoExisteRecursivo(DirectoryNode node, bool toRemote)
        {
            foreach (Archive file in node.Files)
            {
                file.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                // The folder name is appended only when CounterPath does not already end with it.
                // For example, CounterPath "site/img" for folder "img" stays "site/img", so each
                // file gets its folder's counter path, not one that includes the file name.
                if (node.CounterPath.EndsWith(node.Name))
                {
                    file.CounterPath = node.CounterPath;
                }
                else
                {
                    file.CounterPath = node.CounterPath + node.Name;
                }
                // Each file's Path is overwritten with its folder's path.
                file.Path = node.Path;
            }
            foreach (DirectoryNode dir in node.SubDirectories)
            {
                dir.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                if (toRemote)
                {
                    if (node.CounterPath.EndsWith(node.Name))
                    {
                        // For example, CounterPath "site/img" with subfolder "a" gives
                        // "site/img/a", which the recursive call then uses as that subfolder's
                        // base.
                        dir.CounterPath = node.CounterPath + "/" + dir.Name;
                    }
                    else
                    {
                        dir.CounterPath = node.CounterPath + node.Name + "/" + dir.Name;
                    }
                }
                else if (!toRemote)
                {
                    if (node.CounterPath.EndsWith(node.Name))
                    {
                        dir.CounterPath = node.CounterPath + "\\" + dir.Name;
                    }
                    else
                    {
                        dir.CounterPath = node.CounterPath + node.Name + "\\" + dir.Name;
                    }
                }

                AplicaNaoExisteRecursivo(dir, toRemote);
            }
        }

        private void ConnectButton_Click(object sender, EventArgs e)
        {
            RemoteConnect();
        }

        /// <summary>
        /// Picks the account and starting folder, then lists the remote folder. The first call
        /// takes Program.SOSCloud and starts at its InitialFolder, with null turned into "". After
        /// a disconnect remoteFullPath is null, so it restarts at InitialFolder. When both are
        /// already set, as during navigation or refresh, remoteFullPath is listed as it is. Without
        /// any account it only shows a message.
        /// </summary>
        private async void RemoteConnect()
        {
            // Carrega as configurações de uma conta SOSCloud, caso nenhuma conta esteja selecionada //
            if (remoteAccount == null && Program.SOSCloud != null)
            {
                remoteAccount = Program.SOSCloud;
                if (remoteAccount.InitialFolder == null)
                    remoteAccount.InitialFolder = "";
                StatusConnectionLabel.Text = "Status: Conectando...";
                StatusConnectionLabel.ForeColor = Color.Blue;
                remoteFullPath = remoteAccount.InitialFolder;
            }
            // carrega a conta que já foi selecionada, usado na opção (|..|) //
            else if (remoteAccount != null && remoteFullPath == null)
            {
                remoteFullPath = remoteAccount.InitialFolder;
            }
            // caso sem account carregada, exibe uma mensagem // 
            else if (remoteAccount == null && Program.SOSCloud == null)
            {
                MessageBox.Show("Nenhuma conta FTP ativa");
                return;
            }
            // Configurações para o diretorio remoto //
            await RemoteDirLoad();
        }

        /// <summary>
        /// Opens a new client, lists remoteFullPath with AllFiles and rebuilds remoteItemList the
        /// way LocalDirLoad does: ".." first, the rest sorted folders first, then by name. Anything
        /// that is not FtpObjectType.File is shown as a folder with size 0. The client is
        /// disconnected after the listing, so each navigation opens a new connection.
        /// </summary>
        private async Task RemoteDirLoad()
        {
            // Within this method Connect is turned back on only when connecting fails.
            ConnectButton.Enabled = false;

            // A default CancellationToken is never cancelled, so the listing cannot be stopped
            // from here.
            var token = new CancellationToken();

            ftpClientAsync = await remoteAccount.FTPConfigureAsync();

            try
            {
                await ftpClientAsync.Connect();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                StatusConnectionLabel.Text = "Status: Desconectado!";
                ConnectButton.Enabled = true;
                return;
            }

            StatusConnectionLabel.ForeColor = Color.Blue;
            StatusConnectionLabel.Text = "Status: Listando diretórios...";

            remoteItemList = new List<Archive>();
            Archive ultimo = new Archive();
            ultimo.Name = "..";
            ultimo.DateModified = DateTime.Now;
            ultimo.Size = 0;
            ultimo.TypeImage = 2;
            ultimo.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
            remoteItemList.Add(ultimo);

            long totalFTPSize = 0;
            int totalItens = 0;

            try
            {
                RemoteListView.VirtualListSize = remoteItemList.Count;
                foreach (FtpListItem item in await ftpClientAsync.GetListing(remoteFullPath, FtpListOption.AllFiles, token))
                {
                    totalItens++;
                    
                    Archive archive = new Archive();
                    archive.Name = item.Name;
                    archive.DateModified = item.Modified;
                    archive.TypeImage = 0;
                    archive.Size = 0;
                    archive.TypeCompare = ItemBase.Type.NaoExisteNaOutraLista;
                    if (item.Type == FtpObjectType.File)
                    {
                        archive.TypeImage = 1;
                        archive.Size = item.Size;
                        totalFTPSize += item.Size;
                    }
                    remoteItemList.Add(archive);
                }
                RemoteListView.VirtualListSize = remoteItemList.Count;

            }
            catch (Exception ex)
            {
                // A listing error is only shown. The code below still runs, and if GetListing
                // itself failed the list holds just the ".." row.
                MessageBox.Show(ex.Message);
            }

            Archive first = remoteItemList[0];

            remoteItemList = new List<Archive>
                {
                    first
                }.Concat(remoteItemList.Skip(1)
                    .OrderBy(item => item.TypeImage)
                    .ThenBy(n => n.Name)).ToList();

            FTPToolStripStatusLabel.Text = $"Total: {totalItens} itens, " +
                $"Tamanho: {FileSizes.FileSizeToString(totalFTPSize)}";

            StatusConnectionLabel.Text = "Status: Listagem concluida!";
            StatusConnectionLabel.ForeColor = Color.Green;

            // DisconnectFTP is async void and is not awaited, so the buttons below are updated
            // while the disconnect may still be running.
            DisconnectFTP();
            RefreshFTP.Enabled = true;
            DisconnectButton.Enabled = true;
            ConnectButton.Enabled = false;
            RemoteListView.Enabled = true;
        }

        /// <summary>
        /// Works as navigation: a folder row opens that folder, the ".." row moves up, and a file
        /// row does nothing. For folder and ".." rows the view is disabled until RemoteDirLoad
        /// finishes, and the selection is cleared so the same row can be clicked again.
        /// </summary>
        private void RemoteListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedIndicesRemote.Clear();
            foreach (int index in RemoteListView.SelectedIndices)
            {
                selectedIndicesRemote.Add(index);
            }

            if (selectedIndicesRemote.Count > 0)
            {
                int firstSelectedIndex = selectedIndicesRemote[0];
                Archive firstSelected = remoteItemList[firstSelectedIndex];
                if (firstSelected.TypeImage == 0)
                {
                    RemoteListView.Enabled = false;
                    RemoteListView.Invalidate();
                    LocalListView.Invalidate();
                    // For example, "" becomes "docs/" and then "docs/img/"; the label shows the
                    // path with a leading '/'.
                    remoteFullPath = remoteFullPath + firstSelected.Name + "/";
                    DirectoryFTPLabel.Text = "Diretório: /" + remoteFullPath;
                    RemoteConnect();
                    SincronizeValidation();
                }
                else if (firstSelected.TypeImage == 1)
                {
                    return;
                }
                else if (firstSelected.TypeImage == 2)
                {
                    // An empty remoteFullPath has no segment to remove, so ".." does nothing
                    // there.
                    if (remoteFullPath.Equals("")) return;
                    RemoteListView.Enabled = false;
                    RemoteListView.Invalidate();
                    LocalListView.Invalidate();
                    remoteFullPath = RemoveAteABarra(remoteFullPath);
                    DirectoryFTPLabel.Text = "Diretório: /" + remoteFullPath;
                    RemoteConnect();
                    SincronizeValidation();
                }
                RemoteListView.SelectedIndices.Clear();
                RemoteListView.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.HeaderSize);
            }
        }
        /// <summary>
        /// After a compare, enables download, and enables upload only when the account is not
        /// size-limited or its free space exceeds localTreeSize. Without a compare both buttons are
        /// disabled. When compareValidate is true this method never disables upload; ChamaCompare
        /// does that.
        /// </summary>
        private void SincronizeValidation()
        {
            if (compareValidate)
            {
                SincronizeLocalButton.Enabled = true;
                if (!remoteAccount.TamanhoLimitado || remoteAccount.EspacoLivre > localTreeSize)
                {
                    SincronizeFTPButton.Enabled = true;
                }
            }
            else if (!compareValidate)
            {
                SincronizeFTPButton.Enabled = false;
                SincronizeLocalButton.Enabled = false;
            }
        }
        /// <summary>
        /// Drops the last folder of a '/'-terminated path: the final character is removed, then
        /// characters come off the end until a '/' is reached. For example, "docs/img/" becomes
        /// "docs/img" and then "docs/", while "docs/" becomes "docs" and then "" because no '/'
        /// remains.
        /// </summary>
        private string RemoveAteABarra(string caminho)
        {
            int tamanho = caminho.Length;
            caminho = caminho.Remove(tamanho - 1, 1);

            for (int i = caminho.Length - 1; i >= 0; i--)
            {
                if (caminho[i] == '/')
                {
                    break;
                }
                caminho = caminho.Remove(i, 1);
            }
            return caminho;
        }

        /// <summary>
        /// Local counterpart of the remote selection handler: a folder appends its name plus '\' to
        /// localDir, ".." strips the last folder, and a file is ignored.
        /// </summary>
        private void LocalListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedIndicesLocal.Clear();
            foreach (int index in LocalListView.SelectedIndices)
            {
                selectedIndicesLocal.Add(index);
            }

            if (selectedIndicesLocal.Count > 0)
            {
                int firstSelectedIndex = selectedIndicesLocal[0];
                Archive firstSelected = localItemList[firstSelectedIndex];


                if (firstSelected.TypeImage == 0)
                {
                    LocalListView.Enabled = false;
                    RemoteListView.Invalidate();
                    LocalListView.Invalidate();
                    localDir = localDir + firstSelected.Name + "\\";

                    DirectoryLocalLabel.Text = "Diretório: " + localDir;
                    LocalDirLoad(localDir);
                    SincronizeValidation();
                }
                else if (firstSelected.TypeImage == 1)
                {
                    return;
                }
                else if (firstSelected.TypeImage == 2)
                {
                    // Stops at the drive root. With localDir "C:\", adding one more backslash
                    // gives the same text as localFullPathInicial, so the second comparison
                    // matches.
                    if (localDir.Equals(localFullPathInicial) || ((localDir + "\\").Equals(localFullPathInicial)))
                        return;
                    LocalListView.Enabled = false;
                    RemoteListView.Invalidate();
                    LocalListView.Invalidate();
                    localDir = RemoveAteABarraInversa(localDir);

                    DirectoryLocalLabel.Text = "Diretório: " + localDir;

                    LocalDirLoad(localDir);
                    SincronizeValidation();
                }
                LocalListView.SelectedIndices.Clear();
                LocalListView.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.HeaderSize);
            }
        }

        /// <summary>
        /// Same as RemoveAteABarra but with '\': for example, "C:\data\img\" becomes "C:\data\".
        /// </summary>
        private string RemoveAteABarraInversa(string caminho)
        {
            int tamanho = caminho.Length;
            caminho = caminho.Remove(tamanho - 1, 1);

            for (int i = caminho.Length - 1; i >= 0; i--)
            {
                if (caminho[i] == '\\')
                {
                    break;
                }
                caminho = caminho.Remove(i, 1);
            }
            return caminho;
        }

        /// <summary>
        /// Both branches clear the remote pane, the total and the compare flag; they differ only in
        /// calling DisconnectFTP while the client still reports a connection. Setting
        /// remoteFullPath to null makes the next Connect start again at InitialFolder. Nothing
        /// happens before the first client exists.
        /// </summary>
        private void DisconnectButton_Click(object sender, EventArgs e)
        {
            if (ftpClientAsync != null)
            {

                if (ftpClientAsync.IsConnected == true)
                {
                    DisconnectFTP();
                    remoteItemList?.Clear();
                    RemoteListView.VirtualListSize = 0;
                    RemoteListView.Invalidate();
                    StatusConnectionLabel.Text = "Status: Desconectado!";
                    compareValidate = false;
                    FTPToolStripStatusLabel.Text = "Total:";
                }
                else
                {
                    remoteItemList?.Clear();
                    RemoteListView.VirtualListSize = 0;
                    RemoteListView.Invalidate();
                    StatusConnectionLabel.Text = "Status: Desconectado!";
                    compareValidate = false;
                    FTPToolStripStatusLabel.Text = "Total:";
                }
                RefreshFTP.Enabled = false;
                ConnectButton.Enabled = true;
                DisconnectButton.Enabled = false;
                remoteFullPath = null;
            }
        }

        /// <summary>
        /// Errors while disconnecting are only logged.
        /// </summary>
        private async void DisconnectFTP()
        {
            try
            {
                await ftpClientAsync.Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
            }

        }

        /// <summary>
        /// Sorts the local rows by the clicked column. A repeated click on the same column flips
        /// the direction, and a new column starts ascending: Name, Name, Size sorts ascending,
        /// descending, then ascending. The ".." row is held out of the sort and put back at index
        /// 0.
        /// </summary>
        private void LocalListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (localItemList == null || localItemList.Count == 0)
                return;

            if (e.Column == lastSortedColumnLocal)
            {
                sortAscendingLocal = !sortAscendingLocal;
            }
            else
            {
                sortAscendingLocal = true;
                lastSortedColumnLocal = e.Column;
            }

            Archive first = localItemList[0];

            if (e.Column == 0)
            {
                localItemList = new List<Archive>
                {
                    first
                }.Concat(sortAscendingLocal
                    ? localItemList.Skip(1).OrderBy(item => item.Name)
                    : localItemList.Skip(1).OrderByDescending(item => item.Name)).ToList();

            }
            else if (e.Column == 1)
            {
                localItemList = new List<Archive>
                {
                    first
                }.Concat(sortAscendingLocal
                    ? localItemList.Skip(1).OrderBy(item => item.DateModified)
                    : localItemList.Skip(1).OrderByDescending(item => item.DateModified)).ToList();

            }
            else if (e.Column == 2)
            {
                localItemList = new List<Archive>
                {
                    first
                }.Concat(sortAscendingLocal
                    ? localItemList.Skip(1).OrderBy(item => item.Size)
                    : localItemList.Skip(1).OrderByDescending(item => item.Size)).ToList();

            }
            else if (e.Column == 3)
            {
                // Column 3 sorts by the TypeCompare enum value, not by its displayed text.
                localItemList = new List<Archive>
                {
                    first
                }.Concat(sortAscendingLocal
                    ? localItemList.Skip(1).OrderBy(item => item.TypeCompare)
                    : localItemList.Skip(1).OrderByDescending(item => item.TypeCompare)).ToList();

            }
            LocalListView.Invalidate();
        }
        /// <summary>
        /// Same sorting rules as the local pane, with separate column and direction state.
        /// </summary>
        private void RemoteListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (remoteItemList == null || remoteItemList.Count == 0)
                return;

            if (e.Column == lastSortedColumnRemote)
            {
                sortAscendingRemote = !sortAscendingRemote;
            }
            else
            {
                sortAscendingRemote = true;
                lastSortedColumnRemote = e.Column;
            }

            Archive first = remoteItemList[0];

            if (e.Column == 0)
            {
                remoteItemList = new List<Archive>
                {
                    first
                }.Concat(sortAscendingRemote
                    ? remoteItemList.Skip(1).OrderBy(item => item.Name)
                    : remoteItemList.Skip(1).OrderByDescending(item => item.Name)).ToList();
               
            }
            else if (e.Column == 1)
            {
                remoteItemList = new List<Archive>
                {
                    first
                }.Concat(sortAscendingRemote
                    ? remoteItemList.Skip(1).OrderBy(item => item.DateModified)
                    : remoteItemList.Skip(1).OrderByDescending(item => item.DateModified)).ToList();
                
            }
            else if (e.Column == 2)
            {
                remoteItemList = new List<Archive>
                {
                    first
                }.Concat(sortAscendingRemote
                    ? remoteItemList.Skip(1).OrderBy(item => item.Size)
                    : remoteItemList.Skip(1).OrderByDescending(item => item.Size)).ToList();

            }
            else if (e.Column == 3)
            {
                remoteItemList = new List<Archive>
                {
                    first
                }.Concat(sortAscendingRemote
                    ? remoteItemList.Skip(1).OrderBy(item => item.TypeCompare)
                    : remoteItemList.Skip(1).OrderByDescending(item => item.TypeCompare)).ToList();

            }
            RemoteListView.Invalidate();
        }

        /// <summary>
        /// Reloads the current remote folder. Clearing compareValidate blanks the compare column
        /// and keeps both sync buttons off until a new compare.
        /// </summary>
        private void RefreshFTP_Click(object sender, EventArgs e)
        {
            if (remoteFullPath != null)
            {
                compareValidate = false;
                RefreshFTP.Enabled = false;
                SincronizeFTPButton.Enabled = false;
                SincronizeLocalButton.Enabled = false;
                RemoteListView.Invalidate();
                RemoteConnect();
            }
        }

        /// <summary>
        /// Reloads the current local folder with the same reset as the remote refresh.
        /// </summary>
        private void RefreshLocal_Click(object sender, EventArgs e)
        {
            if (localDir != null)
            {
                compareValidate = false;
                RefreshLocal.Enabled = false;
                SincronizeFTPButton.Enabled = false;
                SincronizeLocalButton.Enabled = false;
                LocalListView.Invalidate();
                LocalDirLoad(localDir);
            }
        }
        /// <summary>
        /// Opens the synchronizer with remoteTree and false and keeps this form disabled while it
        /// is open. On close, both panes are reloaded and the compare state is cleared;
        /// RemoteDirLoad is started there without being awaited.
        /// </summary>
        private void SincronizeLocalButton_Click(object sender, EventArgs e)
        {
            telaSincronizador = new TelaSincronizador(remoteTree, false, remoteAccount);
            if (telaSincronizador.IsDisposed)
                telaSincronizador = new TelaSincronizador(remoteTree, false, remoteAccount);
            Enabled = false;
            telaSincronizador.Show();
            telaSincronizador.FormClosed += (s, args) =>
            {
                Enabled = true;
                if (localDir != null)
                {
                    compareValidate = false;
                    RefreshLocal.Enabled = false;
                    SincronizeFTPButton.Enabled = false;
                    SincronizeLocalButton.Enabled = false;
                    LocalListView.Invalidate();
                    LocalDirLoad(localDir);
                }
                RemoteDirLoad();
                compareValidate = false;
                SincronizeFTPButton.Enabled = false;
                SincronizeLocalButton.Enabled = false;
            };
        }
        /// <summary>
        /// Upload counterpart: passes localTree with true, and the close handler does the same
        /// reloads and resets.
        /// </summary>
        private void SincronizeFTPButton_Click(object sender, EventArgs e)
        {
            telaSincronizador = new TelaSincronizador(localTree, true, remoteAccount);
            if (telaSincronizador.IsDisposed)
                telaSincronizador = new TelaSincronizador(localTree, true, remoteAccount);
            Enabled = false;
            telaSincronizador.Show();
            telaSincronizador.FormClosed += (s, args) =>
            {
                Enabled = true;
                if (localDir != null)
                {
                    compareValidate = false;
                    RefreshLocal.Enabled = false;
                    SincronizeFTPButton.Enabled = false;
                    SincronizeLocalButton.Enabled = false;
                    LocalListView.Invalidate();
                    LocalDirLoad(localDir);
                }
                RemoteDirLoad();
                compareValidate = false;
                SincronizeFTPButton.Enabled = false;
                SincronizeLocalButton.Enabled = false;
            };
        }

        /// <summary>
        /// Shows the about window while this form is disabled and re-enables the form when that
        /// window closes.
        /// </summary>
        private void sobreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TelaAjudaSobre telaAjudaSobre = new TelaAjudaSobre();
            if (telaAjudaSobre.IsDisposed)
                telaAjudaSobre = new TelaAjudaSobre();
            Enabled = false;
            telaAjudaSobre.Show();
            telaAjudaSobre.FormClosed += (s, args) =>
            {
                Enabled = true;
            };
            
        }
    }

}
