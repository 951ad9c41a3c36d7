using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using license_library.standard.Models.License;
using Xunit;
using sett = VB_license.Infra.Configuracao;

namespace VB_license.Tests
{
    public class LicencaTests
    {
        private static LicenseValidationResult Validar(out System.Collections.Generic.List<string> mensagens)
        {
            // Resets Program's count of invalid-credential answers so each call starts from zero.
            // The task is awaited through Result inside Responder so that its dialogs get
            // answered.
            Apoio.Definir("invalidCredentialsCount", 0);
            LicenseValidationResult resultado = null;
            mensagens = Apoio.Responder(() => resultado = ((Task<LicenseValidationResult>)Apoio.Chamar("PodeAbriroSoftware")).Result);
            return resultado;
        }

        [Fact]
        public void ServidorRecusa_CnpjMalformadoLimpaCredenciais_CnpjValidoMostraARecusa()
        {
            // Port 0 lets the system pick a free port, and the listener is stopped again so the
            // server script can bind that number.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            int porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();

            using (var servidor = Process.Start(new ProcessStartInfo("python3", "\"" + Apoio.Stubs + "/license-server.py\" " + porta) { UseShellExecute = false }))
            {
                try
                {
                    sett.LicenseEndpoint = "http://localhost:" + porta + "/";
                    // Waits up to 50 tries of 100 ms, about five seconds, until the server accepts
                    // connections.
                    for (int i = 0; i < 50; i++)
                    {
                        try { new TcpClient("127.0.0.1", porta).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
                    }
                    int linhasAntes = Apoio.LinhasImpressao().Length;

                    // A three-digit CNPJ brings the invalid-credentials message. Answering OK to
                    // the retry question still ends with no success and both credentials emptied.
                    sett.Cnpj = "123";
                    sett.AccessKey = "chave";
                    var resultado = Validar(out var mensagens);

                    Assert.False(resultado.Success);
                    Assert.Equal(new[] { "Usuário ou Senha Inválidos", "Deseja tentar novamente?" }, mensagens);
                    Assert.Equal("", sett.Cnpj);
                    Assert.Equal("", sett.AccessKey);

                    // A 14-digit CNPJ is refused with a message naming the CNPJ, family and
                    // product, and the credentials are kept.
                    sett.Cnpj = "12345678901234";
                    sett.AccessKey = "chave";
                    resultado = Validar(out mensagens);

                    Assert.False(resultado.Success);
                    Assert.Equal(new[] { "Licença recusada para o CNPJ 12345678901234, família 001, produto 001." }, mensagens);
                    Assert.Equal("12345678901234", sett.Cnpj);
                    Assert.Equal(linhasAntes, Apoio.LinhasImpressao().Length);
                }
                finally
                {
                    // Killing the server here leaves the endpoint pointing at a closed port for
                    // the offline part below.
                    servidor.Kill();
                    servidor.WaitForExit();
                }
            }

            // No server listening: the offline path runs, and a count never set online gets the
            // welcome message, keeps 000 and starts nothing.
            Apoio.Arranjar("000", "000", "", "");
            int linhas = Apoio.LinhasImpressao().Length;

            Validar(out var semServidor);

            Assert.Equal(new[] { "Seja Bem-vindo ao nosso aplicativo! \r\nFavor faça a primeira execução com acesso a internet." }, semServidor);
            Assert.Equal("000", sett.ExecutionCount.Substring(160, 3));
            Assert.Equal(linhas, Apoio.LinhasImpressao().Length);
        }
    }
}
