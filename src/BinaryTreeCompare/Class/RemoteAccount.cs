using FluentFTP;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace BinaryTreeCompare.Class
{
    /// <summary>
    /// Conta FTP da nuvem do usuario, recebida como primeiro argumento do programa (JSON em base64)
    /// </summary>
    public class RemoteAccount
    {
        public string Host { get; set; }

        public int Port { get; set; } = 21;

        public string User { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Pasta do FTP mostrada ao conectar
        /// </summary>
        public string InitialFolder { get; set; }

        /// <summary>
        /// Espaco livre na nuvem, em bytes
        /// </summary>
        public long EspacoLivre { get; set; }

        public bool TamanhoLimitado { get; set; }

        public static RemoteAccount DeserializeFromJson(string json)
        {
            return JsonConvert.DeserializeObject<RemoteAccount>(json);
        }

        /// <summary>
        /// Cria um cliente FTP (ainda desconectado) para a conta
        /// </summary>
        public Task<AsyncFtpClient> FTPConfigureAsync()
        {
            return Task.FromResult(new AsyncFtpClient(Host, User, Password, Port));
        }
    }
}
