namespace melriTor.Core.Cds
{
    /// <summary>File <c>QUOTAn.dxf</c> di un impalcato.</summary>
    public sealed class FileQuotaDxf
    {
        /// <summary>Numero del piano (impalcato) cui il file si riferisce.</summary>
        public int NumeroPiano { get; init; }

        /// <summary>Percorso completo del file.</summary>
        public string Percorso { get; init; } = "";

        // Nome del file (es. "QUOTA4.dxf").
        public string NomeFile => System.IO.Path.GetFileName(Percorso);
    }
}
