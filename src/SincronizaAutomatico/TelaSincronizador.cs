/*
 * Runs one sync pass over a compared DirectoryTree and shows its progress. StartSync resets the
 * counters, totals the pending files with CalculateTreeSinc, and hands the tree, account,
 * direction and config to a GerenciadorThread. Worker code reports back through AddLog, which only
 * queues text, and through AddTransferItemList/RemoveTransferItemList, which run on the UI thread
 * via SafeInvoke and resize the virtual ListView. Two WinForms timers on the UI thread drain the
 * log queue and repaint the list every 150 ms, and refresh elapsed time and counters every second.
 * List rows are built on demand from transferItemList, and the fourth column is painted as a
 * progress bar.
 */
using BinaryTreeCompare.Class;
using BinaryTreeCompare.Tree;
using BinaryTreeCompare.Threads;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Linq;

namespace BinaryTreeCompare
{
    public partial class TelaSincronizador : Form
    {
        /// <summary>
        /// Direction flag passed unchanged to GerenciadorThread by StartSync.
        /// </summary>
        public bool IsUpload;
        /// <summary>
        /// Totals (TamanhoSinc, TotalArquivosCount) are set by VerificaTamanhoSinc; ArquivosCount
        /// and SizeProcessado are the progress values shown against them by the one-second label
        /// refresh.
        /// </summary>
        public long TamanhoSinc = 0;
        public int ArquivosCount = 0;
        public DirectoryTree Tree;
        public Stopwatch stopWatch;
        public long SizeProcessado = 0;
        public int TotalArquivosCount = 0;
        public GerenciadorThread Manager;
        public RemoteAccount RemoteAccount;
        /// <summary>
        /// When true, the log timer skips repainting and DrawSubItem draws nothing; StartSync sets
        /// it back to false.
        /// </summary>
        public bool cancelListView = false;
        public TelaConfigSincronizador TelaConfig;
        /// <summary>
        /// Backing store of the virtual ListView; VirtualListSize has to be updated after every
        /// change so the control never asks for an index past Count.
        /// </summary>
        public List<TransferList> transferItemList;
        private System.Windows.Forms.Timer updateTimer;
        public SincronizadorConfig ConfiguracaoUtilizada;
        private System.Windows.Forms.Timer logUpdateTimer;
        /// <summary>
        /// Any thread may enqueue log lines here; only the UI timer dequeues them and touches the
        /// RichTextBox.
        /// </summary>
        private ConcurrentQueue<string> logQueue = new ConcurrentQueue<string>();

        /// <summary>
        /// InitializeComponent must run before the control tweaks below; both timers start at once,
        /// so the label shows 00:00:00 and 0/0 before any sync begins.
        /// </summary>
        public TelaSincronizador(DirectoryTree Tree, bool IsUpload, RemoteAccount RemoteAccount)
        {
            this.Tree = Tree;
            this.IsUpload = IsUpload;
            this.RemoteAccount = RemoteAccount;
            InitializeComponent();

            MinimumSize = new System.Drawing.Size(750, 500);
            splitContainer1.Panel1MinSize = 100;
            splitContainer1.Panel2MinSize = 100;
            LogSyncTextBox.Clear();

            // VirtualMode is set in the designer, so rows exist only through RetrieveVirtualItem;
            // the size stays 0 until StartSync or an item add.
            TransferListView.RetrieveVirtualItem += TransferListView_RetrieveVirtualItem;
            TransferListView.VirtualListSize = 0;

            logUpdateTimer = new System.Windows.Forms.Timer();
            logUpdateTimer.Interval = 150;
            logUpdateTimer.Tick += LogUpdateTimer_Tick;
            logUpdateTimer.Start();

            stopWatch = new Stopwatch();

            updateTimer = new System.Windows.Forms.Timer();
            updateTimer.Interval = 1000;
            updateTimer.Tick += UpdateTimer_Tick;
            updateTimer.Start();
            transferItemList = new List<TransferList>();

            // With OwnerDraw, every subitem goes through DrawSubItem, while headers use default
            // drawing.
            TransferListView.OwnerDraw = true;
            TransferListView.DrawColumnHeader += TransferListView_DrawColumnHeader;
            TransferListView.DrawSubItem += TransferListView_DrawSubItem;
            TransferListView.Scrollable = true;
            ConfiguracaoUtilizada = new SincronizadorConfig();
        }
        /// <summary>
        /// Builds a row from the list entry at the requested index; for example TransferProgress
        /// 42.5 becomes the text "42.50%" in the fourth column.
        /// </summary>
        private void TransferListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                if (e.ItemIndex >= 0 && e.ItemIndex < transferItemList.Count)
                {
                    var item = transferItemList[e.ItemIndex];

                    ListViewItem lvItem = new ListViewItem(item.Name)
                    {
                        ImageIndex = item.TypeImage
                    };

                    lvItem.SubItems.Add(item.Status);
                    lvItem.SubItems.Add(item.TamanhoTotal);
                    lvItem.SubItems.Add(item.TransferProgress.ToString("0.00") + "%");

                    e.Item = lvItem;
                }
                else
                {
                    // An index outside the current list, e.g. after it shrank, yields no item.
                    e.Item = null;
                }
            }
            catch (Exception ex)
            {
                _ = Logger.Log("Erro ao exibir o item da lista de transferência: " + ex.Message);
            }
        }
        private void TransferListView_DrawColumnHeader(object? sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }
        /// <summary>
        /// Column 3 is the transfer column. The cell is shrunk by 2 px per side, filled grey, then
        /// filled light blue in proportion to progress. With bounds 150 px wide, rect is 146 px,
        /// and progress 25 gives (int)(146*0.25) = 36 px. Progress is read from transferItemList
        /// rather than from the subitem text, so every repaint shows the current value.
        /// </summary>
        private void TransferListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (!cancelListView)
            {
                try
                {
                    if (e.Item != null && e.ColumnIndex == 3)
                    {
                        double progress = transferItemList[e.ItemIndex].TransferProgress;

                        Rectangle rect = e.Bounds;
                        rect.Inflate(-2, -2);

                        using (Brush backgroundBrush = new SolidBrush(Color.LightBlue))
                        {
                            e.Graphics.FillRectangle(SystemBrushes.ControlLight, rect);
                            Rectangle progressRect = new Rectangle(rect.X, rect.Y, (int)(rect.Width * (progress / 100)), rect.Height);
                            e.Graphics.FillRectangle(backgroundBrush, progressRect);
                        }

                        string text = $"{progress:0.00}%";
                        TextRenderer.DrawText(e.Graphics, text, e.SubItem.Font, rect, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                    else
                    {
                        e.DrawText();
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
        private void UpdateTimer_Tick(object? sender, EventArgs e)
        {
            // The colons are escaped because TimeSpan custom formats treat them as literals only
            // when escaped.
            TempoDecorridoLabel.Text = $"Tempo decorrido: {stopWatch.Elapsed:hh\\:mm\\:ss} - {AtualizaQuantidadeProcessados()}";
        }
        private string AtualizaQuantidadeProcessados()
        {
            // Byte counts are turned into readable sizes by FluentFTP's FileSizeToString helper.
            return $"Total sincronizado: {ArquivosCount}/{TotalArquivosCount} - {FluentFTP.Helpers.FileSizes.FileSizeToString(SizeProcessado)}/{FluentFTP.Helpers.FileSizes.FileSizeToString(TamanhoSinc)}";
        }
        /// <summary>
        /// Each tick batches all pending log lines and invalidates the list, so progress bars move
        /// without any per-item notification.
        /// </summary>
        private void LogUpdateTimer_Tick(object? sender, EventArgs e)
        {
            UpdateLogTextBox();
            if (!cancelListView)
            {
                RedesenhaListView();
            }
        }
        /// <summary>
        /// Drains every queued line in one pass, then moves the caret to the end so the box scrolls
        /// to the newest entry; an empty queue returns early and leaves the scroll position alone.
        /// </summary>
        private async void UpdateLogTextBox()
        {
            try
            {
                if (logQueue.IsEmpty)
                    return;

                while (logQueue.TryDequeue(out string log))
                {
                    try
                    {
                        LogSyncTextBox.AppendText(log);
                    }
                    catch (Exception ex)
                    {
                    }
                }

                LogSyncTextBox.SelectionStart = LogSyncTextBox.TextLength;
                LogSyncTextBox.ScrollToCaret();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Adds a timestamp and newline; no work is awaited, so it can be called from any thread.
        /// </summary>
        public async Task AddLog(string logText)
        {
            logQueue.Enqueue(DateTime.Now.ToString() + " - " + logText + "\n");
        }
        /// <summary>
        /// StartSync returns at its first await, so the button is disabled while the run continues;
        /// CancelButton treats a disabled SincButton as "sync running".
        /// </summary>
        private void SincButton_Click(object sender, EventArgs e)
        {
            StartSync();
            SincButton.Enabled = false;
        }
        /// <summary>
        /// Walks the whole tree from the given node and stores the totals in the form fields.
        /// </summary>
        public void VerificaTamanhoSinc(DirectoryNode node)
        {
            long totalBytes = 0;
            int totalFiles = 0;

            CalculateTreeSinc(node, ref totalBytes, ref totalFiles);
            this.TamanhoSinc = totalBytes;
            this.TotalArquivosCount = totalFiles;
        }

        /// <summary>
        /// Counts only files not yet marked TransferProcessed. With SincronizarArquivosMaisNovos
        /// off, only NaoExisteNaOutraLista files count; with it on, the three
        /// ExisteNaOutraListaEMaisAntigo variants count too. Example: one missing 10 MB file and
        /// one older 5 MB file give 1 file/10 MB when off, 2 files/15 MB when on.
        /// </summary>
        private void CalculateTreeSinc(DirectoryNode node, ref long bytes, ref int files)
        {
            foreach (var file in node.Files)
            {
                if (ConfiguracaoUtilizada.SincronizarArquivosMaisNovos)
                {
                    if ((file.TypeCompare == ItemBase.Type.NaoExisteNaOutraLista || file.TypeCompare == ItemBase.Type.ExisteNaOutraListaEMaisAntigo || file.TypeCompare == ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMaior || file.TypeCompare == ItemBase.Type.ExisteNaOutraListaEMaisAntigoEMenor) && !file.TransferProcessed)
                    {
                        bytes += file.Size;
                        files++;
                    }
                }
                else
                {
                    if (file.TypeCompare == ItemBase.Type.NaoExisteNaOutraLista && !file.TransferProcessed)
                    {
                        bytes += file.Size;
                        files++;
                    }
                }
            }

            foreach (var subDir in node.SubDirectories)
            {
                CalculateTreeSinc(subDir, ref bytes, ref files);
            }
        }
        /// <summary>
        /// Counters are reset and the totals recomputed before the stopwatch restarts, so a retry
        /// shows only the remaining work; the config menu is disabled while a run is active.
        /// </summary>
        private async void StartSync()
        {
            this.cancelListView = false;
            this.ArquivosCount = 0;
            this.TamanhoSinc = 0;
            this.TotalArquivosCount = 0;
            this.SizeProcessado = 0;

            sincronizaToolStripMenuItem.Enabled = false;

            VerificaTamanhoSinc(this.Tree.Root);
            await Logger.Log("Iniciando a sincronização - tamanho total " + FluentFTP.Helpers.FileSizes.FileSizeToString(TamanhoSinc));
            await AddLog("Iniciando a sincronização - tamanho total " + FluentFTP.Helpers.FileSizes.FileSizeToString(TamanhoSinc));
            stopWatch.Restart();
            updateTimer.Start();

            TransferListView.Enabled = true;
            TransferListView.VirtualListSize = transferItemList.Count;

            // The two branches differ only in the direction flag given to the manager.
            if (IsUpload)
            {
                Manager = new GerenciadorThread(10, Tree, RemoteAccount, true, this, ConfiguracaoUtilizada);
            }
            else if (!IsUpload)
            {
                Manager = new GerenciadorThread(10, Tree, RemoteAccount, false, this, ConfiguracaoUtilizada);
            }

            await Manager.StartManager();
        }
        public void RedesenhaListView()
        {
            TransferListView.Invalidate();
        }
        /// <summary>
        /// While a run is active it cancels the worker threads, stops the timers, logs the cancel
        /// and empties the list with a zero-size refresh; otherwise it closes the form.
        /// </summary>
        private async void CancelButton_Click(object? sender, EventArgs e)
        {
            if (SincButton.Enabled == false && Manager != null)
            {

                Manager.CancelThreads();
                stopWatch.Stop();
                updateTimer.Stop();
                await Logger.Log("Operação de sincronização cancelada pelo usuario");
                AddLog("Operação de sincronização cancelada pelo usuario");
                transferItemList.Clear();
                await AtualizaTamanhoListView();
                this.TransferListView.Controls.Clear();
            }
            else
            {
                Close();
            }
        }
        /// <summary>
        /// Marshals the VirtualListSize update to the UI thread; a disposed control is only logged,
        /// since worker callbacks can arrive after the form closes.
        /// </summary>
        public async Task AtualizaTamanhoListView()
        {
            SafeInvoke(() =>
            {
                try
                {
                    TransferListView.VirtualListSize = transferItemList.Count;
                }
                catch (ObjectDisposedException)
                {
                    _ = Logger.Log("Erro ao atualizar o tamanho do ListView: controle já foi destruído.");
                }
                catch (Exception ex)
                {
                    _ = Logger.Log("Erro ao atualizar o tamanho do ListView: " + ex.Message);
                }
            });
        }

        /// <summary>
        /// On the UI thread the action runs directly; from other threads it runs through a blocking
        /// Invoke, and an ObjectDisposedException from a closed form is ignored.
        /// </summary>
        private void SafeInvoke(Action action)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke((MethodInvoker)(() => action()));
                }
                catch (ObjectDisposedException)
                {
                }
            }
            else
            {
                action();
            }
        }
        /// <summary>
        /// The list change runs inside SafeInvoke, so it happens on the UI thread alongside
        /// RetrieveVirtualItem and DrawSubItem, which read the same list.
        /// </summary>
        public async void AddTransferItemList(TransferList item)
        {
            SafeInvoke(async () =>
            {
                using Mutex mutex = new Mutex();
                try
                {
                    mutex.WaitOne();
                    transferItemList.Add(item);
                    await AtualizaTamanhoListView();
                }
                catch (Exception ex)
                {
                    await Logger.Log("Erro ao adicionar o item na lista de transferência " + item.Name + ": " + ex.Message);
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            });
        }
        /// <summary>
        /// Same marshalling as AddTransferItemList; Remove compares by reference unless
        /// TransferList overrides Equals.
        /// </summary>
        public async void RemoveTransferItemList(TransferList item)
        {
            SafeInvoke(async () =>
            { 
                using Mutex mutex = new Mutex();
                try
                {
                    mutex.WaitOne();
                    transferItemList.Remove(item);
                    await AtualizaTamanhoListView();
                }
                catch (Exception ex)
                {
                    await Logger.Log("Erro ao remover o item da lista de transferência " + item.Name + ": " + ex.Message);
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            });
        }

        /// <summary>
        /// Hides the retry button, clears the Returned flags and starts a new pass;
        /// TransferProcessed flags are kept, so finished files are not counted again.
        /// </summary>
        private void TentarNovamenteButton_Click(object sender, EventArgs e)
        {
            this.TentarNovamenteButton.Enabled = false;
            this.TentarNovamenteButton.Visible = false;
            ZerarReturnedTree();

            StartSync();

            TransferListView.Enabled = true;
            CancelButton.Enabled = true;
        }

        /// <summary>
        /// Clears Returned on the root's files and on every subdirectory and file below it; the
        /// root node's own flag is not touched.
        /// </summary>
        public void ZerarReturnedTree()
        {
            foreach (var file in this.Tree.Root.Files)
            {
                file.Returned = false;
            }

            foreach (var subDir in this.Tree.Root.SubDirectories)
            {
                subDir.Returned = false;
                ZerarReturnedRecursivo(subDir);
            }
        }

        private void ZerarReturnedRecursivo(DirectoryNode node)
        {
            foreach (var file in node.Files)
            {
                file.Returned = false;
            }

            foreach (var subDir in node.SubDirectories)
            {
                subDir.Returned = false;
                ZerarReturnedRecursivo(subDir);
            }
        }

        /// <summary>
        /// Opens the config window modelessly with the current config and disables this form until
        /// it closes, when TelaConfig.SincCFG becomes the config for the next StartSync.
        /// </summary>
        private void sincronizaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TelaConfig = new TelaConfigSincronizador(ConfiguracaoUtilizada);
            if (TelaConfig.IsDisposed)
            {
                TelaConfig = new TelaConfigSincronizador(ConfiguracaoUtilizada);
            }
            Enabled = false;
            TelaConfig.Show();
            TelaConfig.FormClosed += (s, args) =>
            {
                Enabled = true;
                ConfiguracaoUtilizada = TelaConfig.SincCFG; // back Cfg
            };
        }

        /// <summary>
        /// Shows the about window and keeps this form disabled until it closes.
        /// </summary>
        private void sobreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TelaAjudaSobre sobre = new TelaAjudaSobre();
            if (sobre.IsDisposed)
            {
                sobre = new TelaAjudaSobre();
            }
            Enabled = false;
            sobre.Show();
            sobre.FormClosed += (s, args) =>
            {
                Enabled = true;
            };
        }
    }
}
