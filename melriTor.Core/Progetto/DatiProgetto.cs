/*
 * Defines the general project record, whose properties carry DisplayName, Category, Description
 * and Editor attributes that a property grid reads to label, group and edit them, and an enum
 * converter that shows enum values by their Description text. ConvertTo turns a value into its
 * description, or its name when it has none, and ConvertFrom accepts either form back. The numeric
 * prefixes of the categories set their order, since categories sort by name.
 */
using System.ComponentModel;
using System.Reflection;
using melriTor.Core.Diagnostica;
using melriTor.Core.Cds;

namespace melriTor.Core.Progetto;

/// <summary>Converte un'enum in stringa usando la <c>[Description]</c> (etichette del CUP).</summary>
public sealed class ConvertitoreEnumDescrizione(Type tipo) : EnumConverter(tipo)
{
    /// <summary>
    /// Kept from the constructor because ConvertFrom needs the enum's fields and has no enum value
    /// to read them from.
    /// </summary>
    private readonly Type _tipo = tipo;

    public static string Descrizione(Enum valore)
    {
        // Looks up the field named by the value; a value with no single field, such as an
        // undefined number, yields null here and falls back to ToString.
        var attributo = valore.GetType().GetField(valore.ToString())
            ?.GetCustomAttribute<DescriptionAttribute>();
        return attributo?.Description ?? valore.ToString();
    }

    public override object ConvertTo(ITypeDescriptorContext? context,
        System.Globalization.CultureInfo? culture, object? value, Type destinationType)
    {
        // Only enum values going to string are handled here; any other request goes to
        // EnumConverter.
        if (destinationType == typeof(string) && value is Enum e) return Descrizione(e);
        return base.ConvertTo(context, culture, value, destinationType)!;
    }

    public override object ConvertFrom(ITypeDescriptorContext? context,
        System.Globalization.CultureInfo? culture, object? value)
    {
        if (value is string s)
        {
            foreach (var campo in _tipo.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attr = campo.GetCustomAttribute<DescriptionAttribute>();
                // Fields are scanned in declaration order and the first whose description or name
                // equals the text wins; the comparison is exact and case-sensitive.
                if ((attr != null && attr.Description == s) || campo.Name == s)
                    return campo.GetValue(null)!;
            }
        }
        // Non-string input, or text matching no field, goes to EnumConverter.
        return base.ConvertFrom(context, culture, value)!;
    }
}

/// <summary>Dati generali del progetto (omologo di <c>Dati_progetto</c>).</summary>
public sealed class DatiProgetto
{
    [DisplayName("Tipo di progetto"), Category("3. Opera")]
    public TipoProgetto TipoProgetto { get; set; }

    [DisplayName("Tipo di analisi"), Category("3. Opera")]
    public TipoAnalisi TipoAnalisi { get; set; }

    [DisplayName("Sistema sismoresistente"), Category("3. Opera")]
    public SistemaSismoresistente SistemaSismoresistente { get; set; }

    [DisplayName("Origine dati ante-operam"), Category("4. Ante-operam")]
    public OrigineAnteOperam OrigineAnteOperam { get; set; }

    [DisplayName("Titolo"), Category("1. Progetto")]
    public string Titolo { get; set; } = "";

    [DisplayName("Descrizione sintetica"), Category("1. Progetto")]
    [Description("Usata in intestazione delle relazioni (%%descrizione_sintetica_progetto%%).")]
    public string DescrizioneSintetica { get; set; } = "";

    /// <summary>
    /// The editor is named by type strings, so the multiline text editor is used without a
    /// compile-time reference to its assembly.
    /// </summary>
    [DisplayName("Descrizione estesa"), Category("1. Progetto")]
    [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    public string Descrizione { get; set; } = "";

    /// <summary>
    /// Defaults to the date of creation, with no time part.
    /// </summary>
    [DisplayName("Data"), Category("1. Progetto")]
    public DateTime Data { get; set; } = DateTime.Today;

    [DisplayName("Comune"), Category("1. Progetto")]            public string Comune { get; set; } = "";
    [DisplayName("Provincia"), Category("1. Progetto")]         public string Provincia { get; set; } = "";

    [DisplayName("Committente"), Category("2. Soggetti")]                       public string Committente { get; set; } = "";
    [DisplayName("Indirizzo committente"), Category("2. Soggetti")]             public string IndirizzoCommittente { get; set; } = "";
    [DisplayName("Progettista strutturale"), Category("2. Soggetti")]           public string Progettista1 { get; set; } = "";
    [DisplayName("Indirizzo progettista strutturale"), Category("2. Soggetti")] public string IndirizzoProgettista1 { get; set; } = "";
    [DisplayName("Progettista e D.L. architettonico"), Category("2. Soggetti")] public string Progettista2 { get; set; } = "";
    [DisplayName("Indirizzo progettista e D.L. architettonico"), Category("2. Soggetti")] public string IndirizzoProgettista2 { get; set; } = "";
    [DisplayName("D.L. strutture"), Category("2. Soggetti")]                    public string DirettoreLavoriStrutture { get; set; } = "";
    [DisplayName("Indirizzo D.L. strutture"), Category("2. Soggetti")]          public string IndirizzoDirettoreLavoriStrutture { get; set; } = "";
    [DisplayName("Geologo"), Category("2. Soggetti")]                           public string Geologo { get; set; } = "";

    [DisplayName("Limite miglioramento ζE"), Category("3. Opera")]
    [Description("clProgetto.Progetto_LimiteMiglioramento (default 0,6).")]
    public double LimiteMiglioramento { get; set; } = 0.60;

    [DisplayName("Caratteristiche opera"), Category("3. Opera")]
    public string OperaCaratteristiche { get; set; } = "";

    [DisplayName("Descrizione opera"), Category("3. Opera")]
    public string OperaDescrizione { get; set; } = "";

    [DisplayName("Intervento"), Category("3. Opera")]
    public string OperaIntervento { get; set; } = "";

    [DisplayName("Modello muratura"), Category("3. Opera")]
    public string ModelloMuratura { get; set; } = "";

    [DisplayName("File ante-operam"), Category("4. Ante-operam")]
    [Description("Progetto melriTor / Meccanismi / file esterno ante-operam. DA COMPLETARE: selezione file.")]
    public string FileAnteOperam { get; set; } = "";
}
