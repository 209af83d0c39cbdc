/*
 * Holds the general structural data for the reports, mostly as strings and string arrays, plus the
 * wind and snow inputs and the results that its methods compute into them. vento_velocita_calcola
 * reads the zone row from vento_zona_elenco, splits it on '|' and writes vento_velocita_rif_vb,
 * which vento_pressione_rif then squares, so the first must run before the second. vento_ce reads
 * Hmax and vento_ct, while neve_calcola turns zone, altitude, exposure type and roof slope into
 * neve_qsk, neve_ce, neve_cf and neve_qs. FC is derived from LC alone.
 */
namespace melriTor.Core.Modelli;

// Classe per gestire i dati generali
public class clDatiGenerali
{
    // attributi pubblici /////////////////////////////////////////////////////////////////////////////////////////////
    public string titolo = "DATI GENERALI DI STRUTTURA";
    public string MaxDimY = "";
    public string MaxDimX = "";
    public string Hmax = "";
    public string DeltaT = "";
    public string Vn = "0";
    public string Cluso = "";
    public string Coord_longE = "";
    public string Coord_latN = "";
    public string CatSuolo = "";
    public string CTopog = "";
    public string SisCostr_X = "";
    public string SisCostr_Y = "";
    public string Reg_H = "";
    public string Reg_Pianta = "";
    public string Kr = "";
    public string DirSis_1 = "";
    public string DirSis_2 = "";
    public string Sis_vert = "";
    public string[] Stati_Limite = { "", "", "", "" };
    public string UM = "kN";
    public string[] dutt_classe = { "", "" };
    public string[] dutt_substr = { "", "" };
    public string[] dutt_aua1 = { "", "" };
    public string[] dutt_q = { "", "" };
    public string[] dutt_kw = { "", "" };
    public double vento_Tempo_rit = 50;
    public int vento_esiste = 0;
    public int vento_zona = 0;
    public double vento_z_slm = 0.0;
    public double vento_dist_costa = 0.0;
    public int vento_classe_rug = 0;
    public string[] vento_classi_rug = { "A", "B", "C", "D" };
    public int vento_classe_aperture = 0;
    public string[] vento_classi_aperture = { "A", "B", "C" };
    public double vento_ct = 0.0;
    public double vento_cdinam = 0.0;
    public int vento_coeff_attrito = 0;
    public string[] vento_coeff_attrito_arr = { "0,01", "0,02", "0,04" };
    public double vento_pressione = 0.0;
    public double vento_velocita = 0.0;
    public double vento_velocita_rif_vb = 0.0;
    public int vento_categoria_esposizione = 0;
    public string[] vento_categorie_esposizione = { "I", "II", "III", "IV", "V" };
    public string vento_condizioni_carico = "";
    public int neve_esiste = 0;
    public int neve_zona = 0;
    public string neve_coeff_termico = "1";
    public string neve_coeff_forma = "0,8";
    public double neve_z_slm = 0.0;
    public int neve_esposizione_tipo = 1;
    public string[] neve_esposizione_tipi = { "ventosa", "normale", "riparata" };
    public double neve_ct = 1.0;
    public double neve_ce = 0.0;
    public double neve_alfa_falda = 15.0;
    public double neve_cf = 0.8;
    public double neve_qsk = 0.0;
    public double neve_qs = 0.0;
    public double gamma_m_fe_ca;
    public double gamma_m_cls_ca;
    public double gamma_m_legno_ecc;
    public double gamma_m_legno_fond;
    public double gamma_m_FRP_collA;
    public double gamma_m_FRP_collB;
    public double gamma_m_FRP_delamA;
    public double gamma_m_FRP_delamB;
    public double gamma_m_FRP_pf;
    public double gamma_m_FRP_vt;
    public double gamma_m_FRP_conf;
    public double gamma_m_muratura_sism;
    public double gamma_m_muratura_stat;
    public double gamma_m_fe_carp = 1.05;
    public double gamma_m_fe_inst = 1.05;

    // Funzioni /////////////////////////////////////////////////////////////////////////////////////////////////

    public string vento_zona_elenco()
    {
        // Each zone row is 'description|n1|n2|n3'; vento_velocita_calcola parses the last three as
        // vb0, as0 and ka, so the description must never contain '|' and the numbers must keep a
        // dot as decimal separator. Zones outside 1 to 9 give an empty string.
        if (vento_zona == 1)
            return
                "Valle d’Aosta, Piemonte, Lombardia, Trentino Alto Adige, Veneto,Friuli Venezia Giulia (con l’eccezione della provincia di Trieste)|25|1000|0.010";
        if (vento_zona == 2)
            return "Emilia Romagna|25|750|0.015";
        if (vento_zona == 3)
            return
                "Toscana, Marche, Umbria, Lazio, Abruzzo, Molise, Puglia, Campania,Basilicata, Calabria (esclusa la provincia di Reggio Calabria)|27|500|0.020";
        if (vento_zona == 4)
            return "Sicilia e provincia di Reggio Calabria|28|500|0.020";
        if (vento_zona == 5)
            return
                "Sardegna (zona a oriente della retta congiungente Capo Teulada con l’Isola di Maddalena)|28|750|0.015";
        if (vento_zona == 6)
            return
                "Sardegna (zona a occidente della retta congiungente Capo Teulada con l’Isola di Maddalena)|28|500|0.020";
        if (vento_zona == 7)
            return "Liguria|28|1000|0.015";
        if (vento_zona == 8)
            return "Provincia di Trieste|30|1500|0.010";
        if (vento_zona == 9)
            return "Isole (con l’eccezione di Sicilia e Sardegna) e mare aperto|31|500|0.020";
        return "";
    }

    /// <summary>
    /// Returns text for opening classes 1 to 3 only; any other number, including 0, gives an empty
    /// string.
    /// </summary>
    public string vento_classi_aperture_descrizione(int num)
    {
        if (num == 1)
            return
                "per costruzioni che hanno (o possono anche avere in condizioni eccezionali) una parete con aperture di superficie minore di 1/3 di quella totale: cpi = ± 0,2";
        if (num == 2)
            return
                "per costruzioni che hanno (o possono anche avere in condizioni eccezionali) una parete con aperture di superficie non minore di 1/3 di quella totale: cpi = + 0,8 quando la parete aperta è sopravento, cpi = - 0,5 quando la parete aperta è sottovento o parallela al vento;";
        if (num == 3)
            return
                "per costruzioni che presentano su due pareti opposte, normali alla direzione del vento, aperture di superficie non minore di 1/3 di quella totale: cpe + cpi = ± 1,2 per gli elementi normali alla direzione del vento, cpi = ± 0,2 per i rimanenti elementi.";
        return "";
    }

    public void vento_velocita_calcola()
    {
        // An out-of-range zone returns at once and leaves vento_velocita_rif_vb at its previous
        // value.
        if (vento_zona < 1 || vento_zona > 9)
            return;
        var appZone = vento_zona_elenco().Split('|');
        if (appZone.Length < 4)
            return;
        // InvariantCulture is needed because the rows use dots as decimal separator; under an
        // Italian culture '0.010' would not be read as intended.
        var vb0 = double.Parse(appZone[1], System.Globalization.CultureInfo.InvariantCulture);
        var as0 = double.Parse(appZone[2], System.Globalization.CultureInfo.InvariantCulture);
        var ka = double.Parse(appZone[3], System.Globalization.CultureInfo.InvariantCulture);
        // Above as0 the speed grows linearly with altitude: zone 1 at 1200 m gives 25 + 0.010 ×
        // (1200 − 1000) = 27, while at or below 1000 m it stays 25.
        if (vento_z_slm > as0)
            vento_velocita_rif_vb = vb0 + ka * (vento_z_slm - as0);
        else
            vento_velocita_rif_vb = vb0;
    }

    /// <summary>
    /// Uses the stored vb, so vento_velocita_calcola must run first; vb = 27 gives 0.625 × 27 × 27
    /// = 455.625.
    /// </summary>
    public double vento_pressione_rif() =>
        0.625 * vento_velocita_rif_vb * vento_velocita_rif_vb;

    public double vento_ce()
    {
        // Category 0 means not set and yields 0; the tables below have entries for categories 1 to
        // 5, with index 0 unused.
        if (vento_categoria_esposizione < 1) return 0;
        double[] KR =
            { 0, 0.17, 0.19, 0.2, 0.22, 0.23 };
        double[] z0arr =
            { 0, 0.01, 0.05, 0.1, 0.3, 0.7 };
        double[] zMinarr =
            { 0, 2, 4, 5, 8, 12 };
        var kr = KR[vento_categoria_esposizione];
        var z0 = z0arr[vento_categoria_esposizione];
        var zMin = zMinarr[vento_categoria_esposizione];
        var z = melriTor.Core.Cds.Parser.ParserInput.func_converti_string_to_db(Hmax); // altezza della struttura sul suolo
        // Heights below the category minimum are raised to zMin, so a low building in category 4
        // is computed at 8.
        if (z < zMin)
            z = zMin;
        // Example with category 2, Hmax 10 and vento_ct 1: 0.19² × ln(200) × (7 + ln(200)) ≈
        // 0.0361 × 5.298 × 12.298 ≈ 2.35; with vento_ct still at its default 0 the result is 0.
        return kr * kr * vento_ct * Math.Log(z / z0) * (7 + vento_ct * Math.Log(z / z0));
    }

    /// <summary>
    /// Labels the same zone numbers 1 to 4 that neve_calcola accepts; anything else reads as not
    /// selected.
    /// </summary>
    public string neve_zona_elenco(int n)
    {
        if (n == 1) return "I Alpina";
        if (n == 2) return "I Mediterranea";
        if (n == 3) return "II";
        if (n == 4) return "III";
        return "non selezionata";
    }

    public void neve_calcola()
    {
        // Zones outside 1 to 4 return before any field is touched, leaving earlier results in
        // place.
        if (neve_zona < 1 || neve_zona > 4) return;
        if (neve_zona == 1)
        {
            neve_qsk = 1.5;
            // Above 200 m the base value is replaced by the altitude formula; for example zone 3
            // at 500 m gives 0.85 × (1 + (500/481)²) ≈ 1.77.
            if (neve_z_slm > 200)
                neve_qsk = 1.39 * (1 + Math.Pow(neve_z_slm / 728, 2));
        }

        if (neve_zona == 2)
        {
            neve_qsk = 1.5;
            if (neve_z_slm > 200)
                neve_qsk = 1.35 * (1 + Math.Pow(neve_z_slm / 602, 2));
        }

        if (neve_zona == 3)
        {
            neve_qsk = 1;
            if (neve_z_slm > 200)
                neve_qsk = 0.85 * (1 + Math.Pow(neve_z_slm / 481, 2));
        }

        if (neve_zona == 4)
        {
            neve_qsk = 0.6;
            if (neve_z_slm > 200)
                neve_qsk = 0.51 * (1 + Math.Pow(neve_z_slm / 481, 2));
        }

        // Exposure types 1, 2 and 3 give 0.9, 1 and 1.1; any other value keeps the previous
        // neve_ce, which starts at 0 and would then make neve_qs 0.
        if (neve_esposizione_tipo == 1)
            neve_ce = 0.9;
        if (neve_esposizione_tipo == 2)
            neve_ce = 1;
        if (neve_esposizione_tipo == 3)
            neve_ce = 1.1;
        // Slopes up to 30° keep 0.8, between 30° and 60° the value falls linearly (45° gives 0.8 ×
        // 15/30 = 0.4), and from 60° it is 0, which also stops the linear formula from going
        // negative.
        neve_cf = 0.8;
        if (neve_alfa_falda > 30)
            neve_cf = 0.8 * (60 - neve_alfa_falda) / 30;
        if (neve_alfa_falda >= 60)
            neve_cf = 0;
        // neve_ct defaults to 1, so unless it is changed the result is qsk × cf × ce.
        neve_qs = neve_qsk * neve_cf * neve_ct * neve_ce;
    }

    public string LC = ""; // livello di conoscenza

    /// <summary>
    /// Derived from LC on each read: LC3 gives 1, LC2 1.20, LC1 1.35, and any other text, including
    /// empty, 1. The setter discards assigned values.
    /// </summary>
    public double FC // Fattore di confidenza
    {
        get
        {
            switch (LC)
            {
                case "LC3":
                    return 1;
                case "LC2":
                    return 1.20;
                case "LC1":
                    return 1.35;
                default:
                    return 1;
            }
        }
        set
        {
        }
    }

    /// <summary>
    /// Each s_ array holds four entries, the same count as Stati_Limite.
    /// </summary>
    public string[] s_Pvr = { "", "", "", "" }; // probabilità di superamento nel periodo di riferimento
    public string[] s_Tr = { "", "", "", "" }; // tempo di ritorno

    public string[] s_Agg = { "", "", "", "" }; // accelerazione orizzontale massima al sito
    public string[] s_T1c = { "", "", "", "" }; // periodo di inizio del tratto a velocità costante dello spettro in accelerazione orizzontale
    public string[] s_Fo = { "", "", "", "" }; // fattore che quantifica l’amplificazione spettrale massima
    public string[] s_Fv = { "", "", "", "" }; // rapporto tra l’accelerazione massima attesa sul sito e l’accelerazione gravitazionale
    public string[] s_Ss = { "", "", "", "" }; // coefficiente di amplificazione stratigrafica
    public string[] s_Tb = { "", "", "", "" }; // periodo di inizio del tratto dello spettro ad accelerazione costante
    public string[] s_Tc = { "", "", "", "" }; // periodo di inizio del tratto a velocità costante
    public string[] s_Td = { "", "", "", "" }; // periodo di inizio del tratto a spostamento costante
}
