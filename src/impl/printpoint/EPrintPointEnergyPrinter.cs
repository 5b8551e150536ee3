/*
 * Three printer energy levels, numbered 0, 1 and 2 in declaration order.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointEnergyPrinter
    {
        Regular  = 0,     //Normal
        Elevated,         //Elevada
        Reduced           //Reduzida
    }

}
