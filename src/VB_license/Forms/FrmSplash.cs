using System;
using System.Windows.Forms;

namespace VB_license.Forms
{
    /// <summary>
    /// Splash shown before the print application starts: the logo and the licence expiry date.
    /// It closes itself when tmrFechar ticks.
    /// </summary>
    public partial class FrmSplash : Form
    {
        public FrmSplash(string dataValidade)
        {
            InitializeComponent();
            lblValidade.Text = "Licença válida até " + dataValidade;
        }

        private void tmrFechar_Tick(object sender, EventArgs e)
        {
            tmrFechar.Stop();
            Close();
        }
    }
}
