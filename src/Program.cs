/*
 * Decodes the first command-line argument from Base64 to UTF-8 JSON, deserializes it into the
 * shared static RemoteAccount, logs its free space and host, then opens the main Windows Forms
 * window. Decoding and deserialization errors are printed and startup continues; with no argument
 * it exits before any window opens.
 */
using BinaryTreeCompare.Class;
using System.Text;

namespace BinaryTreeCompare
{
	public static class Program
    {
        /// <summary>
        /// Assigned in Main before the form opens; stays null if deserialization throws.
        /// </summary>
        public static RemoteAccount SOSCloud;

		[STAThread]
		static void Main(string[] args)
		{
            Logger.Log("Iniciando aplicacao");
            if (args.Length == 0)
            {
                Logger.Log("Nenhum argumento fornecido.");
                return;
            }
            string strJson = args[0];
            Console.WriteLine("String original: " + strJson);

            // Stays empty when the argument is not valid Base64, so deserialization still runs, on
            // an empty string.
            string jsonTreated = string.Empty;
            try
            {
                byte[] bytesBase64 = Convert.FromBase64String(strJson);
                jsonTreated = Encoding.UTF8.GetString(bytesBase64);
                Console.WriteLine("String base64: " + BitConverter.ToString(bytesBase64));
                Console.WriteLine("String decodificada: " + jsonTreated);
            }
            catch (FormatException e)
            {
                Console.WriteLine("Erro: A string fornecida não é uma Base64 válida.");
                Console.WriteLine(e.Message);
            }
            try
            {
                SOSCloud = RemoteAccount.DeserializeFromJson(jsonTreated);
                Logger.Log($"SOS Cloud disponivel - espaco disponivel em cloud: {SOSCloud.EspacoLivre} - {SOSCloud.Host}");
            }
            catch (Exception e)
            {
                Console.WriteLine("Erro ao desserializar o JSON: " + e.Message);
            }
            ApplicationConfiguration.Initialize();
			Application.Run(new FormPrincipal());
		}
	}
}
