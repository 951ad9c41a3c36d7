using System;
using System.Globalization;
using System.Threading;
using Xunit;
using sett = VB_license.Infra.Configuracao;

namespace VB_license.Tests
{
    public class OfflineTests
    {
        private const string Limite = "Período limite de execuções offline atingido. \r\nFavor entrar em contato com o suporte.";
        private const string ErroAbrir = "Erro inesperado ao abrir o aplicativo. \r\nFavor entrar em contato com o suporte.";
        private const string ErroExecutar = "Erro inesperado ao executar o aplicativo. \r\nFavor entrar em contato com o suporte.";

        /// <summary>
        /// Invariant culture keeps the slashes literal, so this matches the stamps whatever the
        /// current culture is.
        /// </summary>
        private static readonly string Hoje = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        /// <summary>
        /// A daily counter stamped the given number of days ago, the date at position 81.
        /// </summary>
        private static string Carimbo(int diasAtras)
        {
            // The date fills positions 81 to 90. With five offline days, Carimbo(4) gives a stamp
            // on the last allowed day, and a negative argument gives a future date.
            return new string('x', 81) + DateTime.Now.AddDays(-diasAtras).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void DepoisDeUmaExecucaoOnline_GuardaDoisCarimbaEIniciaAImpressao()
        {
            Apoio.Arranjar("001", "001", "", "");
            int linhas = Apoio.LinhasImpressao().Length;

            // A first offline run after one online run shows no message, raises both counts from
            // 001 to 002 and stamps today in both daily counters.
            Assert.Empty(Apoio.Responder(() => Apoio.Chamar("OfflineConfig")));

            Assert.EndsWith(Hoje, Apoio.AguardarImpressao(linhas));
            Assert.Equal("002", sett.ExecutionCount.Substring(160, 3));
            Assert.Equal(sett.ExecutionCount, sett.ExecutionCountOther);
            Assert.Equal(Hoje, sett.DailyCounter.Substring(81, 10));
            Assert.Equal(Hoje, sett.DailyCounterOther.Substring(81, 10));
        }

        [Fact]
        public void VesperaDoFimDaJanela_AvisaEIniciaAImpressao()
        {
            Apoio.Arranjar("002", "002", Carimbo(4), Carimbo(4));
            int linhas = Apoio.LinhasImpressao().Length;

            // Four days into the five-day window the warning appears, yet the print application
            // still starts.
            Assert.Equal(new[] { "Seu período limite de execuções offline expira amanhã. \r\nExecute o aplicativo acessando a internet ou entre em contato com o suporte." },
                Apoio.Responder(() => Apoio.Chamar("OfflineConfig")));

            Assert.EndsWith(Hoje, Apoio.AguardarImpressao(linhas));
        }

        [Theory]
        [InlineData("009", "009", 0, 0, false, Limite)]        // the run limit (010) is reached
        [InlineData("002", "002", 0, 1, false, ErroAbrir)]     // the daily stamps differ
        [InlineData("002", "002", 5, 5, false, Limite)]        // the five offline days have passed
        [InlineData("002", "002", -1, -1, false, ErroAbrir)]   // the clock is earlier than the stamp
        [InlineData("002", "002", 0, 0, true, ErroExecutar)]   // config and registry offline days differ
        [InlineData("003", "002", 0, 0, false, ErroExecutar)]  // the config count is above the registry's
        public void Recusa_MostraAMensagemENaoIniciaNada(string contagem, string contagemOutra, int diasAtras, int diasAtrasOutro, bool diasOfflineDiferem, string mensagem)
        {
            Apoio.Arranjar(contagem, contagemOutra, Carimbo(diasAtras), Carimbo(diasAtrasOutro));
            if (diasOfflineDiferem)
            {
                // Appending one character makes the config and registry offline-day strings differ
                // while the counts and stamps stay valid.
                sett.DiasOfflineOther = sett.DiasOffline + "x";
            }
            int linhas = Apoio.LinhasImpressao().Length;

            Assert.Equal(new[] { mensagem }, Apoio.Responder(() => Apoio.Chamar("OfflineConfig")));

            Thread.Sleep(500);
            Assert.Equal(linhas, Apoio.LinhasImpressao().Length);
        }
    }
}
