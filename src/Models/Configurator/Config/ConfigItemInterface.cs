/*
 * What stages and states share for the configurator's columns: the pins that select them and the
 * number of segments or rows they span.
 */
namespace JalsaLix.Models.Configurator.Config
{
    public interface ConfigItemInterface
    {
        PinCombination PinCombination { get; set; }

        int Span { get; }
    }
}
