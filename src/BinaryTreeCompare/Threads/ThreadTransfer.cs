/*
 * Runs one FTP worker that takes Archive items from the shared GerenciadorThread through
 * RequestItem and handles each one over a single connection from the RemoteAccount, stopping when
 * RequestItem returns null. StartFTPThreadUpAsync sends local items to the server: TypeImage 0
 * creates a remote directory, and TypeImage 1 uploads the file under a temporary ".tsinc" name,
 * then renames it once the upload succeeds. StartFTPThreadDownAsync works the other way: it
 * creates local directories, creates zero-byte files directly, and downloads other files to a
 * local ".tsinc" file that then replaces the target. While an item is being handled it appears as
 * a TransferList row on TelaSincronizador, and each finished file updates that screen's shared
 * counters and sets TransferProcessed.
 */
using BinaryTreeCompare.Class;
using FluentFTP;
using FluentFTP.Exceptions;
using FluentFTP.Helpers;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace BinaryTreeCompare.Threads
{
    public class ThreadTransfer
    {
        private RemoteAccount AccountFTP;
        private GerenciadorThread ManagerThread;
        private TelaSincronizador TelaSincronizador;
        private CancellationToken CancelationToken;
        private AsyncFtpClient FtpClient;

        /// <summary>
        /// Only stores its dependencies; no connection is opened until one of the Start methods
        /// runs. The token is checked in the exception handlers to tell a cancellation apart from a
        /// real failure.
        /// </summary>
        public ThreadTransfer(RemoteAccount AccountFTP,GerenciadorThread ManagerThread, TelaSincronizador TelaLog, CancellationToken Token)
        {
            this.AccountFTP = AccountFTP;
            this.ManagerThread = ManagerThread;
            this.TelaSincronizador = TelaLog;
            this.CancelationToken = Token;
        }

        /// <summary>
        /// Método responsável por iniciar um thread de leitura/transferencia de arquivos e diretórios modificados/novos/existentes para o servidor FTP
        /// </summary>
        /// <returns></returns>
        public async Task StartFTPThreadUpAsync()
        {
            //Enquanto o ManagerThread tiver itens para processar, continue 
            using (var FtpClient = await AccountFTP.FTPConfigureAsync())
            {
                try
                {
                    // A failed first connect is only logged; the loop still starts, and a
                    // reconnect is tried again before each item.
                    await FtpClient.Connect();
                }
                catch (Exception ee)
                {
                    await Logger.Log("Erro " + ee.Message);
                }
                // Items come from the shared manager, so several workers built on the same
                // GerenciadorThread pull from one source; null means no work remains.
                Archive ITEM_TO_PROCESS = await ManagerThread.RequestItem();
                while (ITEM_TO_PROCESS != null)
                {
                    try
                    {
                        // Reconnects when the server has dropped the session between items, so one
                        // timeout does not fail every remaining item.
                        if (FtpClient == null || FtpClient.IsDisposed || !FtpClient.IsConnected)
                            await FtpClient.Connect();
                    }
                    catch (Exception ee)
                    {
                        await Logger.Log("Erro " + ee.Message);
                    }
                    TransferList transferList = new TransferList();
                    var fileRemote = "";

                    // TypeImage 0 is handled as a directory and 1 as a file; an item with any
                    // other value is skipped and the next one is requested.
                    if (ITEM_TO_PROCESS.TypeImage == 0)
                    {
                        transferList = new TransferList()
                        {
                            Name = ITEM_TO_PROCESS.Path + "\\" + ITEM_TO_PROCESS.Name,
                            Status = "Criando diretório",
                            TamanhoTotal = "",
                            TypeImage = 0,
                            TransferProgress = 0
                        };
                        TelaSincronizador.AddTransferItemList(transferList);
                        try
                        {
                            // In the upload direction Path is local and CounterPath is remote; the
                            // second argument asks for missing parent directories to be created as
                            // well.
                            await FtpClient.CreateDirectory(ITEM_TO_PROCESS.CounterPath, true, CancelationToken);
                            transferList.TransferProgress = 100;
                            TelaSincronizador.RemoveTransferItemList(transferList);
                            // Marks the created directory with ExisteNaOutraListaEMaisRecente;
                            // TransferProcessed is not set for directories, so only files count
                            // toward the report and counters.
                            ITEM_TO_PROCESS.TypeCompare = Class.ItemBase.Type.ExisteNaOutraListaEMaisRecente;
                        }
                        catch (Exception ex)
                        {
                            await Logger.Log("Não foi possivel criar a pasta " + ITEM_TO_PROCESS.Name + " " + ex.Message + " " + ex.InnerException?.Message);
                        }
                    }
                    else if (ITEM_TO_PROCESS.TypeImage == 1)
                    {
                        transferList = new TransferList()
                        {
                            Name = ITEM_TO_PROCESS.Path + "\\" + ITEM_TO_PROCESS.Name,
                            Status = "Enviando",
                            TamanhoTotal = FileSizes.FileSizeToString(ITEM_TO_PROCESS.Size),
                            TypeImage = 1,
                            TransferProgress = 0
                        };
                        TelaSincronizador.AddTransferItemList(transferList);
                        // Progress<T> raises the callback through the context captured here, so
                        // row updates reach TelaSincronizador asynchronously; the row is removed
                        // once progress reaches 100.
                        var progress = new Progress<FtpProgress>(p =>
                        {
                            if (p.Progress >= 100)
                            {
                                transferList.TransferProgress = p.Progress;
                                TelaSincronizador.RemoveTransferItemList(transferList);
                            }
                            else
                            {
                                transferList.TransferProgress = p.Progress;
                            }
                        });                        
                        var fileLocal = ITEM_TO_PROCESS.Path + "\\" + ITEM_TO_PROCESS.Name;
                        // The file is sent under a temporary ".tsinc" name, so an interrupted
                        // upload never appears under the final name; the rename below happens only
                        // after the upload succeeds.
                        fileRemote = ITEM_TO_PROCESS.CounterPath + "/" + ITEM_TO_PROCESS.Name + ".tsinc";
                        try
                        {
                            // Overwrite replaces a leftover temporary file, true creates missing
                            // remote directories, and FtpVerify.Retry resends the file if
                            // FluentFTP's post-transfer verification fails.
                            var status = await FtpClient.UploadFile(fileLocal, fileRemote,
                                                                    FtpRemoteExists.Overwrite, true,
                                                                    FtpVerify.Retry,
                                                                    progress,
                                                                    CancelationToken);

                            // The rename and accounting run only on a Success status; a skipped or
                            // failed upload leaves the temporary file in place and is not counted.
                            if (status.IsSuccess() && status == FtpStatus.Success)
                            {
                                try
                                {
                                    //Rename file
                                    await FtpClient.Rename(ITEM_TO_PROCESS.CounterPath + "/" + ITEM_TO_PROCESS.Name + ".tsinc", 
                                                            ITEM_TO_PROCESS.CounterPath + "/" + ITEM_TO_PROCESS.Name);
                                    // The counters are fields on the shared screen object, so they
                                    // are updated with Interlocked to keep increments from
                                    // concurrent workers from being lost.
                                    Interlocked.Increment(ref TelaSincronizador.ArquivosCount);
                                    Interlocked.Add(ref TelaSincronizador.SizeProcessado, ITEM_TO_PROCESS.Size);
                                    // Set only after the rename, so a file counts as transferred
                                    // only once it exists under its final remote name.
                                    ITEM_TO_PROCESS.TransferProcessed = true;
                                }
                                catch (Exception ex)
                                {
                                    await Logger.Log("Nao foi possivel renomear o arquivo no ftp " + ex.Message + " " + ex.InnerException?.Message);
                                }
                            }
                        }
                        catch (FtpAuthenticationException ex)
                        {
                            await Logger.Log("***FTP Authentication Warning*** Erro de autenticação FTP: " + ex.Message + " " + ex.InnerException?.Message);
                        }
                        catch (FtpCommandException ex)
                        {
                            await Logger.Log("***FTP Command Warning*** Erro de comando FTP: " + ex.Message + " " + ex.InnerException?.Message);
                        }
                        catch (FtpException ex)
                        {
                            // On cancellation a separate client is opened to delete the partial
                            // remote ".tsinc" file. If the delete succeeds, the method returns and
                            // the using block disposes the main client without the Disconnect call
                            // at the end. If the delete fails, execution continues to the checks
                            // below and the loop carries on.
                            if (CancelationToken.IsCancellationRequested == true)
                            {
                                using var FtpClientDelete = await AccountFTP.FTPConfigureAsync();
                                try
                                {
                                    await FtpClientDelete.Connect();
                                    await FtpClientDelete.DeleteFile(ITEM_TO_PROCESS.CounterPath + "/" + ITEM_TO_PROCESS.Name + ".tsinc");
                                    return;
                                }
                                catch (FtpCommandException ex1)
                                {
                                    await Logger.Log("Erro na exclusao do arquivo " + ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc" + " " + ex1.Message + " " + ex1.InnerException?.Message);
                                }
                                catch (Exception ex2)
                                {
                                    await Logger.Log("Erro na exclusao do arquivo " + ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc" + " " + ex2.Message + " " + ex2.InnerException?.Message);
                                }
                            }
                            // A server reply of "550 Filename invalid" clears TransferProcessed
                            // and Returned on the item instead of logging the generic warning.
                            if (ex.InnerException != null && ex.InnerException.Message.Contains("Code: 550 Message: Filename invalid"))
                            {
                                await Logger.Log("Servidor reportou \"Code 550 Message: Filename invalid\" -> Será feita uma nova tentativa de envio do arquivo posteriormente");
                                ITEM_TO_PROCESS.TransferProcessed = false;
                                ITEM_TO_PROCESS.Returned = false;
                            }
                            else
                            await Logger.Log("***FTP Exception Warning*** Nao foi possivel enviar o item " + fileRemote + " motivo: " + ex.Message + " " + ex.InnerException?.Message);
                        }
                        catch (TimeoutException ex)
                        {
                            await Logger.Log("***Timeout Warning*** Erro de tempo limite: " + ex.Message + " " + ex.InnerException?.Message);
                        }
                        catch (Exception ex)
                        {
                            //Verifica se foi cancelado pelo cancelationToken, caso tenha sido vai apagar o arquivo remoto temporário. 
                            //Com a lógica de criar um arquivo temporário o log exibirá uma exception no menseger falando que não foi possivel transferir o arquivo,
                            //pois o tempFile será apagado no fim do processo caso haja uma exception.
                            //Sendo assim a mensagem do log será mostrada somente quando não ocorrer o cancelamento do processo.
                            if (CancelationToken.IsCancellationRequested == false)
                            {
                                await Logger.Log("***Generic Exception Warning*** Erro: " + ex.Message + " " + ex.InnerException?.Message);
                            }
                            else
                            {
                                using var FtpClientDelete = await AccountFTP.FTPConfigureAsync();
                                try
                                {
                                    await FtpClientDelete.Connect();
                                    await FtpClientDelete.DeleteFile(ITEM_TO_PROCESS.CounterPath + "/" + ITEM_TO_PROCESS.Name + ".tsinc");
                                    return;
                                }
                                catch (FtpException ex1)
                                {
                                    await Logger.Log("Erro na exclusao do arquivo " + ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc" + " " + ex1.Message + " " + ex1.InnerException?.Message);
                                }
                                catch (Exception ex2)
                                {
                                    await Logger.Log("Erro na exclusao do arquivo " + ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc" + " " + ex2.Message + " " + ex2.InnerException?.Message);
                                }
                            }
                        }
                    }
                    // Every path through the item that does not return reaches this request, so
                    // failures are logged per item and never stop the worker.
                    ITEM_TO_PROCESS = await ManagerThread.RequestItem();
                }
                // Reached only when the queue is empty. The using block then disposes the client,
                // and a Disconnect error is only logged.
                try
                {
                    //Finish connection thread
                    await FtpClient.Disconnect();
                }
                catch (Exception ex)
                {
                    await Logger.Log(ex.Message + " " + ex.InnerException?.Message);
                }

            }
        }

        /// <summary>
        /// Método responsável por iniciar um thread de leitura/transferencia de arquivos remotos para o computador do cliente
        /// </summary>
        /// <returns></returns>
        public async Task StartFTPThreadDownAsync()
        {
            //Enquanto o ManagerThread tiver itens para processar, continue 
            using (var FtpClient = await AccountFTP.FTPConfigureAsync())
            {
                try
                {
                    await FtpClient.Connect();
                }
                catch (Exception ee)
                {
                    await Logger.Log("Erro " + ee.Message);
                }
                // Same loop as the upload worker; here Path refers to the server and CounterPath
                // to the local disk.
                Archive ITEM_TO_PROCESS = await ManagerThread.RequestItem();
                while (ITEM_TO_PROCESS != null)
                {
                    try
                    {
                        if (FtpClient == null || FtpClient.IsDisposed || !FtpClient.IsConnected)
                            await FtpClient.Connect();
                    }
                    catch (Exception ee)
                    {
                        await Logger.Log("Erro " + ee.Message);
                    }
                    string path;
                    TransferList transferList;

                    if (ITEM_TO_PROCESS.TypeImage == 0)
                    {
                        // Avoids a double slash in the displayed name: Path "/a/" with Name "b"
                        // gives "/a/b", and Path "/a" also gives "/a/b". The value is used only
                        // for the TransferList row.
                        if (ITEM_TO_PROCESS.Path.EndsWith("/"))
                        {
                            path = ITEM_TO_PROCESS.Path + ITEM_TO_PROCESS.Name;
                        }
                        else
                        {
                            path = ITEM_TO_PROCESS.Path + "/" + ITEM_TO_PROCESS.Name;
                        }
                        transferList = new TransferList()
                        {
                            Name = path,
                            Status = "Criando diretório",
                            TamanhoTotal = "",
                            TypeImage = 0,
                            TransferProgress = 0
                        };
                        TelaSincronizador.AddTransferItemList(transferList);

                        try
                        {
                            // Directory.CreateDirectory also creates missing parents and does
                            // nothing if the directory already exists, so directories already
                            // present on disk do not count as errors.
                            Directory.CreateDirectory(ITEM_TO_PROCESS.CounterPath);
                            ITEM_TO_PROCESS.TypeCompare = Class.ItemBase.Type.ExisteNaOutraListaEMaisRecente;
                            TelaSincronizador.RemoveTransferItemList(transferList);
                        }
                        catch (Exception ex)
                        {
                            await Logger.Log("Não foi possivel criar a pasta " + ITEM_TO_PROCESS.Name + " " + ex.Message + " " + ex.InnerException?.Message);
                        }
                    }
                    else if (ITEM_TO_PROCESS.Size == 0 && ITEM_TO_PROCESS.TypeImage == 1)
                    {
                        //Caso o item a ser recebido seja de tamanho 0 ele será criado aqui diretamente 

                        if (ITEM_TO_PROCESS.Path.EndsWith("/"))
                        {
                            path = ITEM_TO_PROCESS.Path + ITEM_TO_PROCESS.Name;
                        }
                        else
                        {
                            path = ITEM_TO_PROCESS.Path + "/" + ITEM_TO_PROCESS.Name;
                        }
                        transferList = new TransferList()
                        {
                            Name = path,
                            Status = "Recebendo",
                            TamanhoTotal = FileSizes.FileSizeToString(ITEM_TO_PROCESS.Size),
                            TypeImage = 1,
                            TransferProgress = 0
                        };
                        TelaSincronizador.AddTransferItemList(transferList);
                        try
                        {
                            Directory.CreateDirectory(ITEM_TO_PROCESS.CounterPath);
                            // File.Create truncates an existing file to zero bytes; Dispose
                            // releases the handle at once. The count goes up, but no bytes are
                            // added to SizeProcessado.
                            File.Create(ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name).Dispose();
                            Interlocked.Increment(ref TelaSincronizador.ArquivosCount);
                            ITEM_TO_PROCESS.TransferProcessed = true;
                        }
                        catch (Exception ex)
                        {
                            await Logger.Log("Arquivo " + transferList.Name + "com 0 bytes não foi possivel criar " + ex.Message + " " + ex.InnerException?.Message);
                        }
                        // The row is removed after both success and failure, because no progress
                        // callback exists to remove it for this case.
                        TelaSincronizador.RemoveTransferItemList(transferList);
                    }
                    else if (ITEM_TO_PROCESS.TypeImage == 1 && ITEM_TO_PROCESS.Size != 0)
                    {
                        if (ITEM_TO_PROCESS.Path.EndsWith("/"))
                        {
                            path = ITEM_TO_PROCESS.Path + ITEM_TO_PROCESS.Name;
                        }
                        else
                        {
                            path = ITEM_TO_PROCESS.Path + "/" + ITEM_TO_PROCESS.Name;
                        }
                        transferList = new TransferList()
                        {
                            Name = path,
                            Status = "Recebendo",
                            TamanhoTotal = FileSizes.FileSizeToString(ITEM_TO_PROCESS.Size),
                            TypeImage = 1,
                            TransferProgress = 0
                        };
                        TelaSincronizador.AddTransferItemList(transferList);
                        var progress = new Progress<FtpProgress>(p =>
                        {
                            if (p.Progress >= 100)
                            {
                                transferList.TransferProgress = p.Progress;
                                TelaSincronizador.RemoveTransferItemList(transferList);
                            }
                            else
                            {
                                transferList.TransferProgress = p.Progress;
                            }
                        });
                        try
                        {
                            // FluentFTP takes the local path first: the download goes to a local
                            // ".tsinc" file next to the target, from the remote Path/Name.
                            // Overwrite replaces a leftover temporary file from an earlier run.
                            var status = await FtpClient.DownloadFile(ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc",
                                                                        ITEM_TO_PROCESS.Path + "/" + ITEM_TO_PROCESS.Name,
                                                                        FtpLocalExists.Overwrite, FtpVerify.Retry,
                                                                        progress, CancelationToken);
                            if (status.IsSuccess() || status == FtpStatus.Success)
                            {
                                try
                                {
                                    // The existing local file is deleted before the move because
                                    // File.Move throws when the destination already exists.
                                    // File.Delete does not throw when the file is missing.
                                    File.Delete(ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name);
                                    File.Move(ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc",
                                                    ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name);
                                    Interlocked.Increment(ref TelaSincronizador.ArquivosCount);
                                    Interlocked.Add(ref TelaSincronizador.SizeProcessado, ITEM_TO_PROCESS.Size);
                                    ITEM_TO_PROCESS.TransferProcessed = true;
                                }
                                catch (Exception ex)
                                {
                                    await Logger.Log("Nao foi possivel renomear o arquivo no ftp " + ex.Message + " " + ex.InnerException?.Message);
                                }
                            }
                        }
                        catch (FtpAuthenticationException ex)
                        {
                            await Logger.Log("***FTP Authentication Warning*** Erro de autenticação FTP: " + ex.Message + " " + ex.InnerException?.Message);
                        }
                        catch (FtpCommandException ex)
                        {
                            await Logger.Log("***FTP Command Warning*** Erro de comando FTP: " + ex.Message + " " + ex.InnerException?.Message);
                        }
                        catch (FtpException ex)
                        {
                            // On cancellation only the local temporary file is deleted, and the
                            // worker returns; the target file keeps whatever content it had
                            // before.
                            if (CancelationToken.IsCancellationRequested == true)
                            {
                                try
                                {
                                    File.Delete(ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc");
                                    return;
                                }
                                catch (Exception ex2)
                                {
                                    await Logger.Log("Erro na exclusao do arquivo " + ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc" + " " + ex2.Message + " " + ex2.InnerException?.Message);
                                }
                            }
                            else
                            {
                                await Logger.Log("***FTP Exception Warning*** Nao foi possivel receber o item " + ITEM_TO_PROCESS.Name + " motivo: " + ex.Message + " " + ex.InnerException?.Message);
                            }
                        }
                        catch (TimeoutException ex)
                        {
                            await Logger.Log("***Timeout Warning*** Erro de tempo limite: " + ex.Message + " " + ex.InnerException?.Message);
                        }
                        catch (Exception ex)
                        {
                            // A cancelled download that surfaces as a non-FTP exception gets the
                            // same cleanup, and the generic warning is logged only when no
                            // cancellation was requested.
                            if (CancelationToken.IsCancellationRequested == true)
                            {
                                try
                                {
                                    File.Delete(ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc");
                                    return;
                                }
                                catch (Exception ex2)
                                {
                                    await Logger.Log("Erro na exclusao do arquivo " + ITEM_TO_PROCESS.CounterPath + "\\" + ITEM_TO_PROCESS.Name + ".tsinc" + " " + ex2.Message + " " + ex2.InnerException?.Message);
                                }

                            }
                            else
                            {
                                await Logger.Log("***Generic Exception Warning*** Erro: " + ex.Message + " " + ex.InnerException?.Message);
                            }
                        }
                    }
                    // Reached after every handled or failed item, so the worker keeps draining the
                    // manager until RequestItem returns null.
                    ITEM_TO_PROCESS = await ManagerThread.RequestItem();
                }
                // As in the upload worker, the client is disconnected only after the loop ends,
                // and a Disconnect error is only logged.
                try
                {
                    //Finish connection thread
                    await FtpClient.Disconnect();
                }
                catch (Exception ex)
                {
                    await Logger.Log(ex.Message + " " + ex.InnerException?.Message);
                }
            }
        }
    }
}
