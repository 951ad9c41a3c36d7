/*
 * Shows the registration dialog and clicks Confirmar twice, first with the access key empty and
 * then with both fields filled.
 */
using System.Windows.Forms;
using VB_license.Forms;
using Xunit;
using sett = VB_license.Infra.Configuracao;

namespace VB_license.Tests
{
    public class RegistroTests
    {
        [Fact]
        public void ConfirmarSalvaOQueFoiDigitado_ComCampoVazioNaoSalvaEFicaAberto()
        {
            sett.Cnpj = "";
            sett.AccessKey = "";

            using (var form = new FrmSplashLicense())
            {
                form.Show();
                // Controls are looked up by their designer names.
                var confirmar = (Button)form.Controls["btnConfirmar"];
                form.Controls["txtCnpj"].Text = "12345678901234";

                // With one field empty, the warning is answered and the form stays open with
                // nothing saved.
                var mensagens = Apoio.Responder(confirmar.PerformClick);

                Assert.Equal(new[] { "Preencha o CNPJ e a chave de acesso." }, mensagens);
                Assert.True(form.Visible);
                Assert.Equal("", sett.Cnpj);

                form.Controls["txtAccessKey"].Text = "chave";
                // No dialog is expected here, so the click runs without Responder, and Close hides
                // the form.
                confirmar.PerformClick();

                Assert.False(form.Visible);
                Assert.Equal("12345678901234", sett.Cnpj);
                Assert.Equal("chave", sett.AccessKey);
            }
        }
    }
}
