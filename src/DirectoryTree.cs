/*
 * Builds an in-memory tree of DirectoryNode folders holding Archive file entries, either from the
 * local disk or from an FTP server through FluentFTP, and then reports on it. CreateAsync is the
 * only way to get an instance: it makes the root node and passes it to a recursive builder that
 * adds subfolders and files depth-first. The remote builders share one AsyncFtpClient field, which
 * is created from Program.SOSCloud on first use and reconnected whenever it is found disconnected.
 * Listing failures set exceptionOccurred and are logged or shown instead of thrown, so callers
 * must check that flag; cancellation still propagates.
 */
using BinaryTreeCompare;
using BinaryTreeCompare.Class;
using BinaryTreeCompare.Tree;
using FluentFTP;
using FluentFTP.Helpers;
using DalleRex.Properties;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

public class DirectoryTree
{
	// Raiz da árvore
	public DirectoryNode Root { get; set; }
	/// <summary>
	/// Set to true when any listing fails, which leaves part of the tree missing; nothing in this
	/// class resets it.
	/// </summary>
	public bool exceptionOccurred;
	private RemoteAccount SOSCloud;
	private AsyncFtpClient? clientAccount;
	private DirectoryTree() { }


	// Método para criar a árvore de forma assíncrona
	public static async Task<DirectoryTree> CreateAsync(string rootPath, bool localDir, CancellationToken token)
	{
		var tree = new DirectoryTree();
		
		if (localDir)
		{
			tree.Root = new DirectoryNode(new DirectoryInfo(rootPath).Name, new DirectoryInfo(rootPath).LastWriteTime, rootPath, null, DirectoryNode.NodeType.Folder, "");
			tree.BuildLocalTree(tree.Root, rootPath, token);
		}
		else
		{
			string newRootPath = rootPath;
			// Reduces an FTP path to the root folder's bare name: for "/backup/site/",
			// GetDirectoryName drops the empty last segment, GetFileName leaves "site", and
			// RemoveBar strips any remaining slashes. A path without "/" is used as the name
			// unchanged.
			if (newRootPath.Contains("/"))
			{
				newRootPath = Path.GetDirectoryName(newRootPath);
				newRootPath = Path.GetFileName(newRootPath);
				newRootPath = tree.RemoveBar(newRootPath);
			}
			tree.Root = new DirectoryNode(newRootPath, await tree.GetRemoteRootDateTime(newRootPath, rootPath), rootPath, null, DirectoryNode.NodeType.Folder, "");
			await tree.BuildRemoteTree(tree.Root, rootPath, token);
		}


		return tree;
	}

	private async Task<DateTime> GetRemoteRootDateTime(string nameRoot, string rootPath)
    {
		Exception? exception = null;
        if (clientAccount == null)
        {
			SOSCloud = Program.SOSCloud;
			clientAccount = await SOSCloud.FTPConfigureAsync();
        }       
		if (clientAccount != null)
		{
			if (!clientAccount.IsConnected)
			{
				// If Connect fails and the client is disposed, a fresh client is configured and
				// Connect is tried once more; otherwise the error is only logged.
				try
				{
					await clientAccount.Connect();
				}
				catch (Exception e)
				{
					exception = e;
				}
				if (exception != null)
				{
					if (clientAccount.IsDisposed)
					{
						SOSCloud = Program.SOSCloud;
						clientAccount = await SOSCloud.FTPConfigureAsync();
						try
						{
							await clientAccount.Connect();
						}
						catch (Exception e)
						{
							await Logger.Log("Erro na conexao" + e.Message);
						}
					}
					else
					{
						await Logger.Log(exception.Message ?? "");
					}
				}
				exception = null;
			}
		}
		try
		{
			// The root's modified time is read from its entry in the parent folder's listing,
			// matched by directory type and name.
			FtpListItem[] items = await clientAccount.GetListing(rootPath.GetFtpDirectoryName(), FtpListOption.AllFiles, CancellationToken.None);
			foreach (var item in items)
			{

				if (item.Type == FtpObjectType.Directory && item.Name == nameRoot)
				{
					// Returning here skips the Disconnect below, so the connection stays open for
					// BuildRemoteTree; with no match the result is DateTime.MinValue.
					return item.Modified;
				}
			}
		}
		catch (Exception error)
        {
			exceptionOccurred = true;
			await Logger.Log("Erro ao listar raiz da arvore: " + error.Message + error.InnerException?.Message);
		}
		await clientAccount.Disconnect();
		return DateTime.MinValue;
	}

	/// <summary>
	/// Null becomes an empty string; "//" is removed before "/", so "a//b/" yields "ab".
	/// </summary>
	private string RemoveBar(string path)
	{
		if (path != null)
		{
			path = path.Replace("//", "");
			path = path.Replace("/", "");
		}
		else if (path == null)
		{
			path = "";
		}
		return path;

	}

	// Método privado para construir a árvore de forma assíncrona
	private async Task BuildRemoteTree(DirectoryNode node, string path, CancellationToken token)
	{
		Exception? exception = null;
		if (clientAccount == null)
        {
			SOSCloud = Program.SOSCloud;
			clientAccount = await SOSCloud.FTPConfigureAsync();
        }
		if (clientAccount != null)
		{
			if (!clientAccount.IsConnected)
			{
				try
				{
					await clientAccount.Connect();
				}
				catch (Exception e)
				{
					exception = e;
				}
				if (exception != null)
				{
					if (clientAccount.IsDisposed)
					{
						SOSCloud = Program.SOSCloud;
						clientAccount = await SOSCloud.FTPConfigureAsync();
						try
						{
							await clientAccount.Connect();
						}
						catch (Exception e)
						{
							await Logger.Log("Erro na conexao" + e.Message);
						}
					}
					else
					{
						await Logger.Log(exception.Message ?? "");
					}
				}
				exception = null;
			}
		}
		
		try
		{
			try
			{
				// Lista todos os subdiretórios e arquivos no caminho fornecido
				var items = await clientAccount.GetListing(path, FtpListOption.AllFiles,token);
				foreach (var item in items)
				{
					// A cancel is checked for each item; the catch below logs it and rethrows it,
					// unlike other errors.
					token.ThrowIfCancellationRequested();
					if (item.Type == FtpObjectType.File)
					{
						// Files store the listed folder as Path, while subfolders store their full
						// name; every entry starts as NaoExisteNaOutraLista with TypeImage 1.
						Archive archive = new Archive
						{
							Name = item.Name,
							Path = path,
							DateModified = item.Modified,
							Size = item.Size,
							TypeImage = 1,
							TypeCompare = ItemBase.Type.NaoExisteNaOutraLista,
						};
						node.AddFile(archive);
					}
					else if (item.Type == FtpObjectType.Directory)
					{
						DirectoryNode subDirNode = new DirectoryNode(new DirectoryInfo(item.FullName).Name, item.Modified, item.FullName, node, DirectoryNode.NodeType.Folder, "");
						node.AddSubDirectory(subDirNode);
						// The inner call disconnects in its finally, so the next sibling's
						// recursion reconnects through the IsConnected check at the top.
						await BuildRemoteTree(subDirNode, item.FullName, token);
					}
				}
			}
			catch (OperationCanceledException e)
			{
				await Logger.Log("Operação cancelada pelo usuário.");
				throw;
			}
			catch (Exception error)
			{
				// Other failures end only this level: items already added stay, and the parent
				// keeps looping over its own listing.
				exceptionOccurred = true;
				await Logger.Log("Erro ao listar: " + error.Message + error.InnerException?.Message);
				return;
			}
		}
		finally
		{
			await clientAccount.Disconnect();
		}
	}

	private void BuildLocalTree(DirectoryNode node, string path, CancellationToken token)
	{
		string[] directories;

		token.ThrowIfCancellationRequested();
		try
		{
			directories = Directory.GetDirectories(path);
		}
		catch (Exception ex)
		{
			exceptionOccurred = true;
			// If the folder can't be listed, the node stays empty and the log task is not awaited.
			Logger.Log(ex.Message);
			return;
		}

		string[] files;
		// Subfolders are recursed before this folder's files are read.
		foreach (var directory in directories)
		{
			token.ThrowIfCancellationRequested();
			DirectoryNode subDirNode = new DirectoryNode(new DirectoryInfo(directory).Name, new DirectoryInfo(directory).LastWriteTime, directory, node, DirectoryNode.NodeType.Folder, "");
			node.AddSubDirectory(subDirNode);
			BuildLocalTree(subDirNode, directory, token);
		}

		try
		{
			files = Directory.GetFiles(path);
		}
		catch (Exception error)
		{
			exceptionOccurred = true;

			// A failure here shows a message box instead of logging and leaves the node with
			// subfolders but no files.
			MessageBox.Show(error.Message);
			return;
		}

		// Adiciona arquivos do diretório atual como filhos do nó atual
		foreach (var file in files)
		{
			token.ThrowIfCancellationRequested();
			FileInfo fileInfo = new FileInfo(file);
			Archive archive = new Archive
			{
				Name = fileInfo.Name,
				Path = path,
				DateModified = fileInfo.LastWriteTime,
				Size = fileInfo.Length,
				TypeImage = 1,
				TypeCompare = ItemBase.Type.NaoExisteNaOutraLista,
			};
			node.AddFile(archive);
		}
	}
			
	public async Task PrintTree(DirectoryNode node, string espacamento = "")
	{
		// Each level indents by two more spaces; the file count line follows that node's file
		// lines.
		await Logger.Log($"{espacamento}- {node.Name} ({node.TypeNode})");
		foreach (Archive archive in node.Files)
		{
			await Logger.Log($"{espacamento}  - {archive.Name} - Resultado da comparacao {archive.TypeCompare.GetString()}");

		}
		await Logger.Log($"Quantidade de arquivos: {node.Files.Count}");
		foreach (DirectoryNode subDir in node.SubDirectories)
		{
			await PrintTree(subDir, espacamento + "  ");
		}


	}
	/// <summary>
	/// Sums Archive.Size over the whole subtree through one accumulator passed by ref; for example,
	/// files of 10 and 20 bytes plus a subfolder file of 5 bytes give 35.
	/// </summary>
	public long TreeSize(DirectoryNode node)
	{
		long bytes = 0;
		CalculateTreeSize(node, ref bytes);
		return bytes;
	}

	private void CalculateTreeSize(DirectoryNode node, ref long bytes)
	{
		foreach (Archive file in node.Files)
		{
			bytes += file.Size;
		}
		foreach (DirectoryNode subDir in node.SubDirectories)
		{
			CalculateTreeSize(subDir, ref bytes);
		}
	}

}
