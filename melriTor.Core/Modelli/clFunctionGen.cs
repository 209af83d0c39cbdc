/*
 * Static lookups that pick one material from a list by matching its string fields, plus a helper
 * that strips text down to a form usable as an XML name. Each lookup returns the first list match,
 * or null when nothing matches.
 */
namespace melriTor.Core.Modelli;

public class clFunctionGen
{
    // moved from modMDL_Funct_Mat.bas
    public static clMateriale find_materiale(string tipo, string num, string classe_fe_ca, string extra,
        List<clMateriale> ArchivioMateriale)
    {
        // The conditions are tested in order and each later one that applies overwrites Elemento,
        // even with null: tipo 'setti' with a steel class first matches on tipo and num, then is
        // replaced by the search on elemento, num and classe_fe_ca.
        clMateriale Elemento = null;
        if (tipo != "" && extra == "")
            Elemento = ArchivioMateriale.Find(m => m.tipo == tipo && m.num_archivio == num);
        if (tipo == "")
            Elemento = ArchivioMateriale.Find(m => m.num_archivio == num);
        if (tipo == "shell")
            Elemento = ArchivioMateriale.Find(m => m.num_archivio == num && m.elemento == tipo);
        if (tipo != "" && extra != "")
            Elemento = ArchivioMateriale.Find(m => m.tipo == tipo && m.num_archivio == num && m.extra == extra);
        if (tipo == "setti" && classe_fe_ca != "")
            Elemento = ArchivioMateriale.Find(m =>
                m.elemento == tipo && m.num_archivio == num && m.classe_fe_ca == classe_fe_ca);
        if (tipo == "piastre" && classe_fe_ca != "")
            Elemento = ArchivioMateriale.Find(m =>
                m.elemento == tipo && m.num_archivio == num && m.classe_fe_ca == classe_fe_ca);
        return Elemento;
    }

    public static clMateriale find_materiale_asta_ca(string elemento, string critprog, string num,
        List<clMateriale> ArchivioMateriale)
    {
        clMateriale Elemento = null;

        // Same overwrite order; with elemento set and critprog empty the match uses elemento and
        // num even if num is empty, and with all three empty the result stays null.
        if (elemento != "" && critprog != "" && num != "")
            Elemento = ArchivioMateriale.Find(m =>
                m.elemento == elemento && m.num_archivio == num && m.crit_progetto == critprog);

        if (elemento == "" && critprog == "" && num != "")
            Elemento = ArchivioMateriale.Find(m => m.num_archivio == num);

        if (elemento == "" && critprog != "" && num != "")
            Elemento = ArchivioMateriale.Find(m => m.num_archivio == num && m.crit_progetto == critprog);

        if (elemento != "" && critprog == "")
            Elemento = ArchivioMateriale.Find(m => m.elemento == elemento && m.num_archivio == num);

        if (elemento != "" && critprog != "" && num == "")
            Elemento = ArchivioMateriale.Find(m => m.elemento == elemento && m.crit_progetto == critprog);
        return Elemento;
    }

    public static clMateriale find_materiale_acciaio(string classe, string tipo, List<clMateriale> ArchivioMateriale)
    {
        clMateriale Elemento = null;
        if (tipo != "")
            Elemento = ArchivioMateriale.Find(m => m.classe == classe && m.tipo == tipo);
        // Empty tipo matches on classe alone, taking the first material of that class.
        if (tipo == "")
            Elemento = ArchivioMateriale.Find(m => m.classe == classe);
        return Elemento;
    }

    public static clMaterialeMuratura find_materiale_muratura(string tipo, string num_archivio_CDS,
        List<clMaterialeMuratura> ArchivioMateriale)
    {
        clMaterialeMuratura Elemento = null;
        // tipo is not used; an empty CDS number returns null without searching.
        if (num_archivio_CDS != "")
            Elemento = ArchivioMateriale.Find(m => m.numero_archivio_CDS == num_archivio_CDS);
        return Elemento;
    }

    public static string string_to_xml_attribute(string? s)
    {
        // Spaces become underscores before the other characters are removed and '²' becomes '2',
        // so 'C25/30 (XC1)' gives 'C2530_XC1'; null gives an empty string.
        return s == null ? "" : s.Replace(" ", "_").Replace(":", "").Replace("/", "").Replace("\"", "")
            .Replace("*", "")
            .Replace(".", "")
            .Replace(",", "")
            .Replace("'", "")
            .Replace(")", "")
            .Replace("(", "")
            .Replace("’", "")
            .Replace("²", "2");
    }
}
