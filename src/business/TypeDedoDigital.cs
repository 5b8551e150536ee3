/*
 * Ten members, 0 to 9, in EFingerPrintType's order, so casts between them keep position.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum TypeDedoDigital 
    {
        MinimoEsquerdo,
        AnularEsquerdo,
        MedioEsquerdo,
        IndicadorEsquerdo,
        PolegarEsquerdo,
        MinimoDireito,
        AnularDireito,
        MedioDireito,
        IndicadorDireito,
        PolegarDireito
    }
}
