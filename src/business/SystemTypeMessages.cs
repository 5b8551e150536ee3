/*
 * System messages with fixed, gapped values (0, 3, 4, 7, 8, 9, 11, 12, 14); casting a gap value
 * gives an unnamed member.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum SystemTypeMessages
    {
        MessageHeaderRelogio = 0,
        MessageBloqueadoPorLista = 3,
        MessageBloqueadoPorHorario = 4,
        MessageExcedeuContAcessos = 7,
        MessageAcessoLeitor0 = 8,
        MessageAcessoLeitor1 = 9,
        MessageSorteadoPRevista = 11,
        SenhaInvalida = 12,
        AcessoPermitido = 14
    }
}
