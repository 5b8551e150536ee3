using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Carries only the sequence number for a hardware test collection, as one BCD byte.
    /// </summary>
    class PrintPointHardwareTestCollectionMessage : AbstractMessage
    {

        /// <summary>
        /// Tamanho da mensagem.
        /// Utiliza 1 byte para o número de sequencia.
        /// </summary>
        public const int MESSAGE_SIZE = 1;

        /// <summary>
        /// Propriedade que guarda o valor do numero de sequencia.
        /// </summary>
        private short _sequenceNumber;

        /// <summary>
        /// Método Get e Set que retorna e recebe o numero de sequencia.
        /// </summary>
        public short SequenceNumber
        {
            get { return _sequenceNumber; }
            set { _sequenceNumber = value; }
        }

        /// <summary>
        /// Construtor.
        /// </summary>
        public PrintPointHardwareTestCollectionMessage()
        {
            

        }

        /// <summary>
        /// Método que retorna a mensagem.
        /// Converte a mensagem para manter o formato especificado pelo protocolo.
        /// </summary>
        /// <returns>
        /// Array de byte.
        /// </returns>
        public override byte[] GetData()
        {
            byte[] data = new byte[MESSAGE_SIZE];

            // One BCD byte holds only 0 to 99, so higher sequence numbers do not fit.
            data[0] = Util.Int64ToBCD(_sequenceNumber)[0];

            return data;
        }

        /// <summary>
        /// Método que retorna o tamanho do pacote.
        /// </summary>
        /// <returns>
        /// Inteiro equivalente ao tamanho do pacote.
        /// </returns>
        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }

    }
}
