/*
 * Funcionario is 0 and the default, Master is 2; 1 has no name.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum TypeMasterCard {
        Master = 2,
        Funcionario = 0
    }
}
