/*
 * Project-level enumerations. Four of the five carry ConvertitoreEnumDescrizione as their
 * TypeConverter and give each member an Italian Description label. TipoRelazione has neither, so
 * its members appear under their bare names. Values are explicit everywhere except TipoAnalisi.
 */
using System.ComponentModel;

namespace melriTor.Core.Progetto;

[TypeConverter(typeof(ConvertitoreEnumDescrizione))]
public enum OrigineAnteOperam
{
    /// <summary>
    /// Ignora is 0, so a default-initialised field means the ante-operam source is ignored.
    /// </summary>
    [Description("ignora")]       Ignora = 0,
    [Description("progetto CDS")] Cds = 1,
    [Description("Meccanismi")]   Meccanismi = 2,
    [Description("file esterno")] Esterno = 3
}

/// <summary>Sistema sismo-resistente.</summary>
[TypeConverter(typeof(ConvertitoreEnumDescrizione))]
public enum SistemaSismoresistente
{
    [Description("non indicato")]   NonIndicato = 0,
    [Description("c.a.")]           CA = 1,
    [Description("muratura")]       Muratura = 2,
    [Description("acciaio")]        Acciaio = 3,
    [Description("legno")]          Legno = 4,
    /// <summary>
    /// Mixed systems are separate consecutive members, not flag combinations, so values cannot be
    /// OR-ed together.
    /// </summary>
    [Description("misto c.a.-muratura")] MistoCAMuratura = 5,
    [Description("misto c.a.-acciaio")]  MistoCAAcciaio = 6,
    [Description("isolato")]        Isolato = 7,
    [Description("altro")]          Altro = 8
}

/// <summary>
/// Tipo analisi indicato dall’utente nel progetto.
/// </summary>
[TypeConverter(typeof(ConvertitoreEnumDescrizione))]
public enum TipoAnalisi
{
    /// <summary>
    /// With no explicit values the members number from 0 in declaration order, so inserting one
    /// shifts every later number and changes the meaning of stored values.
    /// </summary>
    [Description("nessuna analisi selezionata")] Nessuna,
    [Description("statica")]                          Statica,
    [Description("dinamica")]                         Dinamica,
    [Description("statica nodale")]                   StaticaNodale,
    [Description("dinamica nodale")]                  DinamicaNodale,
    [Description("pushover")]                         Pushover,
    [Description("dinamica non lineare")]             DinamicaNonLineare
}

[TypeConverter(typeof(ConvertitoreEnumDescrizione))]
public enum TipoProgetto
{
    /// <summary>
    /// NonSelezionato is 0, so an unset field reads as "tipo progetto non selez.".
    /// </summary>
    [Description("tipo progetto non selez.")] NonSelezionato = 0,
    [Description("nuova costruzione")]        NuovaCostruzione = 1,
    [Description("verifica esistente")]       VerificaEsistente = 2,
    [Description("adeguamento sismico")]      AdeguamentoSismico = 3,
    [Description("miglioramento sismico")]    MiglioramentoSismico = 4,
    [Description("calcolo non sismico")]      CalcoloNonSismico = 5,
    [Description("intervento locale")]        InterventoLocale = 6
}

/// <summary>
/// With no converter or Description, any display of these members uses the enum names.
/// </summary>
public enum TipoRelazione
{
    RTI = 0,
    RM = 1,
    RGF = 2,
    R102 = 3,
    RCDS = 4,
    R8 = 5,
    RBLazio = 6
}
