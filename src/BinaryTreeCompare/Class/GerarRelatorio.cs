/*
 * Writes a sync report by appending a timestamped header to a text file, then walking the
 * directory tree depth-first and writing the full path of each file whose TransferProcessed flag
 * is set. Each line is appended by EscreveNoRelatorio, which creates the file if needed and shows
 * any I/O error in a message box instead of throwing.
 */
using BinaryTreeCompare.Tree;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BinaryTreeCompare.Class
{
    public static class GerarRelatorio
    {
        /// <summary>
        /// A relative path, so File APIs resolve it against the process's current working
        /// directory.
        /// </summary>
        private static readonly string logFilePath = "RelatorioSincronizador.txt";

        public static void Gerar(DirectoryTree tree)
        {
            if (!File.Exists(logFilePath))
            {
                // The using disposes the new stream at once, releasing the handle so later
                // StreamWriter appends can open the file.
                using var sw = File.Create(logFilePath);
            }

            EscreveNoRelatorio($"---Arquivos sincronizados--- ({DateTime.Now})");
            Gerar(tree.Root);
        }

        /// <summary>
        /// Visits this node's files before recursing into each subdirectory, so parent files are
        /// listed ahead of nested ones.
        /// </summary>
        static async void Gerar(DirectoryNode node)
        {
            foreach (var n in node.Files)
            {
                if (n.TransferProcessed == true)
                {
                    // A colon marks a drive-style path, which gets a trailing backslash; any other
                    // path gets a forward slash. For example "C:\dados" becomes "C:\dados\" and
                    // "/srv/x" becomes "/srv/x/". The change is stored back into n.Path on the
                    // item itself.
                    if (n.Path.Contains(":"))
                    {
                        if (n.Path.EndsWith("\\") == false)
                            n.Path += "\\";
                    }
                    else
                    {
                        if (n.Path.EndsWith("/") == false)
                            n.Path += "/";
                    }
                    await EscreveNoRelatorio(n.Path + n.Name);
                }
            }

            foreach (var n in node.SubDirectories)
            {
                Gerar(n);
            }
        }

        static async Task EscreveNoRelatorio(string msg)
        {
            try
            {
                // Verifica se o arquivo de log existe, se não existir, cria ele
                if (!File.Exists(logFilePath))
                {
                    using FileStream fs = File.Create(logFilePath);
                }
                // Escreve a mensagem de log no arquivo
                try
                {
                    // The second argument true opens the file in append mode, so each message is
                    // added after earlier report lines.
                    using (StreamWriter sw = new StreamWriter(logFilePath, true))
                    {
                        await sw.WriteLineAsync(msg);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Caso ocorra algum erro, exibe a mensagem de erro na tela
                MessageBox.Show($"Erro ao escrever no arquivo de log: " + ex.Message);
            }
        }
    }
}
