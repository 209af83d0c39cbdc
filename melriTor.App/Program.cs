using System;
using System.Linq;
using System.Windows.Forms;

namespace melriTor.App;

internal static class Program
{
    /// <summary>
    /// se si lancia l'applicazione con il parametro '/sviluppo' viene visualizzato il form principale completo,
    /// altrimenti solo il form di stampa
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        ApplicationConfiguration.Initialize();

        // The switch matches "/sviluppo" ignoring case. Any other argument, or none at all, opens
        // only the print form.
        bool sviluppo = args.Any(a => a.Equals("/sviluppo", System.StringComparison.OrdinalIgnoreCase));
        if (sviluppo)
        {
            Application.Run(new FrmMain());
        }
        else
        {
            Application.Run(new FrmStampa1x());
        }
    }
}

internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        // Visual styles must be enabled before any form is created, which is why Main calls
        // Initialize first.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        // net48: SetHighDpiMode e SetDefaultFont non esistono (il DPI e il carattere restano quelli di sistema)
    }
}
