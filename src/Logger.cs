/*
 * Appends timestamped lines to DalleRex.log in the working directory, serializing writers with a
 * one-slot SemaphoreSlim so concurrent async calls don't collide on the file. Write failures are
 * shown in a message box instead of thrown.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

public static class Logger
{
    private static readonly string logFilePath;
    private static readonly SemaphoreSlim mutex;

    static Logger()
    {
        logFilePath = "DalleRex.log";
        mutex = new SemaphoreSlim(1, 1);
        if (!File.Exists(logFilePath))
        {
            using (File.Create(logFilePath))
            {
            }
        }
    }

    public static async Task Log(string message)
    {
        try
        {
            await mutex.WaitAsync();
            try
            {
                // Recreated in case the file was deleted after the static constructor ran.
                if (!File.Exists(logFilePath))
                {
                    using (File.Create(logFilePath))
                    {
                        // O arquivo é criado e fechado imediatamente
                    }
                }
                using (StreamWriter sw = new StreamWriter(logFilePath, true))
                {
                    await sw.WriteLineAsync($"{DateTime.Now} - DalleRex: {message}");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // The finally still releases the semaphore after this return.
                return;
            }
            finally
            {
                mutex.Release();
            }
        }
        catch (Exception e)
        {
            MessageBox.Show("Erro ao escrever no arquivo de log: " + e.Message);
        }
    }
}
