namespace melriTor.Core.Modelli;

// Classe per gestire i file delle relazioni elaborate, passando per l'import di netoffice e restituendo il file sw corrispondente da usare per il sw
public class clFileRelazioni
{
    // attributi pubblici
    public int numero; // id per gestire il file

    /// <summary>
    /// Empty by default; this class only stores the name and converts nothing itself.
    /// </summary>
    public string Relazione_CDS_input_RTF =
        ""; // A seconda del tipo di relazione riporta il nome del file 'xxx.rtf' da convertire in 'xxx.docx'
}
