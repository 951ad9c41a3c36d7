using System;
using System.Windows.Forms;
using sett = VB_license.Infra.Configuracao;

namespace VB_license.Forms
{
    /// <summary>
    /// Registration dialog: asks for the CNPJ and the access key and saves both through sett.
    /// </summary>
    public partial class FrmSplashLicense : Form
    {
        public FrmSplashLicense()
        {
            InitializeComponent();
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtCnpj.Text) || string.IsNullOrEmpty(txtAccessKey.Text))
            {
                MessageBox.Show("Preencha o CNPJ e a chave de acesso.", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            sett.Cnpj = txtCnpj.Text;
            sett.AccessKey = txtAccessKey.Text;
            Close();
        }
    }
}
