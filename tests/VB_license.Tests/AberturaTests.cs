using System;
using license_library.standard.Models.License;
using Xunit;
using sett = VB_license.Infra.Configuracao;

namespace VB_license.Tests
{
    public class AberturaTests
    {
        [Fact]
        public void AbrirSoftware_GuardaOsContadoresEIniciaAImpressao_CaminhoVazioNaoIniciaNada()
        {
            // Both stamps start non-empty so the test can see that a successful opening clears
            // them.
            sett.DailyCounter = "carimbo";
            sett.DailyCounterOther = "carimbo";
            sett.PathPrintLite = Apoio.PrintApp;
            var resultado = new LicenseValidationResult { Success = true, OfflineDays = 7, EmergencyDays = 5, DataValidade = new DateTime(2027, 1, 31) };
            int linhasAntes = Apoio.LinhasImpressao().Length;

            Assert.Empty(Apoio.Responder(() => Apoio.Chamar("AbrirSoftware", resultado)));

            Assert.EndsWith("31/01/202705", Apoio.AguardarImpressao(linhasAntes));
            Assert.Equal("007", sett.DiasOffline.Substring(9, 3));
            Assert.Equal(sett.DiasOffline, sett.DiasOfflineOther);
            Assert.Equal("001", sett.ExecutionCount.Substring(160, 3));
            Assert.Equal(sett.ExecutionCount, sett.ExecutionCountOther);
            Assert.Equal("", sett.DailyCounter);
            Assert.Equal("", sett.DailyCounterOther);

            sett.PathPrintLite = "";
            linhasAntes = Apoio.LinhasImpressao().Length;

            Assert.Equal(new[] { "Diretório do aplicativo não foi preenchido!" }, Apoio.Responder(() => Apoio.Chamar("AbrirSoftware", resultado)));
            Assert.Equal(linhasAntes, Apoio.LinhasImpressao().Length);
        }
    }
}
