namespace melriTor.Core.Modelli;

/// <summary>Caratteristiche di un materiale c.a. (c.a., c.a.p., preteso).</summary>
public class clMateriale
{
    /// <summary>Numero del materiale in archivio CDS.</summary>
    public int numero;

    /// <summary>Tipo: c.a. c.a.p. preteso.</summary>
    public string tipo = "c.a.";

    /// <summary>Classe: C16, C20, C25, ...</summary>
    public string classe = "";

    /// <summary>Classe dell'acciaio per c.a.</summary>
    public string classe_fe_ca = "";

    /// <summary>Numero del materiale in archivio particolare melriTor (se pari a 0 il
    /// materiale risulta un materiale singolo, mentre se diverso da zero il numero rappresenta
    /// il codice del materiale associato a tutti i materiali aventi lo stesso codice).</summary>
    public string num_archivio = "";

    /// <summary>Sottotipo di elemento: asta, setti, piastre, muratura.</summary>
    public string elemento = "";

    /// <summary>Criterio di progetto/verifica.</summary>
    public string crit_progetto = "";

    /// <summary>extra: impiego del materiale (ad es. nelle fondazioni).</summary>
    public string extra = "";

    /// <summary>Classe di esposizione NTC2018 (XC1, XC2, XC3, XC4, XD1, XD2,
    /// XD3, XS1, XS2, XS3).</summary>
    public string classe_esposizione = "";
    /// <summary>
    /// Group, description and example accompany classe_esposizione. Nothing here links them, so
    /// changing that code does not update these three; all default to empty, never null.
    /// </summary>
    public string classe_esposizione_gruppo = "";
    public string classe_esposizione_descr = "";
    /// <summary>
    /// Like most values in this class this is text; numeric fields such as fck, fyk and copriferro
    /// also need parsing before any arithmetic.
    /// </summary>
    public string classe_esposizione_esempio = "";

    /// <summary>Classe di consistenza NTC2018 (XC1/XC2 -> S1; XC3 -> S2; XC4,
    /// XD1, XD2, XD3, XS1, XS2, XS3 -> S3).</summary>
    public string classe_consistenza = "";
    /// <summary>
    /// Describes classe_consistenza, which follows the exposure class as listed above: XC3 gives
    /// S2, while XC4 or any XD or XS class gives S3.
    /// </summary>
    public string classe_consistenza_descr = "";

    /// <summary>Descrizione estesa delle condizioni ambientali</summary>
    public string condizioni_ambientali = "";

    /// <summary>Tipo armatura 0="fili" 1="cavi"</summary>
    public string Tipo_Armatura = "";

    /// <summary>Tipo ambiente 0="ermetico" 1="non ermetico"</summary>
    public string Tipo_Ambiente = "";

    /// <summary>Indica se il magrone e' prevedibile nel progetto</summary>
    public string magrone = "";

    /// <summary>Indica il copriferro staffe</summary>
    public string Copr_staff = "";

    /// <summary>Indica il copriferro ferri longitudinali</summary>
    public string Copr_ferr = "";

    /// <summary>copriferro normativa 2018</summary>
    public string copriferro = "";

    /// <summary>Tipo cemento NTC2018</summary>
    public string tipo_cemento = "";

    /// <summary>Rapporto max A / C</summary>
    public string rapporto_max_AC = "";

    /// <summary>Contenuto min cemento</summary>
    public string contenuto_min_cemento = "";

    /// <summary>classe resistenza minima</summary>
    public string classe_resistenza_minima = "";

    /// <summary>dimensione max inerti</summary>
    public string dmax_inerti = "";

    /// <summary>Tipo strutturale</summary>
    public string tipo_strutturale = "";

    /// <summary>Lista di elementi cui il materiale e' applicato</summary>
    public List<string> lista_elementi = new();

    /// <summary>resistenza caratteristica acciaio passivo mpa</summary>
    public string fyk = "";

    /// <summary>resistenza cilindrica f'c a 28 giorni mpa</summary>
    public string fck = "";

    /// <summary>Origine dei dati del materiale: "cds" o "manuale".
    /// Default "cds".</summary>
    public string origine = "cds";
}
