namespace melriTor.Core.Modelli;

// Classe per gestire dei controlli/flags/e.c.
public class clControlli
{
    /// <summary>
    /// Starts false, like any bool field with no initializer.
    /// </summary>
    public bool Relazioni_impostate_ask;
}
