/*
 * Message severity levels, numbered upward from Info (0) to Errore (2).
 */
namespace melriTor.Core.Diagnostica;

public enum LivelloMessaggio
{
    Info = 0,
    Avviso = 1,
    Errore = 2
}
