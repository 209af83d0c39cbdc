/*
 * Fill kinds: none, solid, or four hatch patterns, valued 0 to 5.
 */
namespace melriTor.Core.Modelli;

public enum TipoRiempimento
{
    Nessuno = 0,
    Pieno = 1,
    TratteggioDiagonale = 2,
    TratteggioVerticale = 3,
    TratteggioOrizzontale = 4,
    TratteggioIncrociato = 5
}
