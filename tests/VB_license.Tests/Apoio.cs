using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using sett = VB_license.Infra.Configuracao;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VB_license.Tests
{
    /// <summary>
    /// Reaches Program's private members, answers the dialogs it opens and watches the print
    /// application stand-in.
    /// </summary>
    internal static class Apoio
    {
        private static readonly Type program = typeof(sett).Assembly.GetType("VB_license.Program");
        private static readonly FieldInfo textoMensagem = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        public static readonly string Stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs");
        public static readonly string PrintApp = Path.GetFullPath(Path.Combine(Stubs, "print-app.sh"));
        public static readonly string PrintLog = Path.Combine(Stubs, "print-app.log");

        public static object Chamar(string metodo, params object[] argumentos)
        {
            return program.GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, argumentos);
        }

        public static void Definir(string campo, object valor)
        {
            program.GetField(campo, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, valor);
        }

        /// <summary>
        /// Stores the execution counts (positions 160-162) and daily stamps as earlier runs leave
        /// them, with five offline days in both offline-day strings, and sets Program's start-time
        /// fields to match.
        /// </summary>
        public static void Arranjar(string contagem, string contagemOutra, string carimbo, string carimboOutro)
        {
            sett.ExecutionCount = sett.ExecutionCount.Substring(0, 160) + contagem + sett.ExecutionCount.Substring(163);
            sett.ExecutionCountOther = sett.ExecutionCount.Substring(0, 160) + contagemOutra + sett.ExecutionCount.Substring(163);
            sett.DiasOffline = sett.DiasOffline.Substring(0, 9) + "005" + sett.DiasOffline.Substring(12);
            sett.DiasOfflineOther = sett.DiasOffline;
            sett.DailyCounter = carimbo;
            sett.DailyCounterOther = carimboOutro;
            sett.PathPrintLite = PrintApp;
            Definir("executionCount", sett.ExecutionCount);
            Definir("executionCountOther", sett.ExecutionCountOther);
        }

        /// <summary>
        /// Runs the action while a timer answers OK to every form that opens meanwhile, and returns
        /// the texts of the message boxes in order.
        /// </summary>
        public static List<string> Responder(Action acao)
        {
            var mensagens = new List<string>();
            var abertos = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Except(abertos).ToList())
                    {
                        if (textoMensagem.DeclaringType.IsInstanceOfType(form))
                        {
                            mensagens.Add((string)textoMensagem.GetValue(form));
                        }
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                acao();
            }
            // Takes away the quit message that Application.Exit leaves for the next dialog.
            Application.DoEvents();
            return mensagens;
        }

        public static string[] LinhasImpressao()
        {
            return File.Exists(PrintLog) ? File.ReadAllLines(PrintLog) : new string[0];
        }

        /// <summary>
        /// Waits until the print stand-in has logged more than the given number of starts and
        /// returns the last line.
        /// </summary>
        public static string AguardarImpressao(int linhasAntes)
        {
            for (int i = 0; i < 100 && LinhasImpressao().Length <= linhasAntes; i++)
            {
                Thread.Sleep(100);
            }
            return LinhasImpressao().Last();
        }
    }
}
