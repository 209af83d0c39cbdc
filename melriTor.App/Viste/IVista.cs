using melriTor.App.Servizi;

namespace melriTor.App.Viste;

/// <summary>Vista del navigatore: collegata allo stato dell'applicazione, aggiornata quando viene mostrata
/// o quando il progetto cambia.</summary>
public interface IVista
{
    /// <summary>
    /// Must be called before Aggiorna, which does nothing until a state is linked.
    /// </summary>
    void Collega(StatoApp stato);
    void Aggiorna();
}
