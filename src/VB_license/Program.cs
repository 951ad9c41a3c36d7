/*
 * Checks the license before starting an external application and passing it a generated argument
 * string. Main blocks on the async validation. An online success resets the execution counters in
 * the configuration file and the registry, then launches the application. Any other exception
 * during validation switches to an offline path instead. That path cross-checks the values kept in
 * both stores, raises the execution count, and launches only while the count and the days since a
 * recorded date stay under limits read from configuration strings. All counters are fixed-width
 * digit fields at set positions inside longer stored strings.
 */
using System;
using System.Windows.Forms;
using VB_license.Properties;
using sett = VB_license.Infra.Configuracao;
using license_library.standard;
using System.Diagnostics;
using VB_license.Forms;
using System.Globalization;
using license_library.standard.Models.License;
using VB_license.LicenseUtil;
using System.Threading.Tasks;

namespace VB_license
{
    static class Program
    {
        /// <summary>
        /// Counts wrong-credential answers across the recursive retries of PodeAbriroSoftware. The
        /// third one ends the retries.
        /// </summary>
        private static int invalidCredentialsCount = 0;
        /// <summary>
        /// These are read once at startup, so OfflineConfig and AbrirSoftwareNoNetWork build their
        /// updates from these snapshots and not from values saved later in the run.
        /// </summary>
        private static string executionCount = sett.ExecutionCount;
        private static string executionCountOther = sett.ExecutionCountOther;
        private static string exeFragment;
        /// <summary>
        /// OfflineConfig loads both counts from positions 160-162 of the strings read at startup.
        /// AbrirSoftware sets them to 1.
        /// </summary>
        private static int valorExecution;
        private static string exeFragmentOther;
        private static int valorExecutionOther;
        private static int diasOffline;
        private static string permissaoOfflineCount = sett.DiasOffline;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // .Result blocks the STA thread until validation finishes, including every retry and
            // dialog.
            var resultadoValidacao = PodeAbriroSoftware().Result;

            if (resultadoValidacao.Success)
            {
                // A success that carries a description shows it as an information message first,
                // then launches the same way.
                if (resultadoValidacao.Descricao == null)
                {
                    AbrirSoftware(resultadoValidacao);
                }
                else
                {
                    MessageBox.Show(resultadoValidacao.Descricao, "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    AbrirSoftware(resultadoValidacao);
                }
            }
            else
            {
                Application.Exit();
                return;
            }
        }

        private static async Task<LicenseValidationResult> PodeAbriroSoftware()
        {
            // When either credential is empty, the FrmSplashLicense dialog opens modally first.
            // The lines below read the credentials from the configuration again, after the dialog
            // closes.
            if (string.IsNullOrEmpty(sett.Cnpj) || string.IsNullOrEmpty(sett.AccessKey))
            {
                new FrmSplashLicense().ShowDialog();
            }

            // The library gets the endpoint and credentials before InitializeLibrary runs inside
            // the try block.
            license_library.standard.Main.SetEndpoint(sett.LicenseEndpoint);
            license_library.standard.Main.SetCNPJ(sett.Cnpj);
            license_library.standard.Main.SetAccessKey(sett.AccessKey);

            LicenseValidationResult result;

            try
            {
                license_library.standard.Main.InitializeLibrary();
                //validaçao
                var sequencia = sett.ParameterFamiliaProduto.ToString();

                LicenseValidationParamter validation = new LicenseValidationParamter();
                validation.Familia = sequencia.Substring(9, 3); //sequencia da familia dentro da palavra
                validation.Produto = sequencia.Substring(28, 3); //sequencia do produto dentro da palavra

                // The session identifies this machine by host name, IP address, MAC address and
                // the volume-serial machine key.
                var session = new SessionParameter
                {
                    Hostname = Environment.MachineName,
                    Ip = License.GetIpAddress(),
                    Mac = License.GetMacAddress(),
                    keyLicense = License.MachineKey(),
                    Status = true
                };

                var result2 = license_library.standard.License.LicenseManager.Validar(validation, session);

                // A failure with no description is treated as bad credentials. Both credentials
                // are cleared in the configuration file, so a retry through the recursion finds
                // them empty and shows the credential form again.
                if (!result2.Success && result2.Descricao == null)
                {
                    MessageBox.Show("Usuário ou Senha Inválidos", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    sett.Cnpj = "";
                    sett.AccessKey = "";
                    invalidCredentialsCount++;

                    if (invalidCredentialsCount == 3)
                    {
                        Application.Exit();
                    }
                    else
                    {
                        DialogResult result3 = MessageBox.Show("Deseja tentar novamente?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (result3 == DialogResult.Yes)
                        {
                            // Chamada recursiva para verificar novamente a licença
                            return await PodeAbriroSoftware();
                        }
                        else
                        {
                            // Encerra o programa se o usuário escolher "Não"
                            Application.Exit();
                        }
                    }
                }

                // Other failures show the library's description and the failed result is still
                // returned, so Main starts nothing.
                if (!result2.Success)
                {
                    MessageBox.Show(result2.Descricao, "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                result = result2;
            }
            catch (license_library.standard.Models.Exceptions.UsuarioSenhaInvalidoException)
            {
                // When the library signals bad credentials by exception, the handling is the same
                // as for the failure with no description above.
                MessageBox.Show("Usuário ou Senha Inválidos", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                sett.Cnpj = "";
                sett.AccessKey = "";
                invalidCredentialsCount++;

                if (invalidCredentialsCount == 3)
                {
                    Application.Exit();
                }
                else
                {
                    DialogResult result3 = MessageBox.Show("Deseja tentar novamente?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result3 == DialogResult.Yes)
                    {
                        // Chamada recursiva para verificar novamente a licença
                        return await PodeAbriroSoftware();
                    }
                    else
                    {
                        // Encerra o programa se o usuário escolher "Não"
                        Application.Exit();
                    }
                }
                result = await Task.FromResult(new LicenseValidationResult());
            }
            catch
            {
                // Any other exception switches to the offline check, which launches the
                // application itself when its checks pass. A new empty result then goes back to
                // Main.
                OfflineConfig();
                result = await Task.FromResult(new LicenseValidationResult());
            }

            return result;
        }

        private static void AbrirSoftware(LicenseValidationResult resultadoValidacao)
        {
            // The emergency days end the argument string as two digits.
            int emergencyDaysValue = resultadoValidacao.EmergencyDays;

            string diasOfflineAnterior = sett.DiasOffline;

            if (diasOfflineAnterior.Length >= 12)
            {
                diasOffline = int.Parse(diasOfflineAnterior.Substring(9, 3));
            }

            diasOffline = resultadoValidacao.OfflineDays;

            // The stored DiasOffline keeps the offline-day limit as three digits at characters
            // 9-11. Here the server's OfflineDays is spliced in with format D3, so 7 becomes
            // "007". The same text goes to the configuration file and the registry, so
            // OfflineConfig later finds the two equal. The stored string must be at least 12
            // characters long.
            string diasOfflineAtualizados = diasOfflineAnterior.Substring(0, 9) + diasOffline.ToString("D3") + diasOfflineAnterior.Substring(12);

            sett.DiasOffline = diasOfflineAtualizados;

            sett.DiasOfflineOther = diasOfflineAtualizados;

            // The invariant culture keeps the dd/MM/yyyy slashes, and this same text goes to the
            // splash form and the argument string.
            var expirationDateFormatted = resultadoValidacao.DataValidade.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            string executionCountAnterior = sett.ExecutionCount;

            if (executionCountAnterior.Length >= 12)
            {
                valorExecution = int.Parse(executionCountAnterior.Substring(160, 3));
            }

            valorExecution = 1;
            
            valorExecutionOther = 1;

            // The count is written as "001" at characters 160-162, so the next offline start
            // begins from 1. The stored string must be at least 163 characters long.
            string ExecutionCountAtualizados = executionCountAnterior.Substring(0, 160) + valorExecution.ToString("D3") + executionCountAnterior.Substring(163);

            sett.ExecutionCount = ExecutionCountAtualizados;
            sett.ExecutionCountOther = ExecutionCountAtualizados;

            // With the daily counters cleared, the first offline start after this one, whose count
            // reaches 2, writes fresh dated values.
            sett.DailyCounter = "";
            sett.DailyCounterOther = "";

            var sequencia = sett.ParameterFamiliaProduto.ToString();

            LicenseValidationParamter validation = new LicenseValidationParamter();
            validation.Familia = sequencia.Substring(9, 3); //sequencia da familia dentro da palavra
            validation.Produto = sequencia.Substring(28, 3); //sequencia do produto dentro da palavra

            SessionParameter session = new SessionParameter();
            session.keyLicense = License.MachineKey();
            session.Status = true;
            // The splash dialog is modal, so the application starts only after it closes.
            new FrmSplash(expirationDateFormatted).ShowDialog();

            var parametroAppPrintLite = sett.ParameterAppConfig;

            // These are fixed-position slices of ParameterAppConfig, which must be at least 413
            // characters long.
            string codCliente = parametroAppPrintLite.Substring(46, 4);
            string codAplicativo = parametroAppPrintLite.Substring(60, 3);
            string chaveCript01 = parametroAppPrintLite.Substring(158, 4);
            string chaveCript02 = parametroAppPrintLite.Substring(295, 4);
            string chaveCript03 = parametroAppPrintLite.Substring(409, 4);

            var pathPrintLite = sett.PathPrintLite;

            // The format "yyy" yields the full year, and Substring(1, 3) keeps its last three
            // digits. The order is client code, year digits, application code, month, key 1, day,
            // key 2, month, day, key 3, expiry date and two-digit emergency days.
            string connectString = codCliente + DateTime.Now.ToString("yyy").Substring(1, 3) + codAplicativo +

                DateTime.Now.ToString("MM") + chaveCript01 + DateTime.Now.ToString("dd") + chaveCript02 + DateTime.Now.ToString("MM") +

                DateTime.Now.ToString("dd") + chaveCript03 + expirationDateFormatted + emergencyDaysValue.ToString("00");

            try
            {
                Process.Start(pathPrintLite, connectString);
            }
            catch
            {
                // Any Process.Start failure lands here, and an empty path gets its own message.
                if (string.IsNullOrEmpty(pathPrintLite))
                {
                    MessageBox.Show("Diretório do aplicativo não foi preenchido!", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                MessageBox.Show("Não foi possível encontrar o aplicativo no diretório: \r\n" + pathPrintLite, "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Stops without launching when the configuration and registry copies of DiasOffline
        /// differ, or when the configuration execution count is ahead of the registry one.
        /// Otherwise it takes the larger count, adds one, stores it in both places and moves on to
        /// AbrirSoftwareNoNetWork.
        /// </summary>
        private static void OfflineConfig()
        {
            if (sett.DiasOffline.ToString() != sett.DiasOfflineOther.ToString())
            {
                if (MessageBox.Show("Erro inesperado ao executar o aplicativo. \r\nFavor entrar em contato com o suporte.", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                {
                    Application.Exit();
                    return;
                }
            }
            else
            {
                // Both counts come from the startup snapshots, as three digits at characters
                // 160-162.
                exeFragment = executionCount.Substring(160, 3);
                exeFragmentOther = executionCountOther.Substring(160, 3);
                valorExecution = int.Parse(exeFragment);
                valorExecutionOther = int.Parse(exeFragmentOther);

                if (valorExecution > valorExecutionOther)
                {
                    if (MessageBox.Show("Erro inesperado ao executar o aplicativo. \r\nFavor entrar em contato com o suporte.", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                    {
                        Application.Exit();
                        return;
                    }
                }

                // If the configuration holds 003 and the registry 005, the count becomes 5 and
                // then 6. The reverse, 005 and 003, would have stopped above.
                if (valorExecutionOther > valorExecution)
                {
                    valorExecution = valorExecutionOther;
                }

                valorExecution++;

                valorExecutionOther++;


                // Only valorExecution is written, at characters 160-162, into both stores.
                string executionCountAtualizados = executionCount.Substring(0, 160) + valorExecution.ToString("D3") + executionCount.Substring(163);

                sett.ExecutionCount = executionCountAtualizados;
                sett.ExecutionCountOther = executionCountAtualizados;

                AbrirSoftwareNoNetWork();
            }
        }

        private static void AbrirSoftwareNoNetWork()
        {
            // A count below 2 after the increment, such as a stored 000 from a machine never
            // validated online, resets both copies to 000 and only shows a welcome message.
            if (valorExecution < 2)
            {
                valorExecution = 0;
                valorExecutionOther = 0;

                string executionCountAtualizados = executionCount.Substring(0, 160) + valorExecution.ToString("D3") + executionCount.Substring(163);

                sett.ExecutionCount = executionCountAtualizados;
                sett.ExecutionCountOther = executionCountAtualizados;

                MessageBox.Show("Seja Bem-vindo ao nosso aplicativo! \r\nFavor faça a primeira execução com acesso a internet.", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // A count of exactly 2, the first offline start after an online success, writes both
            // daily counters with today's date embedded. Later starts measure the days since that
            // date.
            if (valorExecution == 2)
            {
                sett.DailyCounter = "%R857/$PU127$$C949/#F082/$M954/%S890/$PI524$$C849/#F332/$M994/%Z800/$MI524$$C949/" + DateTime.Now.ToString("dd/MM/yyyy") +

                                 "%S317/$PI327$$C849/#F102/$M324/%S890/$PI52425C849/#F002/$M944/%Z890/$PI624$$C840/";

                sett.DailyCounterOther = "%S317/$PI327$$C849/#F102/$M324/%S890/$PI52425C849/#F002/$M944/%Z890/$PI624$$C840/" + DateTime.Now.ToString("dd/MM/yyyy") +

                                    "%R857/$PU127$$C949/#F082/$M954/%S890/$PI524$$C849/#F332/$M994/%Z800/$MI524$$C949/";
            }

            // Characters 81-90 of each counter hold the dd/MM/yyyy date, and the two copies are
            // compared below.
            string diaHojeCounter = sett.DailyCounter.ToString().Substring(81, 10);
            string diaHojeCounterOther = sett.DailyCounterOther.ToString().Substring(81, 10);

            // Formatting and parsing drops the time of day, so the difference counts whole
            // calendar days.
            DateTime data1 = DateTime.ParseExact(DateTime.Now.ToString("dd/MM/yyyy"), "dd/MM/yyyy", CultureInfo.InvariantCulture);
            DateTime data2 = DateTime.ParseExact(diaHojeCounter, "dd/MM/yyyy", CultureInfo.InvariantCulture);

            int diferencaEmDias = (data1 - data2).Days;

            // The execution limit is three digits at characters 34-36 of ParameterFamiliaProduto.
            // The day limit is characters 9-11 of DiasOffline, as stored by AbrirSoftware.
            int passaPorItem = int.Parse(sett.ParameterFamiliaProduto.ToString().Substring(34, 3));

            int diasOffline = int.Parse(sett.DiasOffline.ToString().Substring(9, 3));

            // With a limit of 010, starts with counts 2 through 9 proceed and a count of 10 is
            // refused.
            if (valorExecution >= passaPorItem)
            {
                MessageBox.Show("Período limite de execuções offline atingido. \r\nFavor entrar em contato com o suporte.", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (diaHojeCounter != diaHojeCounterOther)
            {
                MessageBox.Show("Erro inesperado ao abrir o aplicativo. \r\nFavor entrar em contato com o suporte.", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // With a 7-day limit, a date recorded 6 days ago passes with the expiry warning below,
            // and one recorded 7 days ago is refused.
            if (diferencaEmDias >= diasOffline)
            {
                MessageBox.Show("Período limite de execuções offline atingido. \r\nFavor entrar em contato com o suporte.", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (diferencaEmDias == diasOffline - 1)
            {
                MessageBox.Show("Seu período limite de execuções offline expira amanhã. \r\nExecute o aplicativo acessando a internet ou entre em contato com o suporte.", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // A negative difference means today is earlier than the recorded date.
            if (diferencaEmDias < 0)
            {
                MessageBox.Show("Erro inesperado ao abrir o aplicativo. \r\nFavor entrar em contato com o suporte.", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var parametroAppPrintLite = sett.ParameterAppConfig;

            string codCliente = parametroAppPrintLite.Substring(46, 4);
            string codAplicativo = parametroAppPrintLite.Substring(60, 3);
            string chaveCript01 = parametroAppPrintLite.Substring(158, 4);
            string chaveCript02 = parametroAppPrintLite.Substring(295, 4);
            string chaveCript03 = parametroAppPrintLite.Substring(409, 4);

            var pathPrintLite = sett.PathPrintLite;

            // Same layout as in AbrirSoftware, except that today's date takes the place of the
            // expiry date and no emergency-day digits follow.
            string connectString = codCliente + DateTime.Now.ToString("yyy").Substring(1, 3) + codAplicativo + DateTime.Now.ToString("MM") + chaveCript01 +

                DateTime.Now.ToString("dd") + chaveCript02 + DateTime.Now.ToString("MM") + DateTime.Now.ToString("dd") + chaveCript03 + DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            try
            {
                Process.Start(pathPrintLite, connectString);
            }
            catch
            {
                if (string.IsNullOrEmpty(pathPrintLite))
                {
                    MessageBox.Show("Diretório do aplicativo não foi preenchido!", "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Question);
                    return;
                }

                MessageBox.Show("Não foi possível encontrar o aplicativo no diretório: \r\n" + pathPrintLite, "ZENDADOR Mensagem", MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
        }
    }
}
