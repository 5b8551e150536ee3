/*
 * Two employer identifier kinds numbered from 1, so the default value 0 names no member.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EmployeerType
    {
        CNPJ = 1,
        CPF = 2
    }
}
